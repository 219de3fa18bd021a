/*
 * Models a tea machine tap. A tap is ignored if it lands on one of the tap's children. Otherwise
 * the tap toggles its state and plays the machine sound, and 1.9 s later it goes back to closed.
 * On opening, a drinking object under the tea machine that has been drunk from gets refilled
 * through PlayAnim0.
 */
using SuperMarket.Entity;
using System.Collections;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOTeaMachineTap : IOTap
    {
        public IETeaMachine teaMachine;
        public override void Init()
        {
            base.Init();
            openClip = Resources.Load<AudioClip>("Audio/coffee machine");
            // Closing makes no sound; only the tap clip plays.
            closeClip = null;
            tapClip = Resources.Load<AudioClip>("Audio/coffee machine");
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            // A tap that falls on a child's collider is left for that child and returns false.
            foreach (var item in children)
            {
                if (item.IsOverlapPoint(worldPos))
                    return false;
            }

            SetCurrentState(currentState == open ? close : open);
            PlaySound(tapClip, true, false);
            StartCoroutine(ReverseState());
            return true;
        }

        public override void SetCurrentState(GameObject state)
        {
            currentState.gameObject.SetActive(false);
            currentState = state;
            currentState.gameObject.SetActive(true);
            if (currentState == open)
            {
                // Only the first drinking object found under the tea machine is checked.
                IODrinkingObject currentObject = teaMachine.transform.GetComponentInChildren<IODrinkingObject>();
                // Only an empty cup (drank true) is refilled; a cup that is already full stays as
                // it is.
                if (currentObject && currentObject.drank)
                {
                    currentObject.PlayAnim0();
                }
            }
        }

        IEnumerator ReverseState()
        {
            yield return new WaitForSeconds(1.9f);
            // currentState is set to open first, so the tap always ends closed whatever state it
            // was in.
            currentState = open;
            SetCurrentState(close);
        }
    }
}
