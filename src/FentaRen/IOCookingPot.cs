using FentaRen.Core.Enitites;
using UnityEngine;

namespace FentaRen
{
	/// <summary>
	/// A pot with id 26 that goes on the stove (19), with a cooking animation and sound.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class IOCookingPot : IOSimple
	{
		private Animator animator;

		public override void Init()
		{
			base.Init();
			id = 26;

			onReleaseFilter.AddInteractors(19);
			animator = GetComponent<Animator>();
		}

		public void StartCookingAnimation()
		{
			animator.Play("CoockingPotAnimation");
			audioSource.Play();
		}

		/// <summary>
		/// Animation and sound are stopped together so they stay in step.
		/// </summary>
		public void StopCookingAnimation()
		{
			animator.Play("Idle");
			audioSource.Stop();
		}
	}
}
