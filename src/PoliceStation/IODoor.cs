/*
 * A tappable door with id 17 that switches between its open and close states. It enables the
 * IOInsideJail child's colliders only when it closes. Keys (id 18) released on a closed door with
 * no keys in it are parented, hidden and stored, and the door opens. The next close returns the
 * stored keys through IOKeys.BringAtPosition. The switching flag mirrors the open state and is
 * passed to the jailer on every toggle.
 */
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IODoor : IOSimpleTap
    {
        Vector3 baseLine;
        public Animator openAnim;
        public Animator closeAnim;
        protected IObject interactee;

        IOInsideJail jailer;
        public bool switching;
        public override void Init()
        {
            base.Init();
            id = 17;

            SetCurrentState(close);
            onReleaseFilter.AddInteractors(new int[] { 18 });

            jailer = GetComponentInChildren<IOInsideJail>();

            // The jail's colliders start disabled, even though the door starts closed.
            jailer.TouchCollider.enabled = false;
            jailer.MainCollider.enabled = false;
        }


        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            OnTap();
            return true;
        }
        public override bool OnHandleInteractee(IObject interactee)
        {
            if (IsOccupied())
            {
                return false;
            }

            // An open door refuses everything.
            if (currentState == open)
                return false;

            switch (interactee.id)
            {

                case 18:
                    this.interactee = interactee;
                    interactee.SetParent(this);
                    // The keys stay hidden and stored until the door closes again.
                    interactee.gameObject.SetActive(false);
                    OnTap();                   
                    return true;
            }

            // Any other id also returns true here, with no change to the door.
            return true;
        }

        bool IsOccupied()
        {
            foreach (Transform child in transform)
            {
                // Only IOKeys children count as occupying the door.
                if (child.GetComponent<IOKeys>())
                    return true;
            }
            return false;
        }
        void OnTap()
        {
            if (currentState == close)
            {
                jailer.TouchCollider.enabled = false;
                jailer.MainCollider.enabled = false;

                SetCurrentState(open);

                switching = true;
            }
            else if (currentState == open)
            {
                jailer.TouchCollider.enabled = true;
                jailer.MainCollider.enabled = true;

                SetCurrentState(close);

                switching = false;
                // Stored keys are returned only on the close branch.
                if (interactee != null)
                {
                   (interactee as IOKeys).BringAtPosition();
                   interactee = null;
                }
            }
            // Both calls get the same flag: true after opening, false after closing.
            jailer.SwitchOnOff(switching);
            jailer.SwitchOnOffTouchCollider(switching);
        }
    }
}
