/*
 * Wraps an item that is dropped onto the paper and replaces it with a gift box. OnHandleInteractee
 * parents the item, moves it to localY and turns off both touch colliders. DelayAnim waits 0.5 s,
 * turns the item's collider back on, trashes the item, then plays the poof animation and the wrap
 * sound. FadeOut then takes the paper to transparent over one second. At full fade the paper
 * spawns a GiftBox clone beside itself, becomes opaque with the straight sprite, and trashes
 * itself, which also turns its touch collider back on. Init does not call base.Init and sets every
 * field it needs itself.
 */
using SuperMarket.Core.Enitites;
using SuperMarket.Library;
using System.Collections;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOGiftPaper : IOSObject
    {
        public Sprite straightGiftPaper;
        public Sprite restedGiftPaper;
        Transform StraightGiftPaperCollider;
        Transform RestedGiftPaperCollider;
        BoxCollider2D touchColliderGiftPaper;
        public GameObject PoofAnim;
        public float localY;
        public float localZ;
        public GameObject GiftBox;
        public override void Init()
        {
            id = (int)Character.GiftPaper;
            onReleaseFilter.AddInteractors((int)Character.Faces, (int)Character.Book, (int)Character.Bag, (int)Character.Cup,
                (int)Character.Toys, (int)Character.HeadBelt, (int)Character.Tiara);
            spriteRenderer = GetComponent<SpriteRenderer>();
            boxCollider2D = transform.GetComponent<BoxCollider2D>();
            // Init needs child objects named "TouchCollider", "StraightGiftPaperCollider" and
            // "RestedGiftPaperCollider"; Find returns null if one is missing.
            touchColliderGiftPaper = transform.Find("TouchCollider").GetComponent<BoxCollider2D>();
            StraightGiftPaperCollider = transform.Find("StraightGiftPaperCollider");
            RestedGiftPaperCollider = transform.Find("RestedGiftPaperCollider");
            // Slot 1 is the rested pose and slot 2 the straight pose, for both colliders and
            // sprites; that is why SetStraightGiftPaper calls SetSprite2.
            Collider1 = RestedGiftPaperCollider;
            Collider2 = StraightGiftPaperCollider;
            sprite1 = restedGiftPaper;
            sprite2 = straightGiftPaper;
            origPos = LocalPosition;
            initPos = transform.position;
            origParent = transform.parent;
            tapClip = Resources.Load<AudioClip>("Audio/gift wrap sound");
        }

        public void SetStraightGiftPaper()
        {
            SetSprite2();
        }

        public void SetRestedGiftPaper()
        {
            SetSprite1();
        }

        protected override void SetCollider1()
        {
            base.SetCollider1();
            // The touch collider takes the offset and size of the active pose's BoxCollider2D, so
            // the area that responds to taps follows the pose.
            if (touchColliderGiftPaper)
            {
                touchColliderGiftPaper.offset = Collider1.GetComponent<BoxCollider2D>().offset;
                touchColliderGiftPaper.size = Collider1.GetComponent<BoxCollider2D>().size;
            }
        }

        protected override void SetCollider2()
        {
            base.SetCollider2();
            if (touchColliderGiftPaper)
            {
                touchColliderGiftPaper.offset = Collider2.GetComponent<BoxCollider2D>().offset;
                touchColliderGiftPaper.size = Collider2.GetComponent<BoxCollider2D>().size;
            }
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.Bottom < Bottom)
                return false;

            interactee.SetParent(this);
            Vector3 answer = interactee.PositionAfterSettingBottom(localY);
            answer = transform.InverseTransformPoint(answer);
            answer.z = localZ;
            // After the conversion to local space, y is overwritten with localY, so only the
            // computed x is kept.
            answer.y = localY;
            LerpFunction lerpFunction = (interactee.Bottom < Top) ? LerpFunction.GetLerpFunction(EasingFunction.Linear, Time.deltaTime * 5) : LerpFunction.GetGroundHitFunction();
            interactee.MoveTo(answer, lerpFunction, true);
            // Both touch colliders stay off until DelayAnim, so neither the item nor the paper can
            // be picked up while wrapping is in progress.
            interactee.TouchCollider.enabled = false;
            TouchCollider.enabled = false;
            StartCoroutine(DelayAnim(interactee));
            return true;
        }

        public IEnumerator FadeOut(SpriteRenderer spriteRenderer, float duration, IObject interactee)
        {
            float progress = 0.0f;
            Color currColor = spriteRenderer.color;
            // This keeps the RGB and subtracts 1 from alpha, so an opaque paper fades to alpha 0.
            Color transparent = currColor - new Color(0, 0, 0, 1.0f);
            while (progress <= duration)
            {
                progress += Time.deltaTime;
                var lerpVal = Mathf.Clamp01(progress / duration);
                spriteRenderer.color = Color.Lerp(currColor, transparent, lerpVal);
                // Example with duration 1 and deltaTime 0.3: progress goes 0.3, 0.6, 0.9, 1.2; on
                // the last step lerpVal clamps to 1, the box is spawned and the loop ends.
                if (lerpVal == 1f)
                {
                    CreateGiftBox(interactee);
                    SetColor(currColor);
                }
                yield return null;
            }
        }

        private void CreateGiftBox(IObject interactee)
        {
            // Unity appends "(Clone)" to instantiated names, so the next line copies the prefab's
            // name.
            var giftObj = Instantiate(GiftBox, GiftBox.transform.position, Quaternion.identity, transform.parent);
            giftObj.name = GiftBox.name;
            // The clone shares the paper's parent, so copying localPosition puts the box exactly
            // where the paper is.
            giftObj.transform.localPosition = transform.localPosition;
            giftObj.SetActive(true);
            Stub.LogEvent("GiftBoxCreated ", giftObj.name + " created for " + interactee);
        }

        private void SetColor(Color color)
        {
            color.a = 1;
            // The sprite changes to sprite2 (straight) and alpha goes back to 1 before the paper
            // is trashed.
            spriteRenderer.sprite = sprite2;
            spriteRenderer.color = color;
            OnTrashed();

        }
        public override bool OnTrashed()
        {
            OnConsume();
            iSystem.StartCoroutine(ResetPosition());

            // Turns the paper's touch collider back on after OnHandleInteractee turned it off.
            TouchCollider.enabled = true;
            return true;

        }

        protected override void OnSelected()
        {
            base.OnSelected();
            MainCollider.enabled = true;
        }

        private IEnumerator DelayAnim(IObject interactee)
        {
            yield return new WaitForSeconds(0.5f);
            // The item's collider is turned back on before the item is trashed; the item must have
            // an IOSObject component.
            interactee.TouchCollider.enabled = true;
            interactee.GetComponent<IOSObject>().OnTrashed();
               PoofAnim.GetComponent<Animator>().Play("anim0");
                PlaySound(tapClip, true, false);
            StartCoroutine(FadeOut(spriteRenderer, 1.0f, interactee));
        }
    }
}
