/*
 * Acts as a bin. Releasing its lid (id 21) onto it seats the lid on baseLine and marks the bin
 * closed. Any other released object is passed to IOSimple.OnTrashed, and a sound plays when that
 * returns true. A closed bin refuses all releases, and the bin never returns an object for a
 * pointer press.
 */
using UnityEngine;
using FentaRen.Core.Enitites.Character;

namespace FentaRen.Core.Enitites
{
    public class IODustbin : IOSimple
    {
        public Vector3 baseLine;
        /// <summary>
        /// Set when the lid is seated here, and cleared by the lid's SetParent when it leaves.
        /// </summary>
        public bool isClosed;

        AudioClip trashClip;

        #region >>> API
        public override void Init()
        {
            base.Init();
            id = 20;

            onReleaseFilter.AddInteractors(21);

            trashClip = Resources.Load<AudioClip>("Audio/trash");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (isClosed)
                return false;

            Vector3 releaseAt = transform.TransformPoint(baseLine);
            if (interactee.id == 21)
            {
                interactee.SetParent(this);
                releaseAt = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(releaseAt.y));
                releaseAt.x = baseLine.x;
                // The lid is placed 0.01 off baseLine toward negative z.
                releaseAt.z = baseLine.z - 0.01f;
                interactee.MoveTo(releaseAt);
                isClosed = true;
            }
            else
            {
                var o = interactee as IOSimple;
                if (o && o.OnTrashed())
                    PlaySound(trashClip);
            }
            // Returns true even when the object is not an IOSimple or OnTrashed returns false, so
            // the release is still reported as handled.
            return true;
        }

        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            return null;
        }
        #endregion
        #region >>> Event Handling
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;

            Vector3 pos1, pos2;
            // base line
            pos1 = new Vector3(-(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
            pos2 = new Vector3(Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);
            pos1 = transform.TransformPoint(pos1);
            pos2 = transform.TransformPoint(pos2);
            Gizmos.DrawLine(pos1, pos2);
        }
        #endregion

    }
}
