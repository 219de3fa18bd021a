/*
 * Static tappable car: a tap sets the Animator's "tap" flag and plays a sound, and ToGoBack clears
 * the flag and stops the sound.
 */
using UnityEngine;
using UnityEngine.UI;
using PoliceStation.Core.Enitites;

namespace PoliceStation
{
	[RequireComponent(typeof(Animator))]
	public class IOCar : IObject 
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
			// Taps are ignored until layer 0's state has played past its end outside a transition;
			// the tap is consumed either way.
			if (Animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !Animator.IsInTransition(0))
  			{
				Animator.SetBool("tap", true);
				PlaySound(tapSound, true);
			}

			return true;
		}

		public void ToGoBack()
		{
			Animator.SetBool("tap", false);
			StopSound();
		}
	}
}
