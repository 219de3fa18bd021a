/*
 * Lets any interactee be parented here and moved so that its own RestPoint offset lands on
 * spectRestPoint. A child that has a SpriteRenderer gets sorting order 49 while attached and 0
 * once removed. In the editor, a black cross marks spectRestPoint.
 */
using UnityEngine;
namespace PoliceStation.Core.Enitites.Character {
    public class IEEyes : IEntity {
        public Vector3 spectRestPoint;

        public override void Init() {
            id = 103;
        }

        public override void OnChildAttached(IEntity child) {
            var spriteRenderer = child.GetComponent<SpriteRenderer>();
            if (spriteRenderer) {
                spriteRenderer.sortingOrder = 49;
            }
        }

        public override void OnChildRemoved(IEntity child) {
            var spriteRenderer = child.GetComponent<SpriteRenderer>();
            if (spriteRenderer) {
                spriteRenderer.sortingOrder = 0;
            }
        }

        /// <summary>
        /// Always accepts. Subtracting the interactee's RestPoint offset puts that point on
        /// spectRestPoint instead of the interactee's pivot; for example, spectRestPoint (0,1,0)
        /// with a rest point of (0,0.2) gives a target of (0,0.8,0).
        /// </summary>
        public override bool OnHandleInteractee(IObject interactee) {
            interactee.SetParent(this);
            var pos      = spectRestPoint;
            var restPoint = interactee.GetComponent<RestPoint>();
            if (restPoint) {
                pos -= (Vector3) restPoint.restPoint;
            }
            interactee.MoveTo(pos);
            return true;
        }

        /// <summary>
        /// Draws a cross 2 units wide and 1 unit tall at the world position plus spectRestPoint,
        /// shifted −0.1 on z.
        /// </summary>
        private void OnDrawGizmosSelected() {
            Gizmos.color = Color.black;
            var a = transform.position + spectRestPoint;
            var b = a;
            a.x -= 1f;
            a.z -= 0.1f;
            b.x += 1f;
            b.z -= 0.1f;
            Gizmos.DrawLine(a, b);

            a = transform.position + spectRestPoint;
            b = a;
            a.y += 0.5f;
            a.z -= 0.1f;
            b.y -= 0.5f;
            b.z -= 0.1f;
            Gizmos.DrawLine(a, b);
        }
    }
}
