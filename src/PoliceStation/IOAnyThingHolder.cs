/*
 * Holds up to two catchers (id 34) in a fixed pair of slots. OnHandleInteractee parents an
 * incoming catcher, takes it out of the system, slots it and stacks the slotted catchers one unit
 * apart. OnPointerDown frees the first slotted catcher under the pointer and passes the press to
 * it, so dragging a catcher out empties its slot. The slot array is the only record of what is
 * held.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Library;
using static PoliceStation.Library.EasingFunction;
using UnityEngine;

namespace PoliceStation
{
    public class IOAnyThingHolder : IOSimple
    {
        /// <summary>
        /// The slots, where null means empty. The slot order sets the stacking order in
        /// UpdatePositions.
        /// </summary>
        IOAnyThingCatcher[] list = new IOAnyThingCatcher[2] { null, null };
        const int maxChildCount = 2;
        public BoxCollider2D holderCollider;
        public override void Init()
        {
            base.Init();
            id = 35;
            // Falls back to the main collider when no collider is assigned in the Inspector.
            if (!holderCollider)
                holderCollider = MainCollider;
        }


        public override bool OnHandleInteractee(IObject interactee)
        {
            switch (interactee.id)
            {
                case 34:
                    // With both slots filled, the catcher is refused and goes to the next handler.
                    if (list[0] && list[1])
                        return false;
                    interactee.SetParent(this);
                    AddSpect(interactee as IOAnyThingCatcher);
                    return true;

            }

            return false;
        }

        private void AddSpect(IOAnyThingCatcher spect)
        {
            // Clears the catcher's system while it is slotted. RemoveSpect gives it back when it
            // leaves.
            spect.SetISystem(null);
            // Fills the first empty slot. For example, if slot 0 was freed while slot 1 is still
            // held, the new catcher goes into slot 0 and is drawn lower.
            for (int i = 0; i < list.Length; i++)
            {
                if (!list[i])
                {
                    list[i] = spect;
                    break;
                }
            }

            UpdatePositions();
        }

        private void RemoveSpect(IOAnyThingCatcher spect)
        {
            // Rejoins the holder's system, then clears the first slot holding this catcher.
            spect.SetISystem(iSystem);
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] == spect)
                {
                    list[i] = null;
                    break;
                }
            }
        }

        /// <summary>
        /// Only slotted catchers under the pointer are tried. The first one is freed, rejoining the
        /// system before it takes the press, and returned. Otherwise null is returned.
        /// </summary>
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            for (int i = 0; i < list.Length; i++)
            {
                var spect = list[i];
                if (spect && spect.IsOverlapPoint(worldPoint))
                {
                    // The slot is cleared even if the catcher then declines the press. In that
                    // case the loop goes on to the next slot.
                    RemoveSpect(spect);
                    if (spect.OnPointerDown(worldPoint, pointerId))
                    {
                        return spect;
                    }
                }
            }

            return null;
        }

        void UpdatePositions()
        {
            // Local positions start at y -0.5 and z -0.1 and rise by 1 for each filled slot. For
            // example, if only slot 1 is filled, it gets y -0.5.
            var pos = new Vector3(0f, -0.5f, -0.1f);
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i])
                {
                    list[i].MoveTo(pos, null, true);
                    pos.y += 1f;
                }
            }
        }
    }

}
