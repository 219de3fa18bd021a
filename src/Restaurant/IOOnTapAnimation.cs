/*
 * Fires the Animator trigger isClicked on each tap, and plays the clip of an AudioSource on the
 * same object if one exists. The juice machine calls its OnTap directly.
 */
using UnityEngine;
using Restaurant.Library;
using Restaurant.DTO;
using Restaurant.Core.Enitites;

namespace Restaurant
{
    [RequireComponent(typeof(Animator))]
    public class IOOnTapAnimation : IOSimpleRes
    {
        public Animator animator;
        private AudioClip clip;

        public override void Init()
        {
            base.Init();
            animator = GetComponent<Animator>();
            AudioSource audio;
            // The assignment inside the if leaves clip null when no AudioSource is attached, which
            // OnTap checks.
            if (audio = GetComponent<AudioSource>()) {
                clip = audio.clip;
            }
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            animator.SetTrigger("isClicked");
            if (clip) {
                PlaySound(clip, true);
            }
            return true;
        }

        public void SetTintColor(Color color) {
            GetComponent<SpriteRenderer>().color = color;
        }
    }
}
// when it is clicked, it should do some animation which is different than the default idle.
