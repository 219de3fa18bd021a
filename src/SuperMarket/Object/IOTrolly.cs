/*
 * Trolley item with id 16 that marks itself as a container and plays its sound on every update.
 * When an item is dropped on it at or above its bottom, HandleGroundBelow casts a ray down from
 * the item and offers the item to the first matching ground surface that accepts it. If none does,
 * it drops the item to the trolley's bottom.
 */
using SuperMarket.Core;
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOTrolly : IOSObject
    {
        private RaycastHit2D[] raycastHits;
        private ContactFilter2D filter2D;

        public AudioClip trollySound;
        public override void Init()
        {
            id = 16;
            onReleaseFilter.AddInteractors(new int[3] { 2, 4, 30 });
            onReleaseFilter.RemoveInteractors(new int[1] { 25 });
            trollySound = Resources.Load<AudioClip>("Audio/trolly");
            // Holds at most ten hits; any further hits are not returned by the raycast.
            raycastHits = new RaycastHit2D[10];
            filter2D.SetLayerMask(LayerMask.GetMask("Layer_8"));
            isContainer = true;
        }

        public override void IEUpdate()
        {
            base.IEUpdate();
            PlaySound(trollySound);
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.Bottom < Bottom)
            {
                return false;
            }
            return HandleGroundBelow(interactee);
        }

        protected bool HandleGroundBelow(IObject interactee)
        {
            int num = Physics2D.Raycast(interactee.Position, Vector2.down, filter2D, raycastHits);
            for (int i = 0; i < num; i++)
            {
                IEntity iEntity = iSystem.GetIEntityByInstanceId(raycastHits[i].collider.GetInstanceID());
                // Hits on entities with id 2 are skipped, as are entities that the item's release
                // filter rejects.
                if ((bool)iEntity && iEntity.id != 2 && interactee.onReleaseFilter.IsMatch(iEntity.id))
                {
                    IEGroundSurface iEGroundSurface = iEntity as IEGroundSurface;
                    if ((bool)iEGroundSurface && iEGroundSurface.OnHandleInteracteeFromTop(interactee, raycastHits[i].point))
                    {
                        return true;
                    }
                }
            }
            // If no surface took the item, it lands at the trolley's bottom with a z 0.1 less than
            // the trolley's, and the drop still counts as handled.
            interactee.DropTo(Bottom, base.transform.position.z - 0.1f);
            return true;
        }
    }
}
