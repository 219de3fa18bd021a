/*
 * A puppet hand that holds at most one IObject in a "Slot" transform and keeps the puppet's idle
 * and holding hand sprites in step with what it holds. Init finds the two state children, the
 * parent Puppet and the slot, and the other methods rely on those references. Objects arrive
 * through OnHandleInteractee or OnChildAttached, and OnChildRemoved restores the idle sprite.
 * OnNearbyInteractee shifts the puppet's hand offset, and IEUpdate sets it back to zero once the
 * nearby object stops overlapping. Registration passes the hand's ISystem on to the first IObject
 * found under it.
 */
using SuperMarket.Core.Systems;
using SuperMarket.Library.Extensions;
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace SuperMarket.Core.Enitites.Character
{
    public class IEHand : IEntity
    {
        AudioClip releasedClip;
        GameObject idleHand;
        GameObject holdingHand;
        /// <summary>
        /// The single held object. IsOccupied reads it, and OnChildRemoved clears it only when the
        /// removed child is this object.
        /// </summary>
        IObject holdingObject;
        Puppet puppet;
        /// <summary>
        /// Set in Init from the GameObject name "Left". It decides whether the puppet's left or
        /// right hand fields are changed.
        /// </summary>
        bool isLeftHand;
        IOSimple nearbyInteractee;
        Transform holdingSlot;

        SortingGroup sortingGroup;

        public override void Init()
        {
            id = 1;
            idleHand = transform.Find("Empty State").gameObject;
            holdingHand = transform.Find("Holding State").gameObject;
            if(!releasedClip)
                releasedClip = Resources.Load<AudioClip>("Audio/drop");
            isLeftHand = gameObject.name.Equals("Left");
            puppet = GetComponentInParent<Puppet>();
            // The slot is searched at any depth. If none exists, one is created under the
            // holding-state object with its local transform kept (worldPositionStays false).
            holdingSlot = transform.FindDeepChild("Slot");
            if (!holdingSlot)
            {
                holdingSlot = new GameObject("Slot").transform;
                holdingSlot.SetParent(holdingHand.transform, false);
            }
            if (!sortingGroup)
            {
                // The slot's SortingGroup has order 25, and OnHandleInteractee gives the held
                // sprite order 30 inside it.
                sortingGroup = holdingSlot.gameObject.AddComponent<SortingGroup>();
                sortingGroup.sortingOrder = 25;
            }

        }

        public override void IEUpdate()
        {
            // The holding sprite is re-applied on every update while the hand is occupied; the
            // idle sprite is restored only by OnChildRemoved.
            if (IsOccupied())
            { 
                if(isLeftHand)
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

            // The hand offset set by OnNearbyInteractee stays until this check finds no nearby
            // object or no overlap.
            if (!nearbyInteractee || !nearbyInteractee.IsOverlapAABB(this))
            {
                if (isLeftHand)
                    puppet.leftHandOffset = 0;
                else
                    puppet.rightHandOffset = 0;

            }
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Returning false lets IObject.OnReleased move on to the next candidate entity.
            if (IsOccupied())
                return false;

            interactee.SetParent(this, holdingSlot);

            Vector3 focus = Vector3.zero;
            // onParent is true, so the target is local: the object glides to the slot's origin,
            // and its z snaps at once.
            interactee.MoveTo(focus, null, true);
            SpriteRenderer spriteRenderer = interactee.GetComponent<SpriteRenderer>();

            if (spriteRenderer)
            {
                spriteRenderer.sortingOrder = 30  ;
            }


            holdingObject = interactee;

            PlaySound(releasedClip);

            return true;
        }

        internal bool OnNearbyInteractee(IOSimple interactee)
        {
            nearbyInteractee = interactee;
            // The two hands shift in opposite directions: the left by -20 and the right by +20.
            if (isLeftHand)
                puppet.leftHandOffset = -20;
            else puppet.rightHandOffset = 20;
            // This always returns true, so IOSimple.OnHover succeeds and the dragged object
            // records this hand as its hoverInteractor.
            return true;
        }

        public override void OnChildAttached(IEntity child)
        {
            // A child that is not an IObject leaves holdingObject null and the sprites unchanged.
            holdingObject = child as IObject;
            if (!holdingObject)
                return;
            if(isLeftHand)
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


        public override void OnChildRemoved(IEntity child)
        {
            if(holdingObject == child)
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

        /// <summary>
        /// This uses Unity's implicit bool conversion, which is false for null or for a destroyed
        /// object.
        /// </summary>
        bool IsOccupied()=>holdingObject;

        public override void OnRegistered()
        {
            base.OnRegistered();
            IObject item;
            // Only the first IObject found under the hand gets the system.
            if (item = GetIObject())
            {
                item.SetISystem(iSystem);
            }
        }

        public override void OnUnRegistered()
        {
            base.OnUnRegistered();
            IObject item;
            if (item = GetIObject())
            {
                item.SetISystem(null);
            }
        }

        private IObject GetIObject()
        {
            return GetComponentInChildren<IObject>();
        }
    }
}
