/*
 * A trolley-like object with id 8 that can only be dragged sideways, between the x of two marker
 * transforms and at a fixed depth. Init gets the z from the main ground for its bottom and reads
 * the markers once. While dragged, IUpdate steps it toward the pointer, scaled by speedMultiplier
 * and frame time and clamped to the range. OnMoved plays the trolley sound while it moves and
 * stops it otherwise.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Library.Extensions;
using UnityEngine;

namespace PoliceStation
{
    public class IOMiscellaneousThing : IOSimple
    {
        public bool onlyLeft = true;

        public Transform leftLimit;
        public Transform rightLimit;

        float origZ;
        float leftLimitX, rightLimitX;

        AudioClip clip;
        public override void Init()
        {
            id = 8;
            onReleaseFilter.AddInteractors(new int[] { 3, 9, 5, 7 });
            if (!releasedClip)
                releasedClip = Resources.Load<AudioClip>("Audio/drop");

            if (onlyLeft)
                speedMultiplier.y = 0f;

            // The z is fixed from the bottom at Init, so depth order doesn't change while it
            // slides.
            origZ = iSystem.mainGround.GetZOrder(Bottom);
            Position = Position.SetZ(origZ);
            leftLimitX = leftLimit.position.x;
            rightLimitX = rightLimit.position.x;

            clip = Resources.Load<AudioClip>("Audio/trolley");
        }


        public override void IUpdate()
        {
            if (draggingPointerId != EMPTY)
            {
                currPos = touchPoint + offset;
                // speed is the target minus the previous position. For example, a target x of 4, a
                // previous x of 2, a multiplier of 5 and a frame time of 0.02 move it 0.2.
                speed = currPos - prevPos;
                prevPos = Position;
                var pos = Position;
                pos.x += (speed.x * speedMultiplier.x) * Time.deltaTime;
                pos.y += (speed.y * speedMultiplier.y) * Time.deltaTime;
                pos.z = origZ;

                pos.x = Mathf.Clamp(pos.x, leftLimitX, rightLimitX);
                Position = pos;

                // Passes the real move after the clamp, so at a limit the move is near zero and
                // the sound stops.
                OnMoved((Vector2)transform.position - prevPos);
            }
        }

        protected override void OnSelected()
        {
            base.OnSelected();
            // Puts back the fixed depth after the base selection handling.
            Position = Position.SetZ(origZ);
        }

        protected override void OnMoved(Vector2 moveVector)
        {
            base.OnMoved(moveVector);
            print(moveVector.x);
            // Moves of more than 0.01 units per frame count as rolling.
            if (Mathf.Abs(moveVector.x) > 0.01f)
            {
                PlaySound(clip, false);
            }
            else
                StopSound();
        }
    }
}
