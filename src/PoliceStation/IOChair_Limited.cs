/*
 * A chair with id 9 that can only be dragged sideways, between the x of two marker transforms and
 * at a fixed depth. Init reads the markers and gets the z from the main ground for the chair's
 * bottom. While a pointer drags it, IUpdate moves it toward the pointer, scaled by speedMultiplier
 * and frame time and clamped to the range. OnMoved plays a rolling sound while it moves and stops
 * it otherwise.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Library.Extensions;
using UnityEngine;

namespace PoliceStation
{
    public class IOChair_Limited : IOChair
    {
        public bool onlyLeft = true;

        public Transform leftLimit;
        public Transform rightLimit;

        float origZ;
        float leftLimitX, rightLimitX;

        /// <summary>
        /// The rolling sound, loaded in Init.
        /// </summary>
        AudioClip clip;
        protected override void Awake()
        {
            base.Awake();
        }

        public override void Init()
        {
            id = 9;
            onReleaseFilter.AddInteractors(new int[] { 3 });
            if (!releasedClip)
                releasedClip = Resources.Load<AudioClip>("Audio/drop");

            if (onlyLeft)
                speedMultiplier.y = 0f;

            // The z is worked out once from the bottom, so depth order stays fixed while the chair
            // slides.
            origZ = iSystem.mainGround.GetZOrder(Bottom);
            Position = Position.SetZ(origZ);
            // Marker positions are read once, so moving the markers later has no effect.
            leftLimitX = leftLimit.position.x;
            rightLimitX = rightLimit.position.x;

            clip = Resources.Load<AudioClip>("Audio/chairRolling");
        }


        public override void IUpdate()
        {
            if (draggingPointerId != EMPTY)
            {
                // speed is the gap between the drag target and the previous position. For example,
                // a target x of 3, a previous x of 1, a multiplier of 5 and a frame time of 0.02
                // move the chair 0.2.
                currPos = touchPoint + offset;
                speed = currPos - prevPos;
                prevPos = Position;
                var pos = Position;
                pos.x += (speed.x * speedMultiplier.x) * Time.deltaTime;
                pos.y += (speed.y * speedMultiplier.y) * Time.deltaTime;
                pos.z = origZ;

                // The clamp is applied after the step, so the chair stops at a marker instead of
                // passing it.
                pos.x = Mathf.Clamp(pos.x, leftLimitX, rightLimitX);
                Position = pos;

                // Passes the real move after the clamp. At a limit this is near zero, so the sound
                // stops.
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
