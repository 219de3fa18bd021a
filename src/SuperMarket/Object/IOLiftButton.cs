using SuperMarket.Entity;
using UnityEngine;

namespace SuperMarket.Object
{
    /// <summary>
    /// Lift button that toggles the door objects, the lift's box collider, the button's z and the
    /// lift's object collider together.
    /// </summary>
    public class IOLiftButton : IOTap
    {
        public GameObject LiftDoorOpen;
        public GameObject LiftDoorClosed;
        public GameObject iELift;
        IELift lift;
        public GameObject currentDoor;
        Vector3 pos1 = new Vector3(0f, 0f, 1f);
        Vector3 pos0 = new Vector3(0f, 0f, 0f);

        public override void Init()
        {
            base.Init();
            // currentDoor must be set before SetCurrentLiftDoor, which deactivates it first. lift
            // is fetched afterwards, so the lift step is skipped on this call.
            currentDoor = LiftDoorClosed;
            SetCurrentLiftDoor(currentDoor);
            lift = iELift.GetComponent<IELift>();
            openClip = Resources.Load<AudioClip>("Audio/lift sound");
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            // Taps that land on a child collider are left to the child.
            foreach (var item in children)
            {
                if (item.IsOverlapPoint(worldPos))
                    return false;
            }

            // State and door are toggled separately and never read from each other, so both must
            // start in step.
            SetCurrentState(currentState == open ? close : open);
            SetCurrentLiftDoor(currentDoor == LiftDoorOpen ? LiftDoorClosed : LiftDoorOpen);
            return true;
        }
        public void SetCurrentLiftDoor(GameObject door)
        {
            //set current state, activate the door
            currentDoor.gameObject.SetActive(false);
            currentDoor = door;
            currentDoor.gameObject.SetActive(true);

            ////set bool to enable/disable child collider
            iELift.GetComponent<BoxCollider2D>().enabled = (currentDoor == LiftDoorOpen) ? true : false; //if child is open, set collider true
            PlaySound(openClip, true, false);

            if (currentDoor == LiftDoorOpen)
            {
                // Open puts the button at z 1; closed puts it back at z 0.
                transform.localPosition = pos1;
                if (lift)
                    lift.SetIObjectCollider(true);//Set the liftObject to active so it can recieve objects
            }
            else
            {
                transform.localPosition = pos0;
                if (lift)
                    lift.SetIObjectCollider(false);//Set the liftObject to deactive so it cannot recieve objects
            }
        }
    }
}
