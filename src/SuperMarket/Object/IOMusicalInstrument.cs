/*
 * Models an instrument that plays "anim0" and its tap sound when tapped, if it has an Animator.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOMusicalInstrument : IOSObject
    {
        protected Animator animator;

        public override void Init()
        {
            base.Init();
            id = (int)Character.MusicalInstrument;
            animator = GetComponent<Animator>();
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            if (animator)
            {
                animator.Play("anim0");
                PlaySound(tapClip, true, false);
            }
            // Returns true whether or not an Animator was found; only the animation and the sound
            // depend on it.
            return true;

        }

    }
}
