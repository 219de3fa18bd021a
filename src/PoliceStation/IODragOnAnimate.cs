/*
 * A draggable object whose Animator shows a pressed state while held and a one-shot animation with
 * a sound on tap. Unless OnTapAnim is set, pointer down and up set the "tap" bool to true and
 * false. OnTap plays the loaded clip and fires the "tap1" trigger.
 */
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IODragOnAnimate : IOSimple
    {
        public Animator anim;
        public bool OnTapAnim;
        public AudioClip tapSound;
        public override void Init()
        {
            base.Init();
            // Replaces any Inspector values with the first Animator on this object or its children
            // and with the clip loaded from Resources.
            anim = GetComponentInChildren<Animator>();
            tapSound = Resources.Load<AudioClip>("Audio/walkie talkie sound");
        }


        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            // A non-null base result means the press was accepted. This object is then returned in
            // place of the base's result.
            if (base.OnPointerDown(worldPoint, pointerId))
            {
                if (!OnTapAnim)
                {
                    anim.SetBool("tap", true);
                }
                 
                return this;
            }
            return null;
        }

        public override IObject OnPointerUp(Vector2 worldPoint, int pointerId)
        {
            // Mirrors OnPointerDown: the pressed bool is cleared only when the base accepts the
            // release.
            if (base.OnPointerUp(worldPoint, pointerId))
            {
                if (!OnTapAnim)
                {
                    anim.SetBool("tap", false);
                }
                return this;
            }

            return null;
        }
        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            PlaySound(tapSound, true);
            anim.SetTrigger("tap1");
            return true;
        }
    }
}
