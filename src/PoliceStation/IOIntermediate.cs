/*
 * A two-state tappable object with id 24 that shows one of two children. The children are found by
 * the names open and close or, failing that, on and off. It starts with the close child shown, and
 * each tap plays a light tap sound and swaps which child is active.
 */
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOIntermediate : IOSimple
    {
        GameObject open, close;
        GameObject currentState;
        AudioClip tapSound;
        public override void Init()
        {
            id = 24;
            onReleaseFilter.AddInteractors(new int[] { 3, 9, 5, 7, 25, 101 });

            // transform.Find returns null for a missing child, and reading .gameObject from it
            // throws. The catch then retries with the on and off names.
            try {
                open = transform.Find("open").gameObject;
                close = transform.Find("close").gameObject;
            }

            catch(System.Exception e) {
                Debug.Log(e.Data);
                open = transform.Find("on").gameObject;
                close = transform.Find("off").gameObject;
            }

            // currentState is set to open first so that SetCurrentState hides open and shows
            // close, leaving both children in the right state.
            currentState = open;
            SetCurrentState(close);

            tapSound = Resources.Load<AudioClip> ("Audio/light tap");
        }

        public void SetCurrentState(GameObject state)
        {
            // Hides the old child before showing the new one. Passing the same child leaves it
            // shown.
            currentState.gameObject.SetActive(false);
            currentState = state;
            currentState.gameObject.SetActive(true);
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            PlaySound(tapSound, true);
            SetCurrentState(currentState == open ? close : open);
            return true;
        }

        
    }
}
