/*
 * Seats one object at a time. A dropped interactee is refused if any direct child already has an
 * IObject, or, with characterOnly set, if its id is not 100. Otherwise it is reparented and lifted
 * so its bottom sits at the rest point's height. It is then pinned to the rest point's x and z,
 * offset by its own RestPoint, and the drop clip plays.
 */
using Restaurant.Core.Enitites.Character;
using UnityEngine;

namespace Restaurant.Core.Enitites
{
    public class IOChair : IObject
    {
        public bool characterOnly = false;
        public Vector3 restPoint;
        IOCharacter character;

        public override void Init()
        {
            id = 9;
            onReleaseFilter.AddInteractors(3, 5);

            // Loads the default clip only when none is assigned, so a clip set in the inspector is
            // kept.
            if (!releasedClip)
            {
                releasedClip = Resources.Load<AudioClip>("Audio/drop");
            }
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (IsOccupied())
            {
                return false;
            }

            if(characterOnly && interactee.id != 100)
            {
                return false;
            }

            // restPoint is local, so it is converted to world space to get the height that
            // PositionAfterSettingBottom expects.
            Vector3 worldPoint = transform.TransformPoint(restPoint);

            interactee.SetParent(this);

            Vector3 localPoint = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(worldPoint.y));
            // Only the computed y is kept; x and z come straight from restPoint.
            localPoint.x = restPoint.x;
            localPoint.z = restPoint.z;


            RestPoint rp = interactee.GetComponent<RestPoint>();

            if (rp)
            {
                // For example, a localPoint of (1, 0.7, 0) with a RestPoint of (0, 0.2) becomes
                // (1, 0.5, 0).
                localPoint -= (Vector3)rp.restPoint;
            }

            interactee.MoveTo(localPoint);
            PlaySound(releasedClip);

            return true;
        }

        private bool IsOccupied()
        {
            // Iterating a Transform visits direct children only. Any child carrying an IObject
            // counts as occupying the seat.
            foreach(Transform t in transform)
            {
                if (t.GetComponent<IObject>())
                    return true;
            }

            return false;
        }

        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            // A static chair returns null instead of the base pointer result.
            if (isStatic)
                return null;

            return base.OnPointerDown(worldPoint, pointerId);
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;

            Vector3 start, end;

            start = end = transform.position + restPoint;
            start.x -= 1;
            start.z -= 0.1f;
            end.x += 1;
            end.z -= 0.1f;

            Gizmos.DrawLine(start, end);

            start = end = transform.position + restPoint;
            start.y += 0.5f;
            start.z -= 0.1f;
            end.y -= 0.5f;
            end.z -= 0.1f;

            Gizmos.DrawLine(start, end);
        }
    }
}
