/*
 * Acts as a bin. While it is open, a lid (id 21) is seated at baseLine and closes it. Any other
 * IOSimple is asked through OnTrashed whether it was discarded, and the trash clip plays if so.
 * Once closed, the bin refuses every interactee until the lid's SetParent reopens it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Restaurant.Core.Enitites
{
    public class IODustbin : IOSimple
    {
        public Vector3 baseLine;
        public bool isClosed=false;

        AudioClip trashClip;

        public override void Init()
        {
            // base.Init sets id 8 and registers IOSimple's interactors before id is replaced by
            // 20.
            base.Init();
            id = 20;
            onReleaseFilter.AddInteractors(21);

            trashClip = Resources.Load<AudioClip>("Audio/trash");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (isClosed)
            {
                return false;
            }

            Vector3 worldPoint = transform.TransformPoint(baseLine);

            if (interactee.id == 21) //IODustbinTop
            {
                interactee.SetParent(this);

                Vector3 localPoint = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(worldPoint.y));
                localPoint.x = baseLine.x;
                // The lid sits 0.01 toward negative z from baseLine.
                localPoint.z = baseLine.z-0.01f;

                interactee.MoveTo(localPoint);
                isClosed = true;

                return true;
            }


            IOSimple trashable = interactee as IOSimple;

            if (trashable && trashable.OnTrashed())
            {
                PlaySound(trashClip);
            }

            // Returns true even when the interactee is not an IOSimple or OnTrashed declines.
            return true;
        }

        
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            // Always null, so the bin itself cannot be picked up by pointer.
            return null;
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;

            // The line spans Width centred on baseLine.x and is built locally before being
            // transformed to world space.
            Vector3 left = new Vector3(-(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
            Vector3 right = new Vector3(Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);

            left = transform.TransformPoint(left);
            right = transform.TransformPoint(right);

            Gizmos.DrawLine(left, right);
        }
    }
}
