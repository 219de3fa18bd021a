/*
 * A salt shaker that only drives visuals and sound. Pressing tilts it by rotate, switches on its
 * "Sound" child and plays the salt animation at the local offset flowAnimation. Releasing switches
 * the sound off, plays the "Idel" state and restores the start rotation.
 */
using UnityEngine;

using Restaurant.Core.Enitites;
namespace Restaurant {
    public class IOSaltSprinkler : IOSimple {
        private Vector3 baseLine;
        public Vector3 flowAnimation;
        Quaternion startRotation;
        public Vector3 rotate;
        Animator saltAnim;
        GameObject sprinklerSound;

        public override void Init() {
            base.Init();
            id = 0x140F;
            onReleaseFilter.AddInteractors(new int[] { 5, 3, 7});
            startRotation = transform.rotation;
            saltAnim = Instantiate(Resources.Load<Animator>("Salt"));
            // A child named "Sound" must exist under the shaker.
            sprinklerSound = transform.Find("Sound").gameObject;
        }
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId) {
            if(base.OnPointerDown(worldPoint, pointerId) != null) {
                // The rotation is applied relative to the current one. OnPointerUp restores the
                // absolute startRotation, so presses do not add up.
                transform.Rotate(rotate);
                sprinklerSound.SetActive(true);
                saltAnim.Play("SaltAnimation");
                saltAnim.transform.parent = transform;
                saltAnim.transform.localPosition = flowAnimation;
                return this;
            }
            return null;
        }
        public override IObject OnPointerUp(Vector2 worldPoint, int pointerId) {
            if(base.OnPointerUp(worldPoint, pointerId) != null) {
                sprinklerSound.SetActive(false);
                saltAnim.Play("Idel");
                transform.rotation = startRotation;
                return this;
            }
            return null;
        }
    }

}
