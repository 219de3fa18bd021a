/*
 * Lets a character's head take objects at a configurable rest point. An attached child that has a
 * SpriteRenderer is raised to sorting order 50 and returns to 0 when it is removed.
 */
using UnityEngine;
namespace PoliceStation.Core.Enitites.Character
{
    public class IEHead : IEntity
    {
        public Vector3 hatRestPoint;
        public override void Init()
        {
            id = 102;
        }

        public override void OnChildAttached(IEntity child)
        {
            SpriteRenderer spriteRenderer = child.GetComponent<SpriteRenderer>();
            if (spriteRenderer)
            {
                spriteRenderer.sortingOrder = 50;
            }
        }

        public override void OnChildRemoved(IEntity child)
        {
            SpriteRenderer spriteRenderer = child.GetComponent<SpriteRenderer>();
            if (spriteRenderer)
            {
                spriteRenderer.sortingOrder = 0;
            }
        }

        /// <summary>
        /// Unlike a hand, the head accepts every object with no occupancy check and parents it
        /// straight to itself. The object's RestPoint offset is subtracted the same way a hand does
        /// it.
        /// </summary>
        public override bool OnHandleInteractee(IObject interactee)
        {
            interactee.SetParent(this);

            Vector3 to = hatRestPoint;
            RestPoint restable = interactee.GetComponent<RestPoint>();
            if (restable)
            {
                to -= (Vector3)restable.restPoint;
            }
            interactee.MoveTo(to);
            return true;
        }


        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.black;
            Vector3 lrp, urp;
            // Draws the same cross as the hand gizmo, in black, centred on transform.position plus
            // hatRestPoint.
            lrp = urp = transform.position + hatRestPoint;
            lrp.x--;
            lrp.z -= 0.1f;
            urp.x++;
            urp.z -= 0.1f;
            Gizmos.DrawLine(lrp, urp);

            lrp = urp = transform.position + hatRestPoint;
            lrp.y += 0.5f;
            lrp.z -= 0.1f;
            urp.y -= 0.5f;
            urp.z -= 0.1f;
            Gizmos.DrawLine(lrp, urp);
        }
    }
}
