/*
 * Base class for ordinary movable items with id 8. Hover is accepted only from a hand (id 101)
 * that takes the item as nearby. OnTrashed declines by default. Regenerate hides the item for two
 * seconds, then shows it under a new parent at a local position.
 */
using System.Collections;
using System.Collections.Generic;
using Restaurant.Core.Enitites.Character;
using UnityEngine;
using UnityEngine.UI;

namespace Restaurant.Core.Enitites
{
    public class IOSimple : IObject
    {
        public override void Init()
        {
            id = 8;
            onReleaseFilter.AddInteractors(3, 9, 5, 7, 101);
        }

        public override bool OnHover(IEntity interactor)
        {
            // Short-circuits, so the IEHand cast is applied only to id 101.
            return interactor.id == 101 && (interactor as IEHand).OnNearbyInteractee(this);
        }

        public virtual bool OnTrashed()
        {
            return false;
        }

        /// <summary>
        /// An iterator, so it must be run as a coroutine for the wait to take effect.
        /// </summary>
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
