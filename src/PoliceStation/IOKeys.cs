/*
 * Keys with id 18 that remember their start parent and local position. They turn 90 degrees about
 * z when selected and turn back when handled by id 19. BringAtPosition restores parent, position
 * and rotation, as IODoor does when it closes.
 */
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOKeys : IOSimple
    {
        Vector3 origPos;
        Transform origParent;
        public override void Init()
        {
            id = 18;
            onReleaseFilter.AddInteractors(new int[] { 3, 9, 5, 7, 101, 19, 17});
            // Stored in Init, so BringAtPosition always returns the keys to where they were at
            // start.
            origParent = transform.parent;
            origPos = LocalPosition;
        }

        public override bool OnHandleInteractor(IEntity intercator)
        {
            if (base.OnHandleInteractor(intercator))
            {
                switch(intercator.id)
				{
                    case 19:
                        transform.eulerAngles = new Vector3(0, 0, 0);
                        break;
				}
                return true;
            }
            return false;

        }

        protected override void OnSelected()
        {
            base.OnSelected();
            transform.eulerAngles = new Vector3(0,0,90);
        }

        public void  BringAtPosition()
        {
            // Deactivates and then reactivates, so the keys end up active, including keys IODoor
            // had hidden.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            transform.eulerAngles = new Vector3(0, 0, 0);
            // SetParent keeps the world position first. The stored local position then overrides
            // it.
            transform.SetParent(origParent);
            LocalPosition = origPos;
        }
    }
}
