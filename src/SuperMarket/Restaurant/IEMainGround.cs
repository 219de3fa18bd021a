/*
 * Ground that, after the base ground handling, pulls a dropped item back inside the horizontal
 * bounds of the system's box collider and up to the camera's bottom edge.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Restaurant
{
    public class IEMainGround : IEGround
    {
        private float leftLimit;

        private float rightLimit;

        private float bottomLimit;

        public override void Init()
        {
            base.Init();
            BoxCollider2D component = iSystem.GetComponent<BoxCollider2D>();
            leftLimit = component.bounds.min.x;
            rightLimit = component.bounds.max.x;
            // The camera's bottom edge is its y minus the orthographic half-height.
            bottomLimit = iSystem.Camera.transform.position.y - iSystem.Camera.orthographicSize;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            base.OnHandleInteractee(interactee);
            // Vector3.zero means no correction; with limits 0 to 10, an item of width 2 whose left
            // edge is at -1 gets x = 1 and keeps its current y.
            Vector3 vector = Vector3.zero;
            if (interactee.Bottom < bottomLimit)
            {
                vector = interactee.PositionAfterSettingBottom(bottomLimit);
            }
            if (interactee.Left < leftLimit)
            {
                vector.x = leftLimit + interactee.Width * 0.5f;
                // y comes from the bottom correction if one was made, and otherwise from the
                // item's current y.
                vector.y = ((vector.y != 0f) ? vector.y : interactee.Position.y);
            }
            else if (interactee.Right > rightLimit)
            {
                vector.x = rightLimit - interactee.Width * 0.5f;
                vector.y = ((vector.y != 0f) ? vector.y : interactee.Position.y);
            }
            // The item moves only when some limit was crossed; its z comes from the bottom it will
            // have there.
            if (vector != Vector3.zero)
            {
                vector.z = GetZOrder(interactee.Bottom + vector.y - interactee.Position.y);
                interactee.MoveTo(vector);
            }
            return true;
        }
    }
}
