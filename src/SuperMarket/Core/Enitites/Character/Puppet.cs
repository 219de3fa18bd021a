/*
 * Animates a puppet character's arms, eyes and mouth from its own motion. Awake finds the hand,
 * eye and mouth objects by hierarchy path and starts blinking with random timings. Each
 * FixedUpdate compares the local position with the previous step. When the puppet is nearly still,
 * both arms ease to the idle angle, mirrored; when it moves, the motion tilts the target angles
 * within the min/max limits. A blink clock in the same step alternates open and closed eyes, Sleep
 * stops it with the eyes shut, and OpenMouth swaps the mouth state.
 */
using SuperMarket.Library.Extensions;
using UnityEngine;

namespace SuperMarket.Core.Enitites.Character
{
    public class Puppet : MonoBehaviour
    {
        private enum EyesState
        {
            EyesOpen,
            EyesClosed,
        }

        #region Fields
        /// <summary>
        /// Local positions one physics step apart; their difference drives the arm swing.
        /// </summary>
        private Vector3 prevPosition, currPosition;

        /// <summary>
        /// Idle angle in degrees for the left hand; the right hand uses its negative.
        /// </summary>
        [Header("Angles are w.r.t. Left Hand"), Range(0, 359), SerializeField]
        private float IdleRotation;

        /// <summary>
        /// minRotation and maxRotation clamp the left hand's target. The right hand's range is the
        /// mirror, from 360 minus max to 360 minus min.
        /// </summary>
        [Range(0, 359), SerializeField]
        private float minRotation;

        [Range(0, 359), SerializeField]
        private float maxRotation;

        /// <summary>
        /// Scales motion into degrees and also sets the lerp rate while moving.
        /// </summary>
        [SerializeField]
        private float movementSpeed = 10f;

        [SerializeField]
        private float idleSpeed = 3f;

        /// <summary>
        /// Added to a hand's target angle when lerping, but not when clamping.
        /// </summary>
        public float leftHandOffset;
        public float rightHandOffset;

        private GameObject eyesOpenGO;
        private GameObject eyesClosedGO;
        private float initialWait;
        private GameObject mouthOpen;
        private GameObject mouthClosed;

        public Transform leftHand;
        public Transform rightHand;
        public Transform leftHandHolding;
        public Transform rightHandHolding;
        private float leftTargetRotation;
        private float rightTargetRotation;

        private bool isCharacterIdle = false;

        private Coroutine eyesBlinkCoroutine;

        /// <summary>
        /// Defaults that Awake replaces with random values before the first blink.
        /// </summary>
        private float eyesOpenTime = 1.5f, eyesClosedTime = 0.25f;

        /// <summary>
        /// Per-step movement below this on both axes counts as idle. For example, dx 0.005 and dy
        /// -0.002 is idle.
        /// </summary>
        private float movementThreshold = .01f;

        private bool canBlink = false;
        /// <summary>
        /// Starts as EyesOpen, the enum's zero value, without changing which eye object is active.
        /// </summary>
        private EyesState eyesState;
        /// <summary>
        /// Time of the next eye switch on the GameTimeElapsed clock. It advances by the closed or
        /// open duration at each switch rather than resetting, so intervals do not accumulate frame
        /// error.
        /// </summary>
        private double nextBlink;

        /// <summary>
        /// Advances only while canBlink is true, so Sleep pauses the blink clock.
        /// </summary>
        private double GameTimeElapsed;
        #endregion


        #region Unity Functions
        private void Awake()
        {
            leftHand = transform.FindByHierarchy("Body", "Hands", "Left", "Empty State");
            leftHandHolding = transform.FindByHierarchy("Body", "Hands", "Left", "Holding State");
            rightHand = transform.FindByHierarchy("Body", "Hands", "Right", "Empty State");
            rightHandHolding = transform.FindByHierarchy("Body", "Hands", "Right", "Holding State");
            // Both start equal, so the first FixedUpdate sees zero movement and treats the puppet
            // as idle.
            currPosition = prevPosition = transform.localPosition;
            // Snaps the hands to the idle pose at once instead of easing in.
            SetHandsRotationForcefully(IdleRotation);

            eyesOpenGO = transform.FindByHierarchy("Body", "Head", "Face", "Eyes", "Open State").gameObject;
            eyesClosedGO = transform.FindByHierarchy("Body", "Head", "Face", "Eyes", "Closed State").gameObject;

            // Runs before blinking is enabled, so nextBlink already holds the random initial wait.
            RandomizeEyeBlinking();
            StartEyesBlinking();

            mouthOpen = transform.FindByHierarchy("Body", "Head", "Face", "Mouth", "Open State").gameObject;
            mouthClosed = transform.FindByHierarchy("Body", "Head", "Face", "Mouth", "Closed State").gameObject;
        }

        private void FixedUpdate()
        {
            currPosition = transform.localPosition;

            float deltaPosX = currPosition.x - prevPosition.x;
            float deltaPosY = currPosition.y - prevPosition.y;

            // The assignment inside the condition stores the idle result for the lerp speed below.
            if (isCharacterIdle = checkCharacterIdle(deltaPosX, deltaPosY))
            {
                leftTargetRotation = IdleRotation;
                rightTargetRotation = -IdleRotation;
            }
            else
            {
                // dx is negated before being passed, so moving right lowers the left target. For
                // example, dx 0.05 at speed 10 contributes -0.5 degrees.
                ChangeHandsRotation(-deltaPosX * movementSpeed, deltaPosY * movementSpeed);
            }

            // Updated after the check so the next step measures motion since this one.
            prevPosition = transform.localPosition;

            // The lerp factor is deltaTime times speed. With a 0.02 s step, movementSpeed 10
            // closes 20% of the gap per step, and idleSpeed 3 closes 6%.
            leftHand.transform.rotation = Quaternion.Lerp(leftHand.transform.rotation, Quaternion.Euler(0, 0, leftTargetRotation + leftHandOffset), Time.deltaTime * (isCharacterIdle ? idleSpeed : movementSpeed));

            rightHand.transform.rotation = Quaternion.Lerp(rightHand.transform.rotation, Quaternion.Euler(0, 0, rightTargetRotation + rightHandOffset), Time.deltaTime * (isCharacterIdle ? idleSpeed : movementSpeed));

            if (canBlink)
            {
                if (eyesState.Equals(EyesState.EyesOpen))
                {
                    // With nextBlink 0.6, the eyes close once the clock passes 0.6, reopen after
                    // 0.6 plus the closed time, then close again after a further open time.
                    if ((GameTimeElapsed += Time.deltaTime) > nextBlink)
                    {
                        CloseEyes();
                        nextBlink += eyesClosedTime;
                    }
                    
                }
                else if (eyesState.Equals(EyesState.EyesClosed))
                {
                    if ((GameTimeElapsed += Time.deltaTime) > nextBlink)
                    {
                        OpenEyes();
                        nextBlink += eyesOpenTime;
                    }
                }
            }
        }
        #endregion


        #region Rotation
        /// <summary>
        /// Works from the hands' current angles, not the previous targets, and clamps each into its
        /// range. For example, left 30 with min 10 and max 60, given inputs -0.5 and 2, gives 31.5.
        /// </summary>
        private void ChangeHandsRotation(float deltaPosX, float deltaPosY)
        {
            float left = leftHand.rotation.eulerAngles.z;
            float right = rightHand.rotation.eulerAngles.z;

            if (left + deltaPosX + deltaPosY > maxRotation)
                left = maxRotation;
            else if (left + deltaPosX + deltaPosY < minRotation)
                left = minRotation;
            else
                left = left + deltaPosX + deltaPosY;

            // The right hand adds x but subtracts y, so vertical motion swings the hands in
            // opposite directions. Its bounds are the left range reflected; min 10 and max 60 give
            // 300 to 350.
            if (right + deltaPosX - deltaPosY < -maxRotation + 360f)
                right = -maxRotation + 360f;
            else if (right + deltaPosX - deltaPosY > -minRotation + 360f)
                right = -minRotation + 360f;
            else
                right = right + deltaPosX - deltaPosY;

            leftTargetRotation = left;
            rightTargetRotation= right;
        }

        /// <summary>
        /// Sets both hands instantly, with the right hand mirrored, bypassing the lerp.
        /// </summary>
        private void SetHandsRotationForcefully(float rotation)
        {
            leftHand.transform.rotation = Quaternion.Euler(0, 0, rotation);

            rightHand.transform.rotation=Quaternion.Euler(0, 0, -rotation);
        }
        #endregion


        #region Idle / Movement Check
        private bool checkCharacterIdle(float deltaPosX, float deltaPosY)
        {
            // The inequalities are strict, so a delta exactly equal to the threshold counts as
            // movement.
            return deltaPosY < movementThreshold && deltaPosY > -movementThreshold
                && deltaPosX < movementThreshold && deltaPosX > -movementThreshold;
        }
        #endregion
        

        #region Eyes
        public void StartEyesBlinking()
        {
            canBlink = true;
        }

        /// <summary>
        /// Closes the eyes and freezes the blink clock. StartEyesBlinking resumes it from the
        /// stored nextBlink.
        /// </summary>
        public void Sleep()
        {
            canBlink = false;
            CloseEyes();
        }

        private void OpenEyes()
        {
            eyesClosedGO.SetActive(false);
            eyesOpenGO.SetActive(true);
            eyesState = EyesState.EyesOpen;
        }

        private void CloseEyes()
        {
            eyesClosedGO.SetActive(true);
            eyesOpenGO.SetActive(false);
            eyesState = EyesState.EyesClosed;
        }

        private void RandomizeEyeBlinking()
        {
            // Open lasts 1.5 to 2.5 s and closed 0.15 to 0.25 s. Both are drawn once per puppet,
            // so several puppets blink out of step.
            eyesOpenTime = Random.Range(1.5f, 2.5f);
            eyesClosedTime = Random.Range(0.15f, 0.25f);
            initialWait = Random.Range(0f, 1f);
            nextBlink = initialWait;
        }

        public void OpenMouth(bool value)
        {
            // Exactly one of the two mouth objects is active after each call.
            mouthOpen.SetActive(value);
            mouthClosed.SetActive(!value);
        }
        #endregion
    }
}
