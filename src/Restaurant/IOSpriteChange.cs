/*
 * A decoration whose sprite moves through the sprites array on each tap, with a tap sound. It
 * returns null from OnPointerDown, so it cannot be picked up.
 */
using UnityEngine;
using Restaurant.Core.Enitites;

namespace Restaurant
{
    public class IOSpriteChange : IObject
    {
        SpriteRenderer spriteRenderer;
        public Sprite[] sprites;
        int current = 0;
        AudioClip tapSound;
        bool isOn;
        public override void Init()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            // The array must have at least one sprite; the first one is shown at start.
            spriteRenderer.sprite = sprites[0];
            // When the object is turned about y, its TouchCollider child is turned a further 180
            // degrees about y.
            if(transform.rotation.eulerAngles.y > 0)
            {
                transform.Find("TouchCollider").transform.Rotate(new Vector3(0, 180, 0));
            }
            tapSound = Resources.Load<AudioClip>("Audio/selected object picking and frame change sound");
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            changeSprite();
            PlaySound(tapSound, true);
            return true;
        }

        public void changeSprite()
        {
            // Moves to the next sprite and wraps around. With 3 sprites the taps show 1, 2, 0.
            current = (++current) % sprites.Length;
            spriteRenderer.sprite = sprites[current];   
        }
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            return null;
        }
    }
}
