/*
 * A mouth entity (id 10) that consumes objects with id 3 or 31, plays an eating animation and
 * sound, and opens the puppet's mouth while something eatable or drinkable hovers over it. Each
 * hover call resets a counter. IEUpdate increments the counter and closes the mouth once it passes
 * 10, so the mouth stays open only while hovers keep arriving.
 */
using SuperMarket.Object;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SuperMarket.Core.Enitites.Character
{
    public class IEMouth : IEntity
    {
        public Vector3 baseline;

        private Animator eatingAnimation;

        AudioClip eatingClip, drinkingClip;

        protected Puppet puppet;

        int counter = 0;

        IOEatable eatable;

        public override void Init()
        {
            id =  10;

            eatingClip = Resources.Load<AudioClip>("Audio/eating");
            drinkingClip = Resources.Load<AudioClip>("Audio/drinking");

            // A missing "Eating Animation" child is swallowed, leaving eatingAnimation null; Eat
            // then only plays the sound.
            try
            {
                eatingAnimation = transform.Find("Eating Animation").GetComponent<Animator>();
                eatingAnimation.gameObject.SetActive(false);
            }
            catch (Exception e)
            {

            }

            puppet = GetComponentInParent<Puppet>();
        }

        public override void IEUpdate()
        {
            // Example: after a hover sets the counter to 0, the 11th update makes it 11, which is
            // more than 10, and closes the mouth. From then on, each update closes it again.
            if (++counter > 10 && puppet)
            {
                puppet.OpenMouth(false);
            }
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id == 3 || interactee.id == 31)
            {

                IOFood food = interactee as IOFood;

                // The coroutine runs on the mouth, so the one-second animation is not tied to the
                // food object's lifetime after OnConsume.
                StartCoroutine(Eat());

                food.OnConsume();

                return true;
            }
            return false;
        }

        protected IEnumerator Eat()
        {
            eatingAnimation?.gameObject.SetActive(true);
            eatingAnimation?.Play("EatingAnimation");
            PlaySound(eatingClip);
            // The animation object is hidden again after one second.
            yield return new WaitForSeconds(1);
            eatingAnimation?.gameObject.SetActive(false);
        }

        public void OnEatableHover(IOEatable eatable)
        {
            this.eatable = eatable;
            counter = 0;
            puppet.OpenMouth(true);
        }

        public virtual void OnDrinkableHover(IObject entity)
        {
            // Only id 36 opens the mouth here; other drinkables are ignored.
            if (entity.id == 36)
            {
                counter = 0;
                puppet.OpenMouth(true);
            }
        }

        internal void Drink()
        {
            PlaySound(drinkingClip);
        }
    }
}
