/*
 * Acts as a draggable knife that slices what it is moved over. On hover it checks the item's id,
 * casts it to the matching type and, if it is still sliceable, replaces it with a sliced prefab.
 * While held it is tilted 40 degrees, and the rotation saved in Init is restored on release.
 * Slicing plays an animator effect and a sound. A deferred callback then builds the sliced object
 * under spawn and hides the original inside it.
 */
using System;
using System.Collections;
using UnityEngine;
using Restaurant.Core.Enitites;
using Restaurant.Common;
using Restaurant.Library;
using Restaurant.DTO;

namespace Restaurant {
    public class IOKnife : IOSimple {
         Quaternion startRotation;
         public GameObject spawn;
         Animator knifeAnimation;
         AudioClip knife; 
        public override void Init () {
            base.Init ();
            id = 5138;
            onReleaseFilter.AddInteractors (5119, Fish.id, 5127, 5130, 5143, 5144, 4, 5122);
            knifeAnimation = GetComponentInChildren<Animator>();
            knife = Resources.Load<AudioClip>("Audio/knife slice");
            startRotation = transform.rotation;
        }

        public override bool OnHover(IEntity interactor) {
            Vector3 worldPos = interactor.transform.position;

            // Each branch clears isSliceable before slicing, so staying over the same item does
            // not slice it again. Ids with no case are left alone, and the method still returns
            // true.
            switch (interactor.id) {
                case Fish.id:
                    if (((IOFish)interactor).isSliceable) {
                        ((IOFish) interactor).isSliceable = false;
                        SliceItem(interactor, "FishSlice");
                    }
                    break;

                case 5122: // preparables
                    if (((IOPreparable) interactor).isSliceable) {
                        ((IOPreparable) interactor).isSliceable = false;
                        SliceItem(interactor, ((IOPreparable) interactor).slicedPrefabName);
                    }
                    break;

                case 4:
                    if (((IOFruit) interactor).isSliceable) {
                        ((IOFruit) interactor).isSliceable = false;
                        SliceItem(interactor, ((IOFruit) interactor).slicedPrefabName);
                    }
                    break;
                case 5119:
                    if (((IOFood) interactor).isSliceable) {
                        ((IOFood) interactor).isSliceable = false;
                        SliceItem(interactor, ((IOFood) interactor).slicedPrefabName);
                    }
                    break;
                case 5143:
                    if (((IOBroccoli) interactor).isSliceable) {
                        ((IOBroccoli) interactor).isSliceable = false;
                        SliceItem(interactor, "BroccoliSlice");
                    }
                    break;
                 case 5144:
                    if (((IOCabbage) interactor).isSliceable) {
                        ((IOCabbage) interactor).isSliceable = false;
                        SliceItem(interactor, "CabbageSlice");
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Plays the effect state, then after one second switches the animator to the state named
        /// Idel.
        /// </summary>
        IEnumerator KnifeAnim ()
        {
        knifeAnimation.Play ("KnifeEffect");
        yield return new WaitForSeconds (1f);
        knifeAnimation.Play ("Idel");
        }

         public override IObject OnPointerDown (Vector2 worldPoint, int pointerId) {
            // The tilt is added to the current rotation; OnPointerUp sets it back to startRotation
            // rather than undoing the 40 degrees.
            transform.Rotate (0f, 0f, 40f);
            return base.OnPointerDown (worldPoint, pointerId);
        }

        public override IObject OnPointerUp (Vector2 worldPoint, int pointerId) {
            transform.rotation = startRotation;
            return base.OnPointerUp (worldPoint, pointerId);
        }

        void SliceItem(IEntity interactor, String itemName) {

            StartCoroutine(KnifeAnim());
            PlaySound(knife, true);

            // The prefab is loaded by name from a Resources folder, so each item's sliced prefab
            // name must match an asset path there.
            LateExec(() => {
                 GameObject slicePrefab = Resources.Load<GameObject>(itemName);
                GameObject sliceObject = GameObject.Instantiate(slicePrefab);
                sliceObject.AddComponent<IOSlicedFood>();
                sliceObject.transform.SetParent(spawn.transform);
                sliceObject.transform.localPosition = interactor.transform.position;

                IOSlicedFood sliceObj = sliceObject.GetComponent<IOSlicedFood>();

                sliceObj.SetISystem();

                // The original item is kept as a hidden child of the slice instead of being
                // destroyed.
                interactor.SetParent(sliceObj);
                interactor.gameObject.SetActive(false);

            });
        }
    }
}
