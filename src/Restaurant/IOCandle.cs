/*
 * Tappable candle that toggles between two sprites, with an animator and a click sound. Init falls
 * back to the on sprite if none is set. Each tap flips the sprite, plays the click and chooses the
 * animation from the sprite now shown.
 */
using System;
using Restaurant.Core.Enitites;
using UnityEngine;


namespace Restaurant {
        public class IOCandle : IOSimple {
            SpriteRenderer spriteRenderer;
            public Sprite on;
            public Sprite off;
            int current = 0;
            AudioClip tapSound;
            bool isOn;
            Animator candleAnimation;

            public override void Init() {
                base.Init();
                id = ID_Restaurant.CANDLE;
                spriteRenderer = GetComponent<SpriteRenderer>();
                if (!spriteRenderer.sprite) {
                    spriteRenderer.sprite = on;
                }
                isOn = true;
                candleAnimation = GetComponentInChildren <Animator>();
                // Loaded by Resources path; Resources.Load returns null if no clip exists there.
                tapSound = Resources.Load<AudioClip>("Audio/candle click");
            }

            public override bool OnTap(Vector2 worldPos, int pointerId) {
                changeSprite();
                PlaySound(tapSound, true);
                return true;
            }

            public void changeSprite() {
                // Any sprite other than on, including an unexpected one, becomes on; only on
                // becomes off.
                spriteRenderer.sprite = spriteRenderer.sprite == on ? off : on;
                // Showing off plays the candle animation, and showing on returns the animator to
                // Idle.
                if (spriteRenderer.sprite.Equals(off)) {
                    candleAnimation.Play("CandleAnimation");
                    print("Candle Animation");
                } else if (spriteRenderer.sprite.Equals(on)) {
                    candleAnimation.Play("Idle");
                }
            }
	            }
}
