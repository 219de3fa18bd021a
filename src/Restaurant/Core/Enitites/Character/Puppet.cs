/*
 * Animates a character's arms, eyes and mouth. Each physics step compares the local position with
 * the previous step: movement swings both arms toward clamped angles that follow the motion, while
 * stillness eases them back to the mirrored idle angle, with hand offsets set by other code added
 * on top. A coroutine blinks the eyes with randomized timing, Sleep stops it with eyes closed, and
 * OpenMouth toggles the mouth sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Restaurant.Core.Enitites;
using Restaurant.Library.Extensions;

namespace Restaurant.Core.Enitites.Character
{
public class Puppet : MonoBehaviour 
{
	Vector3 prevPosition, currPosition;

	[Header("Angles are w.r.t. Left Hand")]
	[Range(0,359)]
	[SerializeField] 
	float IdleRotation;

	[Range(0,359)]
	[SerializeField] 
	float minRotation;

	[Range(0,359)]
	[SerializeField] 
	float maxRotation;

	[SerializeField]
	float movementSpeed = 10, idleSpeed = 3;

	/// <summary>
	/// These defaults are replaced by random values in Awake before blinking starts.
	/// </summary>
	float eyesOpenTime = 1.5f, eyesClosedTime = 0.25f, movementThreshold = 0.01f;

	
    public float leftHandOffset, rightHandOffset;


	GameObject eyesOpenGO, eyesClosedGO;
	float initialWait;
	
	GameObject mouthOpen, mouthClosed;

	public Transform leftHand;
	public Transform rightHand;
	public Transform leftHandHolding;
	public Transform rightHandHolding;

	float leftTargetRotation, rightTargetRotation;
	bool isCharacterIdle;

	Coroutine eyesBlinkCoroutine;

	void Awake()
	{
		leftHand = transform.FindByHierarchy("Body", "Hands","Left", "Empty State");
		leftHandHolding = transform.FindByHierarchy("Body", "Hands","Left", "Holding State");
		rightHand = transform.FindByHierarchy("Body", "Hands","Right", "Empty State");
		rightHandHolding = transform.FindByHierarchy("Body", "Hands","Right", "Holding State");

		currPosition = prevPosition = transform.localPosition;

		// The right hand gets the negated angle of the left.
		SetHandsRotationForcefully(IdleRotation);

		eyesOpenGO = transform.FindByHierarchy("Body", "Head", "Face", "Eyes", "Open State").gameObject;
		eyesClosedGO = transform.FindByHierarchy("Body", "Head", "Face", "Eyes", "Closed State").gameObject;

		// Randomizing must come first because the coroutine reads initialWait on its first step.
		RandomizeEyeBlinking();
		StartEyesBlinking();

		mouthOpen = transform.FindByHierarchy("Body", "Head", "Face", "Mouth", "Open State").gameObject;
		mouthClosed = transform.FindByHierarchy("Body", "Head", "Face", "Mouth", "Closed State").gameObject;
	}

	void FixedUpdate()
	{
		currPosition = transform.localPosition;

		float deltaPosX = currPosition.x - prevPosition.x;
		float deltaPosY = currPosition.y - prevPosition.y;

		if(isCharacterIdle = checkCharacterIdle(deltaPosX, deltaPosY))
		{
			leftTargetRotation = IdleRotation;
			rightTargetRotation = -IdleRotation;
		}
		else
		{	
			// X is negated before scaling: a step of 0.05 right with movementSpeed 10 passes -0.5,
			// so both arm angles drop by 0.5 degrees before clamping.
			ChangeHandsRotation(-deltaPosX * movementSpeed, deltaPosY * movementSpeed);
		}
		prevPosition = transform.localPosition;

		// Lerp factor deltaTime × speed eases each hand toward target plus offset; with idleSpeed
		// 3 and a 0.02 s step it covers 6% of the gap per step.
		leftHand.transform.rotation = Quaternion.Lerp(leftHand.transform.rotation, Quaternion.Euler(0, 0, leftTargetRotation + leftHandOffset), Time.deltaTime * (isCharacterIdle? idleSpeed : movementSpeed));
		rightHand.transform.rotation = Quaternion.Lerp(rightHand.transform.rotation, Quaternion.Euler(0, 0, rightTargetRotation + rightHandOffset), Time.deltaTime * (isCharacterIdle? idleSpeed : movementSpeed));
	}

	void ChangeHandsRotation(float deltaPosX, float deltaPosY)
	{
		// eulerAngles.z lies in 0–360, so the right hand's range is written as 360 − max to 360 −
		// min; max 60 and min 20 give 300–340.
		float lRotationZ = leftHand.rotation.eulerAngles.z;
		float rRotationZ = rightHand.rotation.eulerAngles.z;
		
		if(lRotationZ + deltaPosX + deltaPosY > maxRotation) 
			lRotationZ = maxRotation;
		else if(lRotationZ + deltaPosX + deltaPosY < minRotation)
			lRotationZ = minRotation;
		else
			lRotationZ = lRotationZ + deltaPosX + deltaPosY;

		if(rRotationZ + deltaPosX - deltaPosY < 360 - maxRotation)
			rRotationZ = 360 - maxRotation;
		else if(rRotationZ + deltaPosX - deltaPosY > 360 - minRotation)
			rRotationZ = 360 - minRotation;
		else
			rRotationZ = rRotationZ + deltaPosX - deltaPosY;

		leftTargetRotation = lRotationZ;
		rightTargetRotation = rRotationZ;
	}

	void SetHandsRotationForcefully(float rotation)
	{
		leftHand.transform.rotation = Quaternion.Euler(0, 0, rotation);
		rightHand.transform.rotation = Quaternion.Euler(0, 0, -rotation);
	}

	bool checkCharacterIdle(float deltaPosX, float deltaPosY)
	{
		// Idle means both axes moved less than 0.01 units, exclusive, since the last step.
		return deltaPosY < movementThreshold && deltaPosY > -movementThreshold &&
				deltaPosX < movementThreshold && deltaPosX > -movementThreshold;
	}

	public void StartEyesBlinking()
	{
		// Stopping the running loop first keeps a single blink coroutine alive.
		if(eyesBlinkCoroutine != null) StopCoroutine(eyesBlinkCoroutine);
		eyesBlinkCoroutine = StartCoroutine(_EyesBlinking ());
	}

	public void Sleep()
	{
		if(eyesBlinkCoroutine != null) StopCoroutine(eyesBlinkCoroutine);
		CloseEyes();
	}

	IEnumerator _EyesBlinking () 
	{
		OpenEyes();
		// A random 0–1 s delay before the first blink, so puppets created together blink out of
		// step.
		yield return new WaitForSeconds(initialWait);
		while(true)
		{
			CloseEyes();
			yield return new WaitForSeconds (eyesClosedTime);
			OpenEyes();
			yield return new WaitForSeconds (eyesOpenTime);
		}
	}

	void OpenEyes()
	{
		eyesClosedGO.SetActive(false);
		eyesOpenGO.SetActive(true);
	}

	void CloseEyes()
	{
		eyesClosedGO.SetActive(true);
		eyesOpenGO.SetActive(false);
	}

	void RandomizeEyeBlinking()
	{
		eyesOpenTime = Random.Range(1.5f, 2.5f);
		eyesClosedTime = Random.Range(0.15f, 0.25f);
		initialWait = Random.Range(0f, 1f);
	}

	public void OpenMouth(bool open)
	{
		mouthOpen.SetActive(open);
		mouthClosed.SetActive(!open);
	}
}
}
