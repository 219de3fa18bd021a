/*
 * Models a hat that can be released onto a cape back. It has a straight pose and a tilted pose,
 * and each pose has a sprite and a child collider. SetStraightHat and SetTiltedHat pick the pose
 * through the base sprite setters. The collider overrides copy the chosen collider's offset and
 * size onto the touch collider, so the tappable area matches the pose.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOHats : IOSObject
    {
        public bool canGoOnHead;
        public Sprite straightHat;
        public Sprite tiltedHat;
        Transform StraightHatCollider;
        Transform TiltedHatCollider;
        BoxCollider2D touchColliderHat;
        public override void Init()
        {
            base.Init();
            id = (int)Character.Hat;
            onReleaseFilter.AddInteractors((int)Character.CapeBack);
            spriteRenderer = GetComponent<SpriteRenderer>();
            boxCollider2D = transform.GetComponent<BoxCollider2D>();
            // Init needs a child named "TouchCollider" with a BoxCollider2D; Find returns null if
            // it is missing, and the GetComponent call then throws.
            touchColliderHat = transform.Find("TouchCollider").GetComponent<BoxCollider2D>();
            StraightHatCollider = transform.Find("StraightHatCollider");
            TiltedHatCollider = transform.Find("TiltedHatCollider");
            // Slot 1 is straight and slot 2 is tilted, for both colliders and sprites.
            Collider1 = StraightHatCollider;
            Collider2 = TiltedHatCollider;
            sprite1 = straightHat;
            sprite2 = tiltedHat;
        }

        public void SetStraightHat()
        {
            SetSprite1();
        }

        public void SetTiltedHat()
        {
            SetSprite2();
        }

        protected override void SetCollider1()
        {
            base.SetCollider1();
            // The copy is skipped if the touch collider or the pose collider is missing, so a hat
            // without pose children keeps its touch area.
            if (touchColliderHat && Collider1)
            {
                touchColliderHat.offset = Collider1.GetComponent<BoxCollider2D>().offset;
                touchColliderHat.size = Collider1.GetComponent<BoxCollider2D>().size;
            }
        }

        protected override void SetCollider2()
        {
            base.SetCollider2();
            if (touchColliderHat && Collider2)
            {
                touchColliderHat.offset = Collider2.GetComponent<BoxCollider2D>().offset;
                touchColliderHat.size = Collider2.GetComponent<BoxCollider2D>().size;
            }
        }

        protected override void OnSelected()
        {
            base.OnSelected();
            // After the base selection logic runs, the sprite's sorting order is set to 0.
            GetComponent<SpriteRenderer>().sortingOrder = 0;
        }
    }
}
