/*
 * A static stove that holds one cooking vessel at a time. When a pan or pot is dropped on it, the
 * stove parents it and seats its bottom at baseLine. It then starts the vessel's animation and
 * shows the "on" sprite. When the child is removed, the animation stops and the stove shows the
 * "off" sprite.
 */
using Restaurant.Core.Enitites;
using UnityEngine;
namespace Restaurant {
    public class IOStove : IObject {
        public Vector3 baseLine;
        SpriteRenderer spriteRenderer;
        public Sprite on;
        public Sprite off;

        public override void Init() {
            isStatic = true;
            id = 0x1405;
            onReleaseFilter.AddInteractors(new int[]
                {
                    0x1406,
                    0x1400,
                    0x1419
                }
            );
            spriteRenderer = GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = off;
        }
        public override bool OnHandleInteractee(IObject interactee) {
            // Any child with an IObject component counts as occupied, so a second item is refused.
            if(isOccupied()) {
                return false;
            }
            // baseLine is stored in the stove's local space; this turns it into a world point.
            Vector3 newLocalPos = transform.TransformPoint(baseLine);
            switch(interactee.id) {
                case 0x1406: // pan
                    SetPosition(interactee, newLocalPos);
                    (interactee as IOStovePot).PlaySmokeAnim(true);
                    break;
                case 0x1419: // pot
                    SetPosition(interactee, newLocalPos);
                    (interactee as IOCookingPot).StartCookingAnimation();
                    break;
                // Other ids, such as 0x1400, are not placed, yet the method still returns true.
                default: 
                    break;
            }

            return true;
        }

        void SetPosition(IObject interactee, Vector3 newPos) {
            // The item is parented first. Its world position with the bottom at the target y is
            // then turned back into stove-local space. x and z are fixed to baseLine, so only the
            // height depends on the item's size.
            interactee.SetParent(this);
            newPos = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(newPos.y));
            newPos.x = baseLine.x;
            newPos.z = baseLine.z;
            interactee.MoveTo(newPos);
            ChangeSprite();
        }

        public override void OnChildRemoved(IEntity child) {
            // Stops the animation for either vessel type. The sprite goes to off for any removed
            // child.
            var pot = child as IOStovePot;
            if(pot) {
                pot.PlaySmokeAnim(false);
            } else {
                var cookingPot = child as IOCookingPot;
                if(cookingPot)
                    cookingPot.StopCookingAnimation();
            }
            spriteRenderer.sprite = off;
        }
        void ChangeSprite() {
            spriteRenderer.sprite = on;
        }
        bool isOccupied() {
            foreach(Transform child in transform) {
                var ent = child.GetComponent<IObject>();
                if(ent) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// In the editor, draws a red line of length Width centred on baseLine to show where
        /// vessels sit.
        /// </summary>
        private void OnDrawGizmosSelected() {
            Gizmos.color = Color.red;
            Vector3 f1 = new Vector3(-Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);
            Vector3 f2 = new Vector3(+Width * 0.5f + baseLine.x, baseLine.y, baseLine.z);
            f1 = transform.TransformPoint(f1);
            f2 = transform.TransformPoint(f2);
            Gizmos.DrawLine(f1, f2);
        }
    }
}
