/*
 * Animates a character's body by swinging the hands with movement, blinking the eyes on a timer,
 * and toggling the mouth. Each FixedUpdate compares the local position with the one from the
 * previous step. A still character's hand targets return to the idle angle; when it moves, the
 * position change pushes the targets within the min–max range. The hands then ease toward their
 * targets plus the offsets IEHand sets. Blinking switches between closed and open against a
 * running time.
 */
using PoliceStation.Library.Extensions;
using UnityEngine;

namespace PoliceStation.Core.Enitites.Character
{
    public class Puppet : MonoBehaviour
    {
        [SerializeField]
        private float movementSpeed = 10f;

        [SerializeField]
        private float idleSpeed = 3f;
        private Vector3 prevPosition;
        private Vector3 currPosition;

        [Header("Angles are w.r.t. Left Hand")]
        [Range(0, 359)]
        [SerializeField]
        private float IdleRotation;
        [Range(0, 359)]
        [SerializeField]
        private float minRotation;
        [Range(0, 359)]
        [SerializeField]
        private float maxRotation;

        /// <summary>
        /// Extra degrees added to each hand's target angle.
        /// </summary>
        public float leftHandOffset;
        public float rightHandOffset;

        //eyes parts
        private GameObject eyesOpenGO;
        private GameObject eyesClosedGO;
        private float initialWait;
        //mouth parts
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
        private bool canBlink = false;
        private EyesState eyesState;
        private double nextBlink;
        private double GameTimeElapsed;

        private enum EyesState {
            EyesOpen,
            EyesClosed
        }
        private float eyesOpenTime = 1.5f;
        private float eyesClosedTime = 0.25f;
        private float movementThreshold = 0.01f;

        private void Awake()
        {
            leftHand = transform.FindByHierarchy("Body", "Hands", "Left", "Empty State");
            leftHandHolding = transform.FindByHierarchy("Body", "Hands", "Left", "Holding State");
            rightHand = transform.FindByHierarchy("Body", "Hands", "Right", "Empty State");
            rightHandHolding = transform.FindByHierarchy("Body", "Hands", "Right", "Holding State");
            // Both positions start out equal, so the first step sees no movement and the character
            // starts idle.
            currPosition = prevPosition = transform.localPosition;
            // Snaps both hands to the mirrored idle angle at once instead of easing into it.
            SetHandsRotationForcefully(IdleRotation);

            eyesOpenGO = transform.FindByHierarchy("Body", "Head", "Face", "Eyes", "Open State").gameObject;
            eyesClosedGO = transform.FindByHierarchy("Body", "Head", "Face", "Eyes", "Closed State").gameObject;
            // Randomised per character so that characters do not blink in step. The first blink
            // comes within 1 s; then eyes stay open 1.5–2.5 s and closed 0.15–0.25 s.
            RandomizeEyeBlinking();
            StartEyesBlinking();

            mouthOpen = transform.FindByHierarchy("Body", "Head", "Face", "Mouth", "Open State").gameObject;
            mouthClosed = transform.FindByHierarchy("Body", "Head", "Face", "Mouth", "Closed State").gameObject;
        }

        private void FixedUpdate()
        {
            //saving current position
            currPosition = transform.localPosition;

            //calculating delta positions
            float deltaPosX = currPosition.x - prevPosition.x;
            float deltaPosY = currPosition.y - prevPosition.y;

            //set the target rotations to default if the character is not walking
            if(isCharacterIdle = checkCharacterIdle(deltaPosX, deltaPosY)) {
                // The character is idle only when both position changes lie strictly inside ±0.01,
                // and that result also chooses the lerp speed below. The right hand's target is
                // the negated angle so the two hands mirror each other.
                leftTargetRotation = IdleRotation;
                rightTargetRotation = -IdleRotation;
            } else {
                // Horizontal motion is negated and scaled by movementSpeed, so a move of 0.05 to
                // the right gives -0.5 degrees.
                ChangeHandsRotation(-deltaPosX * movementSpeed, deltaPosY * movementSpeed);
            }

            //saving current position as a prev pos for next update
            prevPosition = transform.localPosition;

            //lerping to the target rotation
            leftHand.transform.rotation = Quaternion.Lerp(leftHand.transform.rotation,
                Quaternion.Euler(0, 0, leftTargetRotation + leftHandOffset),
                Time.deltaTime * (isCharacterIdle ? idleSpeed : movementSpeed));
            // The lerp factor is time step times speed: with a 0.02 s step and the default speeds,
            // each step covers 20% of the remaining angle while moving and 6% while idle.
            rightHand.transform.rotation = Quaternion.Lerp(rightHand.transform.rotation,
                Quaternion.Euler(0, 0, rightTargetRotation + rightHandOffset),
                Time.deltaTime * (isCharacterIdle ? idleSpeed : movementSpeed));

            // nextBlink is a running total that grows by the closed or open duration at each
            // switch. With a wait of 0.4, open 2.0 and closed 0.2, the eyes close after 0.4, open
            // after 0.6 and close after 2.6.
            if(canBlink) {
                if(eyesState == EyesState.EyesOpen) {
                    GameTimeElapsed += Time.deltaTime;
                    if(GameTimeElapsed > nextBlink) {
                        CloseEyes();
                        nextBlink += eyesClosedTime;
                    }
                } else if(eyesState == EyesState.EyesClosed) {
                    GameTimeElapsed += Time.deltaTime;
                    if(GameTimeElapsed > nextBlink) {
                        OpenEyes();
                        nextBlink += eyesOpenTime;
                    }
                }
            }
        }

        /// <summary>
        /// Unity reports euler z in the range 0–360, so the right hand's mirrored limits are
        /// written as 360 minus each limit.
        /// </summary>
        private void ChangeHandsRotation(float deltaPosX, float deltaPosY)
        {
            float leftHandRotation = leftHand.rotation.eulerAngles.z;
            float rightHandRotation = rightHand.rotation.eulerAngles.z;

            // With min 20 and max 60, a left hand at 59.5 that gets +1 is clamped to 60.
            if (leftHandRotation + deltaPosX + deltaPosY > maxRotation)
            {
                leftHandRotation = maxRotation;
            }
            else if (leftHandRotation + deltaPosX + deltaPosY < minRotation)
            {
                leftHandRotation = minRotation;
            }
            else
            {
                leftHandRotation += deltaPosX + deltaPosY;
            }



            // The right hand subtracts the vertical change instead; with the same limits its range
            // is [300, 340].
            if (rightHandRotation + deltaPosX - deltaPosY < -maxRotation + 360)
            {
                rightHandRotation = -maxRotation + 360;
            }
            else if (rightHandRotation + deltaPosX - deltaPosY > -minRotation + 360)
            {
                rightHandRotation = -minRotation + 360;
            }
            else
            {
                rightHandRotation += deltaPosX - deltaPosY;
            }

            leftTargetRotation = leftHandRotation;
            rightTargetRotation = rightHandRotation;
        }

        private void SetHandsRotationForcefully(float rotation) {
            leftHand.transform.rotation = Quaternion.Euler(0, 0, rotation);
            rightHand.transform.rotation = Quaternion.Euler(0, 0, -rotation);
        }

        private bool checkCharacterIdle(float deltaPosX, float deltaPosY) {
            return deltaPosY < movementThreshold && deltaPosY > -movementThreshold && deltaPosX < movementThreshold && deltaPosX > -movementThreshold;
        }

        public void StartEyesBlinking() {
            canBlink = true;
        }

        /// <summary>
        /// Freezes the blink timer with the eyes closed. StartEyesBlinking resumes that timer, so
        /// the eyes open once the stored nextBlink is passed.
        /// </summary>
        public void Sleep() {
            canBlink = false;
            CloseEyes();
        }
        private void OpenEyes() {
            eyesClosedGO.SetActive(false);
            eyesOpenGO.SetActive(true);
            eyesState = EyesState.EyesOpen;
        }

        private void CloseEyes() {
            eyesClosedGO.SetActive(true);
            eyesOpenGO.SetActive(false);
            eyesState = EyesState.EyesClosed;
        }

        private void RandomizeEyeBlinking() {
            eyesOpenTime = Random.Range(1.5f, 2.5f);
            eyesClosedTime = Random.Range(0.15f, 0.25f);
            initialWait = Random.Range(0f, 1f);
            // The blink durations are drawn once here and reused for every later cycle.
            nextBlink = initialWait;
        }

        //mouth 
        public void OpenMouth(bool open)
        {
            mouthOpen.SetActive(open);
            mouthClosed.SetActive(!open);
        }
    }
}
