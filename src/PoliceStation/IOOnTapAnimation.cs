/*
 * A static object that, on tap, fires the "isClicked" trigger on its own Animator and plays
 * tapSound. RequireComponent makes sure the Animator fetched in Init exists.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Core.Enitites.Character;
using UnityEngine;

namespace PoliceStation
{
    [RequireComponent(typeof(Animator))]
    public class IOOnTapAnimation : IObject
    {
        public Animator Animator;
        public AudioClip tapSound;
        public override void Init()
        {
            Animator = GetComponent<Animator>();
            isStatic = true;
        }


        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            Animator.SetTrigger("isClicked");
            PlaySound(tapSound, true);
            return true;
        }
    }
}
