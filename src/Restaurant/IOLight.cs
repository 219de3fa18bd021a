/*
 * Shows a light sprite on the first child, and each tap moves it to the next entry in colors. When
 * more than two colours are set, it blinks at random through all but the first until the first
 * tap. It cannot be dragged.
 */
using System;
using System.Collections;
using UnityEngine;
using Restaurant.Core.Enitites;
using Restaurant.Common;
using Restaurant.Library;
using Restaurant.DTO;

namespace Restaurant {
    public class IOLight : IObject {
        public Color[] colors;
        private SpriteRenderer light;
        private int index = 0;
        private AudioClip lightTap;
        private bool onTap;

        public override void Init () {
        light = transform.GetChild(0).GetComponent<SpriteRenderer> ();
        // colors must hold at least one entry; the light starts on colors[0].
        light.color = colors[index];
        lightTap = Resources.Load<AudioClip>("Audio/light tap");
        if (colors.Length > 2) {
            // if multiple colors present, automatically start the blinking
            StartCoroutine(Wait());
        }
        }

        public override IObject OnPointerDown (Vector2 worldPoint, int pointerId) {
        // would not let them drag the object
        return null;
        }

        private IEnumerator Wait() {
                while (!onTap) {
                    // Any colour but the first (upper bound exclusive).
                    light.color = colors[UnityEngine.Random.Range(1, colors.Length)];
                    yield return new WaitForSeconds(0.69f);
                }
            }

        public override bool OnTap(Vector2 worldPos, int pointerId) {
            // Setting onTap ends the blink loop once its current wait finishes.
            onTap = true;
            // Pre-increment then wrap: with three colours, index 2 becomes 3 % 3 = 0.
            index = ++index % colors.Length;
            light.color = colors[index];
            PlaySound(lightTap, true);
            return true;
        }
    }
}
