/*
 * Seats at most one IObject child at restPoint and registers ids 3 and 5 in its release filter. To
 * seat an interactee, it parents it, uses PositionAfterSettingBottom to align the interactee's
 * bottom with restPoint's world height, snaps x and z back to restPoint, subtracts the
 * interactee's own RestPoint offset, then moves it and plays the drop clip. When characterOnly is
 * set, only interactees with id 100 are accepted. Static chairs return null on pointer press.
 */
using PoliceStation.Core.Enitites.Character;
using UnityEngine;

namespace PoliceStation.Core.Enitites {
    public class IOChair : IObject {
        public bool characterOnly;
        public Vector3 restPoint;
        private IOCharacter character;

        public override void Init() {
            id = 9;

            onReleaseFilter.AddInteractors(3, 5);

            // Loads the drop clip only when no clip is already assigned, so an assigned clip is
            // kept.
            if (!releasedClip) {
                releasedClip = Resources.Load<AudioClip>("Audio/drop");
            }
        }

        public override bool OnHandleInteractee(IObject interactee) {
            if (IsOccupied()) {
                return false;
            }

            if (characterOnly && interactee.id != 100) {
                return false;
            }

            // restPoint goes to world space because PositionAfterSettingBottom is given a world y.
            // Its result comes back to local space, so only y comes from the bottom alignment; x
            // and z are then overwritten with restPoint.
            var pos     = transform.TransformPoint(restPoint);
            interactee.SetParent(this);
            pos         = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(pos.y));
            pos.x = restPoint.x;
            pos.z = restPoint.z;
            var interacteeRestPoint = interactee.GetComponent<RestPoint>();
            if (interacteeRestPoint) {
                pos -= (Vector3) interacteeRestPoint.restPoint;
            }
            interactee.MoveTo(pos);
            PlaySound(releasedClip);
            return true;
        }

        /// <summary>
        /// Any direct child carrying an IObject counts as the occupant. Children without one do not
        /// block seating.
        /// </summary>
        private bool IsOccupied() {
            foreach (Transform child in transform) {
                if (child.GetComponent<IObject>()) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A static chair cannot be pressed and returns null; otherwise the base class handles the
        /// press.
        /// </summary>
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId) {
            if (isStatic) {
                return null;
            }
            return base.OnPointerDown(worldPoint, pointerId);
        }

        private void OnDrawGizmosSelected() {
            Gizmos.color = Color.red;
            var a = transform.position + restPoint;
            var b = a;
            a.x -= 1f;
            a.z -= 0.1f;
            b.x += 1f;
            b.z -= 0.1f;
            Gizmos.DrawLine(a, b);

            a = transform.position + restPoint;
            b = a;
            a.y += 0.5f;
            a.z -= 0.1f;
            b.y -= 0.5f;
            b.z -= 0.1f;
            Gizmos.DrawLine(a, b);
        }
    }
}
