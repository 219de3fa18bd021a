/*
 * Animates the character's arms and face from its own movement. Each fixed step compares the local
 * position with the previous step. When the character is nearly still, the arms ease back to a
 * mirrored idle angle; otherwise they swing toward clamped angles derived from the motion, with
 * the hand offsets set by IEHand added on top. Eyes blink on a randomized timer that Sleep halts,
 * and OpenMouth switches between the open and closed mouth objects.
 */
using UnityEngine;
using FentaRen.Library.Extensions;

namespace FentaRen.Core.Enitites.Character {
public class Puppet : MonoBehaviour {
    private Vector3 prevPosition, currPosition;
    [Header ("Angles are w.r.t. Left Hand")]
    [Range (0, 359)] [SerializeField] float IdleRotation;
    [Range (0, 359)] [SerializeField] float minRotation;
    [Range (0, 359)] [SerializeField] float maxRotation;
    [SerializeField] float movementSpeed = 10f;
    [SerializeField] float idleSpeed = 3f;
    public float leftHandOffset;
    public float rightHandOffset;
    GameObject eyesOpenGO;
    GameObject eyesClosedGO;
    float eyesOpenTime = 1.5f;
    float eyesClosedTime = 0.25f;
    float initialWait;

    float movementThreshold = 0.01f;

    GameObject mouthOpen;
    GameObject mouthClosed;

    public Transform leftHand;
    public Transform rightHand;
    public Transform leftHandHolding;
    public Transform rightHandHolding;

    float leftTargetRotation;
    float rightTargetRotation;
    bool isCharacterIdle;

    Coroutine eyesBlinkCoroutine;
    bool canBlink;
    EyesState eyesState;
    double nextBlink, GameTimeElapsed;

    void Awake () {
        leftHand = transform.FindByHierarchy ("Body", "Hands", "Left", "Empty State");
        leftHandHolding = transform.FindByHierarchy ("Body", "Hands", "Left", "Holding State");
        rightHand = transform.FindByHierarchy ("Body", "Hands", "Right", "Empty State");
        rightHandHolding = transform.FindByHierarchy ("Body", "Hands", "Right", "Holding State");
        currPosition = prevPosition = transform.localPosition;
    SetHandsRotationForcefully (IdleRotation);
        eyesOpenGO = transform.FindByHierarchy ("Body", "Head", "Face", "Eyes", "Open State").gameObject;
        eyesClosedGO = transform.FindByHierarchy ("Body", "Head", "Face", "Eyes", "Closed State").gameObject;
        RandomizeEyeBlinking();
        StartEyesBlinking();
        mouthOpen = transform.FindByHierarchy ("Body", "Head", "Face", "Mouth", "Open State").gameObject;
        mouthClosed = transform.FindByHierarchy ("Body", "Head", "Face", "Mouth", "Closed State").gameObject;
    }

    void FixedUpdate () {
        currPosition = transform.localPosition;
        var currMovX = currPosition.x - prevPosition.x;
        var currMovY = currPosition.y - prevPosition.y;

        // Assigns isCharacterIdle and tests it in one step; the same flag also picks idleSpeed or
        // movementSpeed for the lerps below.
        if (isCharacterIdle = checkCharacterIdle (currMovX, currMovY)) {
            leftTargetRotation = IdleRotation;
            rightTargetRotation = -IdleRotation;
        } else
            ChangeHandsRotation (-currMovX * movementSpeed, currMovY * movementSpeed);

        prevPosition = transform.localPosition;

        // A lerp factor of deltaTime times speed moves each hand a fraction of the way per step;
        // Quaternion.Lerp clamps the factor at 1, where the hand snaps to its target.
        leftHand.transform.rotation = Quaternion.Lerp (leftHand.transform.rotation, Quaternion.Euler (0f, 0f, leftTargetRotation + leftHandOffset), Time.deltaTime * (isCharacterIdle ? idleSpeed : movementSpeed));
        rightHand.transform.rotation = Quaternion.Lerp (rightHand.transform.rotation, Quaternion.Euler (0f, 0f, rightTargetRotation + rightHandOffset), Time.deltaTime * (isCharacterIdle ? idleSpeed : movementSpeed));
        // nextBlink starts at initialWait, so the eyes first close within 1 s and then alternate:
        // closed for eyesClosedTime, open for eyesOpenTime. Adding to nextBlink keeps the rhythm
        // steady.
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

    void ChangeHandsRotation (float deltaPosX, float deltaPosY) {
        // eulerAngles.z is read back in the 0 to 360 range, which is why the right hand's limits
        // are shifted by 360.
        var tempLeftRot = leftHand.rotation.eulerAngles.z;
        var tempRightRot = rightHand.rotation.eulerAngles.z;

        // Left hand: current angle plus both deltas, clamped to [minRotation, maxRotation]; e.g.
        // 50 with deltas -0.5 and 0.2 gives 49.7 when the range is 20 to 80.
        if (tempLeftRot + deltaPosX + deltaPosY > maxRotation) {
            tempLeftRot = maxRotation;
        } else if (tempLeftRot + deltaPosX + deltaPosY < minRotation) {
            tempLeftRot = minRotation;
        } else
            tempLeftRot = tempLeftRot + deltaPosX + deltaPosY;

        // Right hand: the y delta is subtracted and the range is mirrored to [360 - maxRotation,
        // 360 - minRotation]; with the same values, 310 becomes 309.3, inside 280 to 340.
        if (tempRightRot + deltaPosX - deltaPosY < (-maxRotation) + 360) {
            tempRightRot = (-maxRotation) + 360;
        } else if (tempRightRot + deltaPosX - deltaPosY > (-minRotation) + 360) {
            tempRightRot = (-minRotation) + 360;
        } else
            tempRightRot = tempRightRot + deltaPosX - deltaPosY;

        leftTargetRotation = tempLeftRot;
        rightTargetRotation = tempRightRot;
    }

    void SetHandsRotationForcefully (float rotation) {
        leftHand.transform.rotation = Quaternion.Euler (0f, 0f, rotation);
        rightHand.transform.rotation = Quaternion.Euler (0f, 0f, -rotation);
    }

    bool checkCharacterIdle (float deltaPosX, float deltaPosY) {
        if (deltaPosY < movementThreshold && deltaPosY > -movementThreshold && deltaPosX < movementThreshold && deltaPosX > -movementThreshold)
            return true;
        return false;
    }

    public void StartEyesBlinking() {
        canBlink = true;
    }

    /// <summary>
    /// Clearing canBlink also freezes the blink timer; StartEyesBlinking resumes it from where it
    /// stopped without reopening the eyes itself.
    /// </summary>
    public void Sleep() {
        canBlink = false;
        CloseEyes();
    }

    void OpenEyes() {  
        eyesClosedGO.SetActive(false);
        eyesOpenGO.SetActive(true);
        eyesState = EyesState.EyesOpen;
    }

    void CloseEyes() {
        eyesClosedGO.SetActive(true);
        eyesOpenGO.SetActive(false);
        eyesState = EyesState.EyesClosed;
    }
    
    /// <summary>
    /// Draws this puppet's blink timing once in Awake: eyes stay open 1.5 to 2.5 s and closed 0.15
    /// to 0.25 s.
    /// </summary>
    void RandomizeEyeBlinking() {
        eyesOpenTime = UnityEngine.Random.Range(1.5f, 2.5f);
        eyesClosedTime = UnityEngine.Random.Range(0.15f, 0.25f);
        initialWait = UnityEngine.Random.Range(0f, 1f);
        nextBlink = initialWait;
    }

    public void OpenMouth (bool open) {
        mouthOpen.SetActive (open);
        mouthClosed.SetActive (!open);
    }

    /// <summary>
    /// EyesOpen is the enum's default value, so the timer treats the eyes as open until the first
    /// CloseEyes.
    /// </summary>
    private enum EyesState {
        EyesOpen,
        EyesClosed
    }
}
}
