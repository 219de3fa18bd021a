/*
 * A static object. Each tap fires the "isClicked" animator trigger and plays tapSound, and ToStop
 * stops that sound.
 */
using FentaRen.Core.Enitites;
using UnityEngine;

namespace FentaRen
{
	[RequireComponent(typeof(Animator))]
	public class IOTapOnAnimate : IObject
	{
		/// <summary>
		/// Any value set in the inspector is replaced by GetComponent in Init.
		/// </summary>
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
			PlaySound(tapSound,true);
			return true;
		}

		public void ToStop()
        {
			StopSound();
        }
    }
}
