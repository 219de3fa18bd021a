/*
 * Manages one character hand that can hold a single object. Init finds the hand's empty and
 * holding visuals and a holding slot, and creates the slot under the holding visual if it is
 * missing. OnNearbyInteractee tilts the Puppet hand, and IEUpdate removes the tilt once no nearby
 * object overlaps the hand. OnHandleInteractee refuses a second object; otherwise it parents the
 * object to the slot and moves it so its rest point meets the hand's. The child callbacks swap the
 * Puppet's empty and holding hand visuals.
 */
using PoliceStation.Core.Systems;
using PoliceStation.Library.Extensions;
using UnityEngine;
using UnityEngine.Rendering;

namespace PoliceStation.Core.Enitites.Character
{
    public class IEHand : IEntity
    {

        private AudioClip releasedClip;

        private GameObject idleHand;
        private GameObject holdingHand;

        private IObject holdingObject;

        private Puppet puppet;

        private bool isLeftHand;

        private IOSimple nearbyInteractee;

        private Transform holdingSlot;

        /// <summary>
        /// This is where a held object's rest point goes; the selection gizmo draws it as a cross
        /// relative to the slot.
        /// </summary>
        public Vector2 restPoint;

        private SortingGroup sortingGroup;

        private Transform slot;
        public override void Init()
        {
            id = 101;
            idleHand = transform.Find("Empty State").gameObject;
            holdingHand = transform.Find("Holding State").gameObject;
            // A clip that is already assigned is kept, and the default drop sound loads only when
            // none is set.
            if (!releasedClip)
            {
                releasedClip = Resources.Load<AudioClip>("Audio/drop");
            }
            // Only a GameObject named exactly "Left" counts as the left hand, and every other name
            // is treated as the right hand.
            isLeftHand = gameObject.name.Equals("Left");
            puppet = GetComponentInParent<Puppet>();
            holdingSlot = transform.FindDeepChild("Slot");
            if (!holdingSlot)
            {
                holdingSlot = new GameObject("Slot").transform;
                holdingSlot.SetParent(holdingHand.transform, false);
            }

            // The SortingGroup on the slot makes anything held under it sort as one unit at order
            // 21.
            if (sortingGroup == null)
            {
                sortingGroup = holdingSlot.gameObject.AddComponent<SortingGroup>();

                sortingGroup.sortingOrder = 21;
            }
        }

        public override void IEUpdate()
        {

            // While something is held, the holding visuals are applied again on every update, not
            // only when it is attached.
            if (IsOccupied())
            {
                if (isLeftHand)
                {
                    puppet.leftHand.gameObject.SetActive(false);
                    puppet.leftHandHolding.gameObject.SetActive(true);
                }
                else
                {
                    puppet.rightHand.gameObject.SetActive(false);
                    puppet.rightHandHolding.gameObject.SetActive(true);
                }
            }


            // The tilt lasts only while the reported object still overlaps this hand; Puppet adds
            // these offsets to its target hand angles, so 0 restores the normal swing.
            if (!nearbyInteractee || !nearbyInteractee.IsOverlapAABB(this))
            {
                if (isLeftHand)
                {
                    puppet.leftHandOffset = 0;
                }
                else
                {
                    puppet.rightHandOffset = 0;
                }
            }
        }

        public override bool OnHandleInteractee(IObject interactee)
        {

            // A hand holds at most one object, so a second one is refused with false.
            if (IsOccupied())
            {
                return false;
            }

            interactee.SetParent(this, holdingSlot);

            // Subtracting the object's own RestPoint puts its grip point on the hand's rest point:
            // a restPoint of (0.5, 0) and an object rest point of (0.2, 0.1) give MoveTo (0.3,
            // -0.1, 0).
            Vector3 to = restPoint;
            RestPoint restable = interactee.GetComponent<RestPoint>();
            if (restable)
            {
                to -= (Vector3)restable.restPoint;
            }
            interactee.MoveTo(to);

            holdingObject = interactee;

            PlaySound(releasedClip, true);
            return true;
        }

        internal bool OnNearbyInteractee(IOSimple interactee)
        {
            nearbyInteractee = interactee;

            // The two hands use opposite signs because Puppet drives the right hand with mirrored
            // angles.
            if (isLeftHand)
            {
                puppet.leftHandOffset = -20;
            }
            else
            {
                puppet.rightHandOffset = 20;
            }

            return true;
        }

        public override void OnChildAttached(IEntity child)
        {

            // If the child is not an IObject, holdingObject stays null and no visuals change.
            holdingObject = child as IObject;

            if (!holdingObject)
            {
                return;
            }

            if (isLeftHand)
            {
                puppet.leftHand.gameObject.SetActive(false);
                puppet.leftHandHolding.gameObject.SetActive(true);
            }
            else {
                puppet.rightHand.gameObject.SetActive(false);
                puppet.rightHandHolding.gameObject.SetActive(true);
            }

            Stub.LogEvent("Placed_On_Character", "Name", name, "Entity", isLeftHand ?  "L_Hand":"R_Hand", "Object", holdingObject.name);
        }

        public override void OnChildRemoved(IEntity child)
        {

            if (holdingObject == child)
            {
                holdingObject = null;

                if (isLeftHand)
                {
                    puppet.leftHand.gameObject.SetActive(true);
                    puppet.leftHandHolding.gameObject.SetActive(false);
                }
                else
                {
                    puppet.rightHand.gameObject.SetActive(true);
                    puppet.rightHandHolding.gameObject.SetActive(false);
                }

            }
        }
        private bool IsOccupied()
        {
            // Converts the IObject to bool, so a null or destroyed object counts as an empty hand.
            return holdingObject;
        }

        public override void OnRegistered() {
            base.OnRegistered();

            // Passes this hand's interaction system to the held object, and OnUnRegistered clears
            // it again.
            IObject interactable = GetIObject();
            if (interactable) {

                interactable.SetISystem(iSystem);
            }
        }

        public override void OnUnRegistered() {
            base.OnUnRegistered();

            IObject interactable = GetIObject();
            if (interactable) {
                interactable.SetISystem(null);
            }
        }
        private IObject GetIObject() {
            // Checks this GameObject first, then its children.
            return GetComponentInChildren<IObject>();
        }

        private void OnDrawGizmosSelected()
        {
            slot = slot ?? transform.FindByHierarchy("Holding State", "Slot");

            Gizmos.color = Color.white;
            Vector3 lrp, urp;
            // Draws a 2-unit wide, 1-unit tall cross at the slot's rest point, shifted -0.1 in z.
            lrp = urp = slot.position + (Vector3)restPoint;
            lrp.x--;
            lrp.z -= 0.1f;
            urp.x++;
            urp.z -= 0.1f;
            Gizmos.DrawLine(lrp, urp);

            lrp = urp = slot.position + (Vector3)restPoint;
            lrp.y += 0.5f;
            lrp.z -= 0.1f;
            urp.y -= 0.5f;
            urp.z -= 0.1f;
            Gizmos.DrawLine(lrp, urp);
        }
    }
}
