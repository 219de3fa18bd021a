/*
 * A sliced food that takes on the juice colour of a fruit attached to it. When trashed, it sends
 * that child back to its start and destroys itself.
 */
using UnityEngine;
using System.Collections;

using Restaurant.Core.Enitites;

namespace Restaurant {
    public class IOSlicedFood : IOFood {
        public IEntity child;
        public Color fruitJuiceColor;
        public bool isJuicable;

        public override void Init() {
            base.Init();
            id = 0x1416;
            onReleaseFilter.AddInteractors(
             0x1400, 0x65, 0x1406,0x1412,0x1413,0x140E,0x14,0x140E,0x140D
            );
        }
        /// <summary>
        /// Only the last attached child is kept. A fruit marks the slice as juicable and copies its
        /// juice colour; other children leave both fields as they were.
        /// </summary>
        public override void OnChildAttached(IEntity child) {
            this.child = child;
            if(child as IOFruit != null) {
                isJuicable = true;
                this.fruitJuiceColor = (child as IOFruit).fruitJuiceColor;
            }
        }
        public override bool OnTrashed() {
            // The child field is used here, so a child must have been attached first.
            StartCoroutine(child.ResetPosition());     
            StartCoroutine(HideSlicedFood());          
            return true;
        }

        IEnumerator HideSlicedFood() {
            // The slice is moved out of view (y -25, z 5) and destroyed 7 seconds later.
            transform.position = new Vector3(transform.position.x, -25, 5);
            yield return new WaitForSeconds(7);
            Destroy(gameObject);
    }
  }
}
