/*
 * A plate that takes released objects as children and moves them onto itself. While any child
 * carries an IObject component it refuses every interactee except id 18, which is always accepted
 * and placed at a random depth. Other accepted objects are placed so their bottom rests on
 * baseLine, centred on its x and z. When the plate is selected in the editor, a red gizmo line
 * marks baseLine across the plate's width.
 */
using UnityEngine;
using FentaRen.Core;
using FentaRen.Core.Enitites;

namespace FentaRen
{
    public class IOPlate : IObject
    {
        public Vector3 baseLine;
        public float localBottom = 0.1f;
        public float localZ = -0.1f;
        public override void Init()
        {
            id = 12;
            onReleaseFilter.AddInteractors(new int[] { 3, 5, 8, 101, 4, 7, 19, 22, 9 });
            groundHitClip = Resources.Load<AudioClip>("Audio/ceramic_impact");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Occupancy is tested before the switch, so id 18 bypasses it.
            if (interactee.id != 18 && IsOccupied())
                return false;
            switch (interactee.id)
            {
                case 18:
                    interactee.SetParent(this);
                    Vector3 outPosition = interactee.PositionAfterSettingBottom(Bottom + localBottom);
                    // Depth is drawn from localZ-0.2 to localZ past Position.z; with the default
                    // -0.1 that gives -0.3 to -0.1.
                    outPosition.z = Position.z + Random.Range(localZ - 0.2f, localZ);
                    interactee.MoveTo(outPosition, null, false);
                    return true;
                default:
                    break;
            }

            interactee.SetParent(this);
            interactee.MoveTo(GetPositionAfterInteraction(interactee), null, true);
            return true;
        }

        public Vector3 GetPositionAfterInteraction(IObject interactee)
        {
            // baseLine goes to world space only to get the world height for the bottom, and the
            // result is mapped back to local space.
            Vector3 pos32 = transform.TransformPoint(baseLine);
            pos32 = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(pos32.y));
            pos32.x = baseLine.x;
            pos32.z = baseLine.z;
            return pos32;
        }

        public bool IsOccupied()
        {
            foreach (Transform child in transform)
            {
                if (child.GetComponent<IObject>())
                    return true;
            }
            return false;
        }

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            // The line spans Width centred on baseLine.x in local space before being transformed
            // to world space.
            Vector3 start = new Vector3(-Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);
            Vector3 end = new Vector3(Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);
            start = transform.TransformPoint(start);
            end = transform.TransformPoint(end);
            Gizmos.DrawLine(start, end);
        }

        public void SetStatic(bool status)
        {
            isStatic = status;
            print("static called " + status);
        }
    }
}
