/*
 * Holds objects at a fixed spot. Each accepted interactee is reparented here and moved to
 * spectRestPoint, shifted by its own RestPoint if it has one. Attached children with a
 * SpriteRenderer are drawn at sorting order 49 until they are removed.
 */
using Restaurant.Core.Enitites;
using UnityEngine;

namespace Restaurant.Core.Enitites.Character
{
    public class IEEyes : IEntity
    {
        /// <summary>
        /// Target given to MoveTo after reparenting. The gizmo cross marks it.
        /// </summary>
        public Vector3 spectRestPoint;

        public override void Init()
        {
            id = 103;
        }

        public override void OnChildAttached(IEntity child)
        {
            SpriteRenderer sr = child.GetComponent<SpriteRenderer>();

            if (sr)
            {
                sr.sortingOrder = 49;
            }
        }

        public override void OnChildRemoved(IEntity child)
        {
            // Undoes the raise made in OnChildAttached by setting the order to 0.
            SpriteRenderer sr = child.GetComponent<SpriteRenderer>();

            if (sr)
            {
                sr.sortingOrder = 0;
            }
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            interactee.SetParent(this);
            Vector3 pos = spectRestPoint;

            RestPoint rp = interactee.GetComponent<RestPoint>();

            if (rp)
            {
                // For example, a spectRestPoint of (0, 1, 0) and a RestPoint of (0, 0.2) give (0,
                // 0.8, 0).
                pos -= (Vector3)rp.restPoint;
            }

            interactee.MoveTo(pos);
            // Accepts every interactee, with no occupancy check.
            return true;
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.black;

            Vector3 start, end;

            // Draws a cross, 2 units wide and 1 unit tall, nudged 0.1 toward negative z.
            start = end = transform.position + spectRestPoint;
            start.x -= 1;
            start.z -= 0.1f;
            end.x += 1;
            end.z -= 0.1f;

            Gizmos.DrawLine(start, end);

            start = end = transform.position + spectRestPoint;
            start.y += 0.5f;
            start.z -= 0.1f;
            end.y -= 0.5f;
            end.z -= 0.1f;

            Gizmos.DrawLine(start, end);
        }
    }
}
