/*
 * Runs a fixed juice dispenser. One liquid carrier dropped on it is seated on its baseline. Each
 * tap toggles the LED sprite, plays a sound, triggers the linked tap animation and asks the seated
 * carrier to fill from this machine. liquidCarrier holds the seated carrier from
 * OnHandleInteractee until OnChildRemoved clears it, so only one carrier sits here at a time. As
 * an ILiquidFiller it gives itself for the carrier's overlap check and yellow as the colour.
 */
using UnityEngine;
using Restaurant.Core.Enitites;
using Restaurant.Common;
using Restaurant.Library;
using Restaurant.DTO;

// a concrete implementation of a object &
// implementation of a device
namespace Restaurant 
{
    public class IOJuiceMachine : IObject, ILiquidFiller {
        public Sprite defaultLED;
        public Sprite greenLED;

        private SpriteRenderer spriteRenderer;
        public Vector3 baseLine;
        public IOOnTapAnimation juiceAnimation;
        private IOLiquidCarrier liquidCarrier;
        private AudioClip clip;

        public override void Init () {
            id = 5136;
            isStatic = true;
            spriteRenderer = GetComponent<SpriteRenderer> ();

            // An empty renderer starts on greenLED, so changeSprite always has a known sprite to
            // flip from.
            if (spriteRenderer.sprite == null) {
                spriteRenderer.sprite = greenLED;
            }

            onReleaseFilter.AddInteractors (24, 5118);
            clip = Resources.Load<AudioClip>("Audio/coffee machine");
        }

        public override bool OnHandleInteractee(IObject interactee) {
            // A carrier is already seated; refusing keeps a second one from replacing the stored
            // reference.
            if (liquidCarrier) {
                return false;
            }

            liquidCarrier = interactee as IOLiquidCarrier;
            
            if (liquidCarrier) {
                // PositionAfterSettingBottom is given baseLine's world height. Its result is
                // turned into this machine's local space, which is the carrier's parent space
                // after SetParent. x and z are then taken straight from baseLine to centre it.
                Vector3 worldPos = transform.TransformPoint(baseLine);
                liquidCarrier.SetParent(this, null);
                worldPos = transform.InverseTransformPoint(liquidCarrier.PositionAfterSettingBottom(worldPos.y));
                worldPos.x = baseLine.x;
                worldPos.z = baseLine.z;
                liquidCarrier.MoveTo(worldPos);
                return true;
            }

            return false;
        }

        public override IObject OnPointerDown (Vector2 worldPoint, int pointerId) {
            // do not let it drag
            return null;
        }

        public override void OnChildRemoved(IEntity child) {
            if (child == liquidCarrier) {
                liquidCarrier = null;
            }
        }

        public override bool OnTap(Vector2 worldPos, int pointerId) {
            changeSprite();
            PlaySound(clip, true);
            juiceAnimation.OnTap(worldPos, pointerId);
            if (liquidCarrier) {
                liquidCarrier.FillLiquid(this);
            }
            
            return true;
        }

        public void changeSprite () {
            // defaultLED becomes greenLED; any other sprite, greenLED included, becomes
            // defaultLED.
            spriteRenderer.sprite = spriteRenderer.sprite == defaultLED ?
                                greenLED : defaultLED;
        }

        private void OnDrawGizmosSelected () {
            Gizmos.color = Color.red;

            Vector3 A = new Vector3 (-(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
            Vector3 B = new Vector3 (+(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);

            A = transform.TransformPoint (A);
            B = transform.TransformPoint (B);

            Gizmos.DrawLine (A, B);
        }

        public IEntity GetEntity() {
            return this;
        }

        public Color GetLiquidColor() {
            return Color.yellow;
        }
    }
}
