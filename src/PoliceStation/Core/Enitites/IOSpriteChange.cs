using UnityEngine;

namespace PoliceStation.Core.Enitites {
    /// <summary>
    /// An object that can't be picked up and shows its next sprite on every tap, with the sound DifferenSound gives.
    /// </summary>
    public class IOSpriteChange : IObject {
        public Sprite[] sprites;
        SpriteRenderer spriteRenderer;
        int current;

        public override void Init() {
            spriteRenderer = GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = sprites[0];
        }

        public virtual AudioClip DifferenSound() {
            return null;
        }

        public override bool OnTap(Vector2 worldPos, int pointerId) {
            current = (current + 1) % sprites.Length;
            spriteRenderer.sprite = sprites[current];
            PlaySound(DifferenSound(), true);
            return true;
        }

        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId) {
            return null;
        }
    }
}
