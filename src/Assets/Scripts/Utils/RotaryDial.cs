/*
 * Turns an object about its Y axis by a fixed angle over a set time whenever isActivated is set.
 * It then snaps to the target angle, advances currentPosition with wraparound and updates
 * IsInCorrectPosition. Positions are numbered from 1.
 */
using UnityEngine;

public class RotaryDial : MonoBehaviour {
	public bool isClockwise = true;
	public float timeInSeconds = 1f;
	public int numberOfPositions = 2;
	public int correctPosition = 1;
	public int currentPosition = 1;
	public int dialSteps = 1;
	public bool IsInCorrectPosition;
	public bool isActivated;
	public bool firstTime = true;
	private int clockwiseMultiplier = 1;
	
	private float bigStep;
	private float babyStep;
	private float endAngle;
	private float topMargin;
	private float bottomMargin;
	
	// Use this for initialization
	void Start () {
		// Angle per activation: with 4 positions and dialSteps 1 it is 90 degrees, and with
		// dialSteps 2 it is 180.
		bigStep = 360f/numberOfPositions * dialSteps;
		
		if(!isClockwise)
			clockwiseMultiplier = -1;
		
		// Applies the initial position relative to the current yaw: position 3 of 4 adds 180
		// degrees.
		if(currentPosition != 1)
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + bigStep/dialSteps*(currentPosition-1), transform.eulerAngles.z);

		if(currentPosition == correctPosition) {
			IsInCorrectPosition = true;
		} else {
			IsInCorrectPosition = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isActivated)
		{
			// The first active frame fixes the target angle, wrapped into 0 to 360, and takes the
			// first step. It also sets a window of 1.4 steps either side of the target, inside
			// which the turn counts as done.
			if(firstTime)
			{
				if(isClockwise)
				{
					clockwiseMultiplier = 1;
					endAngle = transform.eulerAngles.y + bigStep;
					if(endAngle >= 360)
						endAngle -= 360;
				}
				else
				{
					clockwiseMultiplier = -1;
					endAngle = transform.eulerAngles.y - bigStep;
					if(endAngle < 0)
						endAngle += 360;
				}
				
				firstTime = false;
				babyStep = bigStep/timeInSeconds * Time.deltaTime * clockwiseMultiplier;
				transform.Rotate(0, babyStep, 0);
				topMargin = endAngle + Mathf.Abs(babyStep)*1.4f;
				bottomMargin = endAngle - Mathf.Abs(babyStep)*1.4f;
			}
			else
			{
				if(!(transform.eulerAngles.y < topMargin && transform.eulerAngles.y > bottomMargin))
				{	
					babyStep = bigStep/timeInSeconds * Time.deltaTime * clockwiseMultiplier;
					transform.Rotate(0, babyStep, 0);
				}
				else
				{
					transform.eulerAngles = new Vector3(transform.eulerAngles.x, endAngle, transform.eulerAngles.z);
					
					if(isClockwise)
						currentPosition += dialSteps;
					else
						currentPosition -= dialSteps;

					// With 4 positions, clockwise from 4 gives 5, which wraps to 1;
					// counterclockwise from 1 gives 0, which wraps to 4.
					if(currentPosition > numberOfPositions) 
						currentPosition -= numberOfPositions;
					else if(currentPosition <= 0) 
						currentPosition += numberOfPositions;
					
					
					
					if(currentPosition == correctPosition) {
						IsInCorrectPosition = true;
					} else {
						IsInCorrectPosition = false;
					}

					firstTime = true;
					isActivated = false;
				}			
			}
		}
	
	}
}
