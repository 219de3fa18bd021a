/*
 * Shelf with id 30 that keeps a list of the items placed on it and passes each to the optional
 * scene switch. A caller can turn all of their touch colliders on or off together. When an item is
 * removed as a child, it leaves both the list and the switch's parcels.
 */
using System.Collections.Generic;
using SuperMarket.Core.Enitites;
using SuperMarket.Object;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IELift : IEShelf
    {
        public IOLiftButton iOLiftButton;

        public IOSceneSwitch sceneSwitch;

        /// <summary>
        /// Created in Init, so OnChildRemoved depends on Init having run. Items are added in
        /// OnHandleInteractee and removed in OnChildRemoved.
        /// </summary>
        private List<IObject> iObjects;

        public override void Init()
        {
            id = 30;
            iObjects = new List<IObject>();
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.Bottom < Bottom)
            {
                return false;
            }
            HandleInteractee(interactee);
            iObjects.Add(interactee);
            if ((bool)sceneSwitch)
            {
                sceneSwitch.SendParcel(interactee);
            }
            return true;
        }

        /// <summary>
        /// Does nothing when the list is null or empty.
        /// </summary>
        public void SetIObjectCollider(bool flag)
        {
            if (iObjects != null && iObjects.Count >= 1)
            {
                for (int i = 0; i < iObjects.Count; i++)
                {
                    iObjects[i].TouchCollider.enabled= flag;
                }
            }
        }

        public override void OnChildRemoved(IEntity child)
        {
            IObject iObject = null;
            if ((bool)child)
            {
                // A child that is not an IObject yields null from the cast and is ignored.
                iObject = child as IObject;
            }
            if ((bool)iObject)
            {
                iObjects.Remove(iObject);
                if ((bool)sceneSwitch)
                {
                    sceneSwitch.parcels.Remove(iObject);
                }
            }
        }

        protected override float SetPlacementRange(float pos)
        {
            pos = Mathf.Clamp(pos, (0f - Width) / 2f * placementRange, Width / 2f * placementRange);
            return pos;
        }
    }
}
