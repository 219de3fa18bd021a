/*
 * A generic object (id 7) that can be released onto ids 2, 8, 4, 6 and 1. Its hover succeeds only
 * over a hand (id 1), which then shifts toward it. OnTrashed returns false by default, so
 * IODustbin plays no trash sound for it. Regenerate hides the object for two seconds, then shows
 * it under a new parent at a local position.
 */
using SuperMarket.Core.Enitites.Character;
using System.Collections;
using UnityEngine;

namespace SuperMarket.Core.Enitites
{
    public class IOSimple : IObject
    {
        public override void Init()
        {
            id = 7;
            onReleaseFilter.AddInteractors(new int[] { 2, 8, 4, 6, 1 });
        }

        public override bool OnHover(IEntity interactor)
        {
            return interactor.id == 1 && (interactor as IEHand).OnNearbyInteractee(this);
        }

        public virtual  bool OnTrashed()
        {
            return false;
        }

        public virtual IEnumerator Regenerate(Transform newParent, Vector3 localPos)
        {
            gameObject.SetActive(false);
            yield return new WaitForSeconds(2);
            gameObject.SetActive(true);
            transform.SetParent(newParent);
            LocalPosition = localPos;
        }
    }
}
