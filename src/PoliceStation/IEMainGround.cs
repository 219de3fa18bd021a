/*
 * Keeps released objects inside the main ground's area. Init reads the left and right limits from
 * the system's BoxCollider2D and the bottom limit from the lower edge of the orthographic camera's
 * view. OnHandleInteractee then pushes any object that crosses a limit back inside. Init has to
 * run before any handling, because the limits start at zero.
 */
using UnityEngine;
using PoliceStation.Core.Enitites;
using PoliceStation.Library;

namespace PoliceStation
{
    public class IEMainGround : IEGround
    {
        float leftLimit, rightLimit, bottomLimit;
        public override void Init()
        {
            base.Init();
            var bCol = iSystem.GetComponent<BoxCollider2D>();

            //Calculate boundaries
            leftLimit = bCol.bounds.min.x;
            rightLimit = bCol.bounds.max.x;
            // orthographicSize is half the view height, so this gives the view's lower edge. For
            // example, a camera at y 0 with size 5 gives -5.
            bottomLimit = iSystem.Camera.transform.position.y - iSystem.Camera.orthographicSize;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            base.OnHandleInteractee(interactee);

            // A zero vector means no correction. It stays zero unless one of the checks below sets
            // it.
            Vector3 pos = Vector3.zero;

            if (interactee.Bottom < bottomLimit)
            {
                pos = interactee.PositionAfterSettingBottom(bottomLimit);
            }


            if (interactee.Left < leftLimit)
            {
                // Puts the object's centre half its width inside the left limit. For example, a
                // limit of -8 and a width of 2 give x -7.
                pos.x = leftLimit + (interactee.Width * 0.5f);
                // If the bottom check left y at zero, the object keeps its current y.
                pos.y = pos.y == 0 ? interactee.Position.y : pos.y;
            }
            else if (interactee.Right > rightLimit)
            {
                pos.x = rightLimit - (interactee.Width * 0.5f);
                pos.y = pos.y == 0 ? interactee.Position.y : pos.y;
            }


            // The object moves only when a limit was crossed. Its z is recomputed from the bottom
            // it will have there, so depth order follows the new height.
            if (pos != Vector3.zero)
            {
                pos.z = GetZOrder(interactee.Bottom + pos.y - interactee.Position.y);
                interactee.MoveTo(pos, null, false);
            }
            // Returns true whether or not the object was moved.
            return true;
        }
    }
}
