/*
 * A table that catches objects released below a line tableHalf above its centre. It drops them to
 * its bottom edge and places them depth in z from its own z. Objects above the line are refused.
 * The editor gizmo shows that line and the table's volume.
 */
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IETable : IEWall
    {
        public float tableHalf;
        public override bool OnHandleInteractee(IObject interactee)
        {
            // The line is measured from the table's centre. For example, a table at y 2 with
            // tableHalf 0.5 catches bottoms below 2.5.
            if (interactee.Bottom < transform.position.y + tableHalf)
            {
                var pos = interactee.PositionAfterSettingBottom(Bottom);
                // Sets z depth below the table's z, so the object sits at the near face of the
                // drawn box.
                pos.z = transform.position.z - depth;
                interactee.MoveTo(pos, lerpFunction);
                return true;
            }
            return false;
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(new Vector3(Left, transform.position.y + tableHalf, transform.position.z),
                            new Vector3(Right, transform.position.y + tableHalf, transform.position.z));

            var col = Color.yellow;
            Gizmos.color = col;
            var pos = transform.position;
            // Shifts the box centre by half the depth, so the cube spans from the table's z to z
            // minus depth, where caught objects are placed.
            pos.z -= depth / 2f;
            var size = new Vector3(width, height, depth);
            Gizmos.DrawWireCube(pos, size);

            col.a = 0.4f;
            Gizmos.color = col;
            Gizmos.DrawCube(pos, size);
        }
    }
}
