/*
 * The base for movable objects: it sets id 8, registers five ids in the release filter, and
 * answers hover only for an id-101 IEHand. OnTrashed refuses by default.
 */
using System.Collections;
using System.Collections.Generic;
using PoliceStation.Core.Enitites.Character;
using UnityEngine;
namespace PoliceStation.Core.Enitites {
    public class IOSimple : IObject {
        public override void Init() {
            id = 8;
            onReleaseFilter.AddInteractors(3, 9, 5, 7, 101);
        }

        public override bool OnHover(IEntity interactor) {
            switch (interactor.id) {
                case 101:
                    return (interactor as IEHand).OnNearbyInteractee(this);
                default:
                    return false;
            }
        }

        public virtual bool OnTrashed() {
            return false;
        }

        /// <summary>
        /// Must run as a coroutine. It hides the object for two seconds, then reactivates it under
        /// newParent at localPos.
        /// </summary>
        public virtual IEnumerator Regenerate(Transform newParent, Vector3 localPos) {
            gameObject.SetActive(false);
            yield return new WaitForSeconds(2);
            gameObject.SetActive(true);
            transform.SetParent(newParent);
            LocalPosition = localPos;
        }

    }
}
