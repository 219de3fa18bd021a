/*
 * A static object that plays "FireTruck_Ladder_Start" and "FireTruck_Ladder_Rewind" on alternate
 * presses, starting with Start. It plays tapSound on every press. It returns null rather than an
 * object.
 */
using FentaRen.Core.Enitites;
using UnityEngine;

namespace FentaRen
{
	[RequireComponent(typeof(Animator))]
	public class TapOnRewind : IObject
	{
		public Animator Animator;
		/// <summary>
		/// True means the next press plays Start.
		/// </summary>
		bool isSwitching = true;

		public AudioClip tapSound;

		public override void Init()
		{
			Animator = GetComponent<Animator>();
			isStatic = true;
		}

		public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
		{
			if (isSwitching)
			{
				isSwitching = !isSwitching;
				Animator.Play("FireTruck_Ladder_Start");
			}
			else
			{
				isSwitching = !isSwitching;
				Animator.Play("FireTruck_Ladder_Rewind"); 
			}

			PlaySound(tapSound, true);

			return null;
		}


	}
}
