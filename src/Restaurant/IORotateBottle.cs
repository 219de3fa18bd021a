/*
 * A pouring bottle that fills liquid carriers under its spout. Pressing tilts the bottle and
 * enables a trigger collider at the lid. Each IUpdate then collects the entities overlapping that
 * trigger through GetInteractors. For each IOLiquidCarrier it finds, it shows the waterfall, plays
 * the pour sound and calls FillLiquid with this bottle as the ILiquidFiller. Releasing disables
 * the lid, hides the effects and restores the saved rotation.
 */
using UnityEngine;
using System.Collections.Generic;

using Restaurant.Core.Enitites;
namespace Restaurant {
    public class IORotateBottle : IOSimple, ILiquidFiller {
        public Color liquidColor;
        public float waterFallZ;
        public Vector3 flowAnimation;
        Quaternion startRotation;
        public Vector3 rotate;
        GameObject waterFall;
        IOLiquidCarrier liquidCarrier;
        BoxCollider2D lidCollider;
        Transform lidTransform;
        /// <summary>
        /// Buffer that OverlapCollider fills; hits beyond 50 are not recorded.
        /// </summary>
        Collider2D[] collidersC = new Collider2D[50];
        ContactFilter2D contactFilterC;
        /// <summary>
        /// Counts interactors that are not carriers since a carrier was last seen; the stream is
        /// hidden once it passes 50.
        /// </summary>
        int counter;
        GameObject soundObj;

        public override void Init() {
            base.Init();
            onReleaseFilter.AddInteractors(new int[] { 0x18 });
            startRotation = transform.rotation;
            waterFall = Instantiate(Resources.Load<GameObject>("waterfall"));
            waterFall.transform.parent = transform;
            waterFall.SetActive(false);
            // The waterfall is tilted once by waterFallZ degrees about z and stays hidden until a
            // carrier is found.
            waterFall.transform.Rotate(new Vector3(0, 0, waterFallZ));
            lidTransform = transform.Find("LidCollider");
            lidCollider = lidTransform.GetComponent<BoxCollider2D>();
            contactFilterC.useTriggers = true;
            // The lid trigger stays off until a press, so nothing is detected while the bottle
            // stands upright.
            lidCollider.enabled = false;

           // The sound child is built with playOnAwake and loop set, so activating it starts the
           // pour sound.
           soundObj =  CreateChildSound();
            soundObj.SetActive(false);
        }

        public override void IUpdate() {
            base.IUpdate();
            foreach(var interactor in GetInteractors()) {
                // The field is overwritten for each interactor; a carrier resets counter to 0 and
                // is filled with amount 1.0 per update.
                liquidCarrier = interactor as IOLiquidCarrier;
                if(liquidCarrier) {
                    waterFall.SetActive(true);
                    soundObj.SetActive(true);
                    liquidCarrier.FillLiquid(this, 1.0f);
                    counter = 0;
                } else {
                    // The counter rises once per non-carrier interactor, not once per frame, so
                    // several such overlaps reach 50 sooner.
                    if(++counter > 50) {
                        waterFall.SetActive(false);
                        soundObj.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Only acts when the base class accepts the press. The bottle's rotation is then set to
        /// the absolute angles in rotate, and the waterfall is placed at the local offset
        /// flowAnimation.
        /// </summary>
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId) {
            if(base.OnPointerDown(worldPoint, pointerId) != null) {
                lidCollider.enabled = true;
                waterFall.transform.parent = transform;
                waterFall.transform.localPosition = flowAnimation;
                transform.rotation = Quaternion.Euler(rotate);
                return this;
            }
            return null;
        }

        /// <summary>
        /// Restores startRotation, so the tilt from OnPointerDown does not build up over repeated
        /// presses.
        /// </summary>
        public override IObject OnPointerUp(Vector2 worldPoint, int pointerId) {
            if(base.OnPointerUp(worldPoint, pointerId) != null) {
                lidCollider.enabled = false;
                waterFall.SetActive(false);
                soundObj.SetActive(false);
                transform.rotation = startRotation;
                return this;
            }

            return null;
        }

        public IEntity GetEntity() {
            return this;
        }

        public Color GetLiquidColor() {
            return liquidColor;
        }

        GameObject CreateChildSound() {
            var child = new GameObject("Sound");
            var audio = child.AddComponent<AudioSource>();
            audio.clip = Resources.Load<AudioClip>("Audio/WaterPour");
            audio.loop = true;
            audio.playOnAwake = true;
            child.transform.parent = transform;
            return child;
        }

        IEnumerable<IEntity> GetInteractors() {
            // Maps each hit collider's instance id to an entity through iSystem and skips
            // colliders with no entity. The result is in the order left by SortColliders.
            int hitCount = lidCollider.OverlapCollider(contactFilterC, collidersC);
            SortColliders(hitCount, collidersC);
            for(int i = 0; i < hitCount; i++) {
                var obj = iSystem.GetIEntityByInstanceId(collidersC[i].GetInstanceID());
                if(obj)
                    yield return obj;
            }
        }

        /// <summary>
        /// Groups runs of neighbouring hits whose z rises by less than 0.07 from the previous hit
        /// and sorts each run by distance to the lid. The difference is signed, so any drop in z
        /// also joins a run. For example, z values 0.00, 0.03, 0.50, 0.52 give the runs 0..1 and
        /// 2..3, and hits in different runs keep their order.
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
            // Closes a run that is still open when the array ends.
            if(j != -1) {
                SortList(colliders, j, k);
            }
        }

        /// <summary>
        /// In-place sort of indices from..to inclusive, ascending by squared distance from
        /// lidTransform.position. Squared distance keeps the same order without a square root.
        /// </summary>
        private void SortList(Collider2D[] colliders, int from, int to) {
            // After each pass of the inner loop, slot i holds the nearest of the remaining
            // colliders. Distances are recomputed on every comparison.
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
