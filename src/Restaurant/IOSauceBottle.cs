/*
 * A sauce bottle that shows a sauce stream while it is tilted over food. Pressing tilts the bottle
 * and enables a lid trigger. IUpdate then checks the entities overlapping that trigger. Any IOFood
 * starts the "SauceAnim" state and the ketchup sound. Other overlaps count up and, after more than
 * 50, switch back to "Idle". Releasing disables the trigger, stops the effects and restores the
 * start rotation.
 */
using UnityEngine;
using System.Collections.Generic;

using Restaurant.Core.Enitites;
namespace Restaurant {
    public class IOSauceBottle : IOSimple {
        public float sauceAnimZ;
        public Vector3 flowAnimation;
        Quaternion startRotation;
        public Vector3 rotate;
        Animator sauceAnim;
        BoxCollider2D lidCollider;
        Transform lidTransform;
        /// <summary>
        /// OverlapCollider writes at most 50 hits into this buffer.
        /// </summary>
        Collider2D[] collidersC = new Collider2D[50];
        ContactFilter2D contactFilterC;
        /// <summary>
        /// Reset to 0 whenever food is seen and raised by each non-food overlap.
        /// </summary>
        int counter;
        GameObject soundObj;

        public override void Init() {
            base.Init();
            onReleaseFilter.AddInteractors(new int[] { 5119 });
            startRotation = transform.rotation;
            sauceAnim = Instantiate(Resources.Load<Animator>("SauceAnimation"));
            // The sauce animator is created once and tilted by sauceAnimZ degrees about z. It is
            // attached to the bottle on each press.
            sauceAnim.transform.Rotate(new Vector3(0, 0, sauceAnimZ));
            lidTransform = transform.Find("LidCollider");
            lidCollider = lidTransform.GetComponent<BoxCollider2D>();
            contactFilterC.useTriggers = true;
            lidCollider.enabled = false;

            // A child named "KetchupSound" must exist; the sound plays while this object is
            // active.
            soundObj = transform.Find("KetchupSound").gameObject;

        }

        public override void IUpdate() {
            base.IUpdate();
            // Overlaps are checked only between a press and a release, while the lid trigger is
            // enabled.
            if(lidCollider.enabled) {
                foreach(var interactor in GetInteractors()) {
                    if(interactor as IOFood != null) {
                        sauceAnim.Play("SauceAnim");
                        counter = 0;
                        soundObj.SetActive(true);

                    } else {
                        // The count rises per non-food interactor in each update. The stream stops
                        // after more than 50 such checks without food.
                        if(++counter > 50) {
                            sauceAnim.Play("Idle");
                            soundObj.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Waits one frame at a time while counter is 0 and ends as soon as it changes.
        /// </summary>
        System.Collections.IEnumerator PlayKetchupSound() {
            
            while(counter == 0)
                yield return null;
        }
  
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId) {
            if(base.OnPointerDown(worldPoint, pointerId) != null) {
                lidCollider.enabled = true;
                sauceAnim.transform.parent = transform;
                sauceAnim.transform.localPosition = flowAnimation;
                // The bottle is set to the absolute angles in rotate, and the sauce animation sits
                // at the local offset flowAnimation.
                transform.rotation = Quaternion.Euler(rotate);
                return this;
            }
            return null;
        }

        public override IObject OnPointerUp(Vector2 worldPoint, int pointerId) {
            if(base.OnPointerUp(worldPoint, pointerId) != null) {
                lidCollider.enabled = false;
                sauceAnim.Play("Idle");
                soundObj.SetActive(false);
                transform.rotation = startRotation;
                return this;
            }
            return null;
        }

        IEnumerable<IEntity> GetInteractors() {
            // Hits are ordered by SortColliders and then mapped to entities by collider instance
            // id; colliders without an entity are skipped.
            int hitCount = lidCollider.OverlapCollider(contactFilterC, collidersC);
            SortColliders(hitCount, collidersC);
            for(int i = 0; i < hitCount; i++) {
                var interactor = iSystem.GetIEntityByInstanceId(collidersC[i].GetInstanceID());
                if(interactor)
                    yield return interactor;
            }
        }

        /// <summary>
        /// Neighbouring hits whose z rises by less than 0.07 form runs, and each run is sorted by
        /// distance to the lid. For example, z values 0.00, 0.03, 0.50 give one run 0..1, while
        /// index 2 stays in place.
        /// </summary>
        private void SortColliders(int count, Collider2D[] colliders) {
            const float closeRange = 0.07f;
            Vector2 lidCenter = lidTransform.localPosition;
            int j = -1;
            int k = -1;

            for(int i = 1; i < count; ++i) {
                if(colliders[i].transform.position.z - colliders[i - 1].transform.position.z < closeRange) {
                    if(j == -1) {
                        j = i - 1;
                    }
                    k = i;
                } else if(j != -1) {
                    SortList(colliders, j, k);
                    j = k = -1;
                }
            }
            if(j != -1) {
                SortList(colliders, j, k);
            }
        }

        /// <summary>
        /// Sorts from..to inclusive in place, ascending by squared distance from
        /// lidTransform.position.
        /// </summary>
        private void SortList(Collider2D[] colliders, int from, int to) {
            // Each pass leaves the nearest remaining collider in slot i.
            for(int i = from; i <= to; ++i) {
                for(int j = i + 1; j <= to; ++j) {
                    float dis1 = (lidTransform.position - colliders[i].transform.position).sqrMagnitude;
                    float dis2 = (lidTransform.position - colliders[j].transform.position).sqrMagnitude;
                    if(dis2 < dis1) {
                        Collider2D temp = colliders[i];
                        colliders[i] = colliders[j];
                        colliders[j] = temp;
                    }
                }
            }
        }

    }

}
