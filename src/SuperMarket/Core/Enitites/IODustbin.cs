/*
 * A bin (id 38) whose lid (id 39) can be dropped onto it. The lid is placed on baseLine and the
 * bin is marked closed. While the bin is open, any other dropped object is offered to OnTrashed,
 * and the trash sound plays when that returns true. The bin can't be picked up, and the gizmo
 * draws its baseline.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SuperMarket.Core.Enitites
{
    public class IODustbin : IOSimple
    {
        public Vector3 baseLine;
        public bool isClosed;

        AudioClip trashClip;

        public override void Init()
        {
            base.Init();
            id = 38;
            onReleaseFilter.AddInteractors(new int[] { 39 });
            trashClip = Resources.Load<AudioClip>("Audio/trash");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (isClosed) return false;
            Vector3 baseLine = transform.TransformPoint(this.baseLine);

            if(interactee.id == 39)
            {

                interactee.SetParent(this);

                baseLine = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(baseLine.y));
                baseLine.x = this.baseLine.x;
                // The lid's z is placed 0.01 below baseLine.z, which sets it apart from the bin's
                // own depth.
                baseLine.z = this.baseLine.z - 0.01f;

                interactee.MoveTo(baseLine, null, true);

                // isClosed is cleared again by IODustbinTop.SetParent when the lid is moved off
                // the bin.
                isClosed = true;
                return true;
            }
            else if(interactee is IOSimple && (interactee as IOSimple).OnTrashed())
            {
                PlaySound(trashClip);
            }

            // Any drop on an open bin reports that it was handled, even when nothing was trashed,
            // so release stops here.
            return true;
        }

        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {

            // Always returns null, so a press never selects the bin.
            return null;
        }

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Vector3 a = new Vector3(-0.5f * Width + baseLine.x, baseLine.y, baseLine.z);
            Vector3 b = new Vector3(0.5f * Width + baseLine.x, baseLine.y, baseLine.z);
            a = transform.TransformPoint(a);
            b = transform.TransformPoint(b);
            Gizmos.DrawLine(a, b);
        }
    }
}
