/*
 * Opens the puppet's mouth while food or a drink hovers near it and closes it again after more
 * than ten updates without a hover. The eatable last hovered, when dropped here, is consumed with
 * a one-second eating animation and sound.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace Restaurant.Core.Enitites.Character
{
	public class IEMouth : IEntity
	{
		public Vector3 baseline;
		Animator eatingAnimation;
		AudioClip eatingClip, drinkingClip;
		Puppet puppet;
		IOEatable eatable;
		int counter;

		public override void Init() 
		{
			id = 104;
			eatingClip = Resources.Load<AudioClip>("Audio/eating");
			drinkingClip = Resources.Load<AudioClip>("Audio/drinking");
			eatingAnimation = transform.Find("Eating Animation").GetComponent<Animator>();
			eatingAnimation.gameObject.SetActive(false);
			puppet = GetComponentInParent<Puppet>();
		}

		public override void IEUpdate() 
		{
			// Hover calls reset this counter, so the mouth closes on the 11th update after the
			// last hover.
			counter++;
			if(counter > 10 && puppet)
			{
				puppet.OpenMouth(false);
			}
		}

		public override bool OnHandleInteractee(IObject interactee)
		{
			// Only the eatable last reported by OnEatableHover is accepted; anything else is
			// rejected.
			if(eatable == interactee)
			{
				StartCoroutine(Eat());
				eatable.OnConsume();
				return true;
			}

			return false;
		}

		IEnumerator Eat()
		{
			eatingAnimation.gameObject.SetActive(true);
			eatingAnimation.Play("EatingAnimation");
			PlaySound(eatingClip, true);

			yield return new WaitForSeconds(1);

			eatingAnimation.gameObject.SetActive(false);
		}

		internal void Drink()
		{
			PlaySound(drinkingClip, true);
		}

		public void OnEatableHover(IOEatable eatable)
		{
			this.eatable = eatable;
			counter = 0;
			puppet.OpenMouth(true);
		}

		public void OnDrinkableHover(IObject entity)
		{
			if(entity.id == 24)
			{
				counter = 0;
				puppet.OpenMouth(true);
			}

		}
	}
}
