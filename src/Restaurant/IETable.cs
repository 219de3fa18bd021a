/*
 * Keeps items dropped low enough on a table at table level. An item whose bottom is below a
 * threshold line is moved onto the table surface and pushed back in depth. The threshold line is
 * drawn in the editor when the table is selected.
 */
using Restaurant.Core.Enitites;
using UnityEngine;

namespace Restaurant
{
    public class IETable : IEWall
    {
        public float tableHalf;

        public override bool OnHandleInteractee(IObject interactee)
        {
            // The threshold is tableHalf above the table's pivot. Only an item whose bottom is
            // below it is snapped, so its bottom sits at this.Bottom with z set depth behind the
            // table; otherwise false is returned.
            if (interactee.Bottom < this.transform.position.y + tableHalf)
            {
                Vector3 targetPoint = interactee.PositionAfterSettingBottom(this.Bottom);
                targetPoint.z = transform.position.z - depth;
                interactee.MoveTo(targetPoint, lerpFunction, false);
                return true;
            }

            return false;
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            // Red line at the snap threshold, spanning Left to Right.
            Gizmos.DrawLine(new Vector3(Left, transform.position.y + tableHalf, transform.position.z),
                    new Vector3(Right, transform.position.y + tableHalf, transform.position.z));
        }
    }
}
