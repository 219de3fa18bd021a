/*
 * Seats one object on a chair: an accepted released object is reparented to the chair, snapped to
 * restPoint, and the drop sound plays. Occupancy is read from the chair's children rather than
 * stored.
 */
using UnityEngine;
using FentaRen.Core.Enitites.Character;

namespace FentaRen.Core.Enitites
{
    public class IOChair : IObject
    {
        /// <summary>
        /// When set, only interactees whose id is 100 are accepted.
        /// </summary>
        public bool characterOnly;
        /// <summary>
        /// Seat position in the chair's local space; x and z are copied as is, and y gives the
        /// height the interactee's bottom is set to.
        /// </summary>
        public Vector3 restPoint;
        IOCharacter character;
        public override void Init()
        {
            id = 9;

            onReleaseFilter.AddInteractors(3, 5);

            if (!releasedClip)
                releasedClip = Resources.Load<AudioClip>("Audio/drop");
        }
        public override bool OnHandleInteractee(IObject interactee)
        {
            if (IsOccupied())
                return false;

            if (characterOnly && (interactee.id != 100))
                return false;

            Vector3 releaseAt = transform.TransformPoint(restPoint);
            // release
            interactee.SetParent(this);
            // Converted back to the chair's local space, so only y comes from the bottom-fitting;
            // x and z are overwritten with restPoint next.
            releaseAt = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(releaseAt.y));
            releaseAt.x = restPoint.x;
            releaseAt.z = restPoint.z;
            var rp = interactee.GetComponent<RestPoint>();
            // The interactee's RestPoint offset is subtracted so that offset, not its origin,
            // lands on the seat.
            if (rp)
                releaseAt -= (Vector3)rp.restPoint;
            interactee.MoveTo(releaseAt);
            PlaySound(releasedClip);
            return true;
        }
        bool IsOccupied()
        {
            // Only direct children are checked, and any child carrying an IObject counts as an
            // occupant.
            foreach(var child in transform)
            {
                if ((child as Transform).GetComponent<IObject>())
                    return true;
            }
            return false;
        }
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            // A static chair returns no object, ignoring the press.
            if (isStatic)
                return null;
            return base.OnPointerDown(worldPoint, pointerId);
        }
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;

            Vector3 pos1, pos2;
            pos1 = pos2 = transform.position + restPoint;
            pos1.x -= 1;
            pos1.z -= 0.1f;
            pos2.x += 1;
            pos2.z -= 0.1f;
            Gizmos.DrawLine(pos1, pos2);

            pos1 = pos2 = transform.position + restPoint;
            pos1.y += 0.5f;
            pos1.z -= 0.1f;
            pos2.y -= 0.5f;
            pos2.z -= 0.1f;
            Gizmos.DrawLine(pos1, pos2);
        }
    }
}
