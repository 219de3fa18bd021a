/*
 * Either takes a lid (id 21) or trashes other interactees. A lid is parented, bottom-aligned to
 * baseLine's world height, snapped to baseLine x and to z minus 0.01, and then isClosed rejects
 * every interactee until the lid is reparented. Any other interactee is accepted, and the trash
 * clip plays only if it is an IOSimple whose OnTrashed returns true. Pointer presses on the bin
 * always return null.
 */
using UnityEngine;
namespace PoliceStation.Core.Enitites {
    public class IODustbin : IOSimple {
        public Vector3 baseLine;
        public bool isClosed;
        AudioClip trashClip;

        /// <summary>
        /// base.Init sets id 8 and the IOSimple release filter first; id is then overwritten with
        /// 20, and 21 is added to the filter.
        /// </summary>
        public override void Init() {
            base.Init();

            id = 20;
            onReleaseFilter.AddInteractors(21);

            trashClip = Resources.Load<AudioClip>("Audio/trash");
        }

        public override bool OnHandleInteractee(IObject interactee) {
            if (isClosed) {
                return false;
            }
            var pos     = transform.TransformPoint(baseLine);
            if (interactee.id == 21) {
                interactee.SetParent(this);
                pos         = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(pos.y));
                pos.x   = baseLine.x;
                pos.z   = baseLine.z - 0.01f;
                interactee.MoveTo(pos);
                isClosed = true;
                return true;
            }
            // Returns true whether or not OnTrashed succeeds, so an open bin reports every non-lid
            // interactee as handled.
            if (interactee is IOSimple iSimple && iSimple.OnTrashed()) {
                PlaySound(trashClip);
            }
            return true;
        }

        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId) {
            return null;
        }

        private void OnDrawGizmosSelected() {
            Gizmos.color = Color.red;
            // Draws baseLine as a segment of the bin's Width centred on baseLine.x, built in local
            // space and then transformed to world.
            var a = new Vector3(-(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
            var b = new Vector3(Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);
            a = transform.TransformPoint(a);
            b = transform.TransformPoint(b);

            Gizmos.DrawLine(a, b);
        }
    }
}
