/*
 * Base surface that accepts dropped items and lays them out along its width. OnHandleInteractee
 * refuses an item whose bottom is below the shelf's and otherwise calls HandleInteractee.
 * HandleInteractee parents the item, converts its landing point to local space, sets y to localY,
 * depth from SetZ and x from SetPlacementRange, then moves the item there. Subclasses change what
 * is accepted by overriding OnHandleInteractee, and change the layout through SetZ,
 * SetPlacementRange or CheckSortingGroup.
 */
using SuperMarket.Core.Enitites;
using SuperMarket.Library;
using SuperMarket.Object;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEShelf : IEntity
    {
        public AudioClip acceptInterateeSound;
        /// <summary>
        /// Fraction of the width items may spread across.
        /// </summary>
        [Range(0f, 1f)]
        public float placementRange=1f;
        public float dz = 0.01f;

        public float localY;

        public float localZ;

        public override void Init()
        {
            id = 6;
            acceptInterateeSound = Resources.Load<AudioClip>("Audio/drop");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.Bottom < Bottom)
            {
                return false;
            }
            HandleInteractee(interactee);
            return true;
        }

        protected virtual void HandleInteractee(IObject interactee)
        {
            CheckSortingGroup(interactee);
            IOSObject iOSObject = interactee as IOSObject;
            // A small table (id 8) has its main collider disabled and releases the objects it
            // carries before it is placed.
            if (interactee.id == 8)
            {
                IOSmallTable iOSmallTable = interactee as IOSmallTable;
                iOSmallTable.MainCollider.enabled = false;
                iOSmallTable.ReleaseObjects();
            }
            interactee.SetParent(this);
            Vector3 vector = interactee.PositionAfterSettingBottom(localY);
            vector = base.transform.InverseTransformPoint(vector);
            vector.z = SetZ();
            vector.y = localY;
            vector.x = SetPlacementRange(vector.x);
            // An item already below the shelf's top glides linearly at a rate of Time.deltaTime·5;
            // otherwise it uses the ground-hit motion.
            LerpFunction lerpFunction = ((!(interactee.Bottom < Top)) ? LerpFunction.GetGroundHitFunction() : LerpFunction.GetLerpFunction(EasingFunction.Linear, Time.deltaTime * 5f));
            interactee.MoveTo(vector, lerpFunction, onParent: true);
            // The accept sound plays only for IOSObject items whose acceptSound field is false.
            if ((bool)iOSObject && !iOSObject.acceptSound)
            {
                PlaySound(acceptInterateeSound);
            }
        }

        protected virtual float SetPlacementRange(float pos)
        {
            // Range 1 gives ±Width/2 and range 0.5 with Width 2 gives ±0.5; range 0 pins x to the
            // middle.
            pos = Mathf.Clamp(pos, (0f - Width) / 2f * placementRange, Width / 2f * placementRange);
            return pos;
        }

        protected virtual float SetZ()
        {
            // HandleInteractee calls this after SetParent, and the child count at that point sets
            // the depth; for example, localZ 0, dz 0.01 and 3 children give z = -0.03.
            return localZ - dz * (float)base.transform.childCount;
        }

        protected virtual void CheckSortingGroup(IObject interactee)
        {
        }
    }
}
