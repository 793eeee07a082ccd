/*
 * Rotates an object about its Y axis by one step per activation, like RotaryDial, but drives the
 * turn through the SpinDatAss coroutine, which takes one step per Update call while isActivated is
 * set. The first active frame fixes the start yaw and the target degree. SpinDatAss then moves
 * tempStep toward the target and writes it as the absolute rotation. Once the whole-degree yaw
 * matches the target, it advances currentPosition and clears isActivated. ResetPosition jumps
 * straight to a given position.
 */
using UnityEngine;
using System.Collections;

public class RotaryDialFoShizzle : MonoBehaviour {
	
	public bool isClockwise = true;
	public float timeInSeconds = 1f;
	public int correctPosition = 1;
	public int numberOfPositions = 1;
	public int dialSteps = 1;
	public int currentPosition = 1;
	public bool IsInCorrectPosition;
	public bool isActivated;
	
	private bool firstTime = true;
	private int clockwiseMultiplier;
	private float degreeStep;
	private float tempStep;
	private float currentDegree;
	public float eulerDegrees;
	private float frameStep;
	public float startAngle;
	public float endAngle;
	
	// Use this for initialization
	void Start () {
		degreeStep = 360f / numberOfPositions * dialSteps;
		eulerDegrees = transform.rotation.eulerAngles.y;
		if(!isClockwise)
			clockwiseMultiplier = -1;
		else clockwiseMultiplier = 1;
		
		// Unlike RotaryDial this sets the yaw absolutely: position 3 of 4 gives 180 degrees.
		if(currentPosition != 1)
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, (currentPosition * degreeStep) - degreeStep , transform.eulerAngles.z);
		
		if(correctPosition == currentPosition) {
			IsInCorrectPosition = true;
		} else {
			IsInCorrectPosition = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		degreeStep = (360f / numberOfPositions) * dialSteps;
		eulerDegrees = transform.rotation.eulerAngles.y;
		if(isActivated)
		{
			if(firstTime)
			{
				if(!isClockwise)
				{
					startAngle = transform.eulerAngles.y;
					endAngle = (int)(transform.eulerAngles.y + degreeStep);
					clockwiseMultiplier = -1;
					tempStep = transform.rotation.eulerAngles.y;
					// Counterclockwise from a yaw under 1 degree starts tempStep at 360, so with 4
					// positions the target is 270 rather than -90.
					if(transform.rotation.eulerAngles.y < 1f)
					{
						tempStep = 360;
						currentDegree = (int)(360 - degreeStep);
					}
					else
						currentDegree = (int)transform.rotation.eulerAngles.y - degreeStep;
					
					
				}
				else
				{
					clockwiseMultiplier = 1;
					tempStep = transform.rotation.eulerAngles.y;
					currentDegree = (transform.rotation.eulerAngles.y + degreeStep);
				}
				
				frameStep = degreeStep/timeInSeconds * Time.deltaTime * clockwiseMultiplier;
				transform.Rotate(new Vector3(0, frameStep, 0));
				firstTime = false;
			}
			
			StartCoroutine(SpinDatAss());
		}
	}
	
	/// <summary>
	/// Runs to its single yield within the StartCoroutine call, so each call performs one step.
	/// Comparisons use whole degrees, so a target of 90.6 is reached at any yaw from 90 up to just
	/// below 91.
	/// </summary>
	IEnumerator SpinDatAss()
	{
		if((int)transform.rotation.eulerAngles.y != (int)currentDegree)
		{
			frameStep = degreeStep/timeInSeconds * Time.deltaTime * clockwiseMultiplier;
			
			if(Mathf.Abs(tempStep - currentDegree) > Mathf.Abs(frameStep))
			{
				tempStep += frameStep;
				
			}
			else{
				tempStep = currentDegree;
				// Clockwise past 359, for example 270 plus 90 giving 360, both values wrap to 0 so
				// they match the 0 to 360 yaw that eulerAngles reports.
				if(tempStep > 359 && isClockwise)
				{
					tempStep = 0;
					currentDegree = 0;
				}
			}
			
			transform.rotation = Quaternion.AngleAxis(tempStep, Vector3.up);
			
		}
		else
		{
			if(isClockwise)
				currentPosition += dialSteps;
			else
				currentPosition -= dialSteps;
			
			if(currentPosition < 1)
				currentPosition = numberOfPositions + currentPosition;
			else if(currentPosition > numberOfPositions)
				currentPosition -= numberOfPositions;
			
			
			if(correctPosition == currentPosition) {
				IsInCorrectPosition = true;
			} else {
				IsInCorrectPosition = false;
			}
			
			tempStep = currentDegree;
			isActivated = false;
			firstTime = true;
		}
		
		yield return null;
	}
	
	public void ResetPosition(int position)
	{
		// Sets the absolute yaw, zeroing X and Z tilt, clears the turn state, and reruns Start to
		// recompute the step and IsInCorrectPosition.
		transform.eulerAngles = Vector3.up * (360f/numberOfPositions) * (position - 1);
		currentPosition = position;
		isActivated = false;
		eulerDegrees = 0;
		degreeStep = 0;
		tempStep = 0;
		currentDegree = 0;
		firstTime = true;
		frameStep = 0;
		
		Start();
	}
}
