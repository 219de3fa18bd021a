/*
 * A jail seat that takes only a character (interactee id 100). It parents the character and lowers
 * it onto the rest point. On attach, it turns off the colliders of both hands and the head and
 * drops anything they hold. SetChildStatic can later turn those colliders, and the mouth's, back
 * on or off. OnChildRemoved turns the hand and head colliders back on.
 */
namespace PoliceStation
{
    using PoliceStation.Core.Enitites;
    using PoliceStation.Core;
    using PoliceStation.Core.Enitites.Character;
    using UnityEngine;

    public class IOInsideJail : IOChair
    {
        private IODoor isDoorClose;
        private IObject interactee1;
        private IEHand handL;
        private IEHand handR;
        private IEMouth mouth;
        private IEHead head;

        public override void Init()
        {
            base.Init();
            characterOnly = true;
            isDoorClose = GetComponentInParent<IODoor>();
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // The seat counts as occupied if any child transform carries an IObject, so one seated
            // character blocks all others.
            if (IsOccupied())
            {
                return false;
            }
            else
            {
                if (characterOnly && interactee.id != 100)
                    return false;
            }
            // The rest point is converted to world space so its height can be passed to
            // PositionAfterSettingBottom. The result is converted back to local space, because
            // MoveTo then gets a position relative to this new parent.
            Vector3 pos = 
                transform.TransformPoint(restPoint);
            interactee.SetParent(this);
            interactee1 = interactee;
            pos = 
                transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(pos.y));
            // Only the height comes from the bottom alignment; x and z are pinned to the rest
            // point. A RestPoint on the interactee then moves it by its own offset.
            pos.x = 
                restPoint.x;
            pos.z = 
                restPoint.z;
            RestPoint rp = 
                interactee.GetComponent<RestPoint>();
            if (rp)
            {
                pos -= (Vector3)rp.restPoint;
            }
            interactee.MoveTo(pos);
            PlaySound(releasedClip);

            return true;
        }

        public void SwitchOnOff(bool flag)
        {
            if (interactee1 != null && IsOccupied())
            {
                interactee1.TouchCollider.enabled = flag;

            }
        }
        public void SwitchOnOffTouchCollider(bool flag)
        {
            GetComponent<BoxCollider2D>().enabled = flag;
        }
        /// <summary>
        /// This also clears interactee1 whenever the seat is found empty, so SwitchOnOff stops
        /// acting on a character that has left.
        /// </summary>
        bool IsOccupied()
        {
            foreach (Transform tr in transform)
            {
                if (tr.GetComponent<IObject>())
                {
                    return true;
                }
            }
            interactee1 = null;
            return false;
        }
        public override void OnChildAttached(IEntity child)
        {
            // This expects the character to have at least two IEHand components; the first is
            // treated as the left hand and the second as the right.
            IEHand[] hands = child.GetComponentsInChildren<IEHand>();
            handL = hands[0];
            handL.MainCollider.enabled = false;
            IObject obj = handL.GetComponentInChildren<IObject>();
            if (obj)
            {
                obj.SetParent(null);
                obj.OnReleased();
            }

            handR = hands[1];
            handR.MainCollider.enabled = false;
            obj = handR.GetComponentInChildren<IObject>();
            if (obj)
            {
                obj.SetParent(null);
                obj.OnReleased();
            }
            // The mouth's collider is left on here. It changes only through SetChildStatic.
            mouth = child.GetComponentInChildren<IEMouth>();
            head = child.GetComponentInChildren<IEHead>();
            head.MainCollider.enabled = false;
            obj = head.GetComponentInChildren<IObject>();
            if (obj)
            {
                obj.SetParent(null);
                obj.OnReleased();
            }
        }

        public void SetChildStatic(bool status) 
        {
            // handL is set only once a child has attached, so it serves as the check that all four
            // references exist.
            if (handL)
            {
                handL.MainCollider.enabled = status;
                handR.MainCollider.enabled = status;
                mouth.MainCollider.enabled = status;
                head.MainCollider.enabled = status;

            }
        }

        /// <summary>
        /// The mouth's collider is not touched here, so it keeps whatever state SetChildStatic last
        /// gave it.
        /// </summary>
        public override void OnChildRemoved(IEntity child)
        {
            handL.MainCollider.enabled = true;
            handR.MainCollider.enabled = true;
            head.MainCollider.enabled = true;
        }
    }
}
