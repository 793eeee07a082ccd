/*
 * Moves the object's local position along each axis using an AnimationCurve. Each axis coroutine
 * writes an offset equal to the curve value times (final − initial), and every frame Update sets
 * the position to the initial position plus that offset. The three axes run independently and
 * start either in Start, when playOnStart is set, or from M_Activate. A looping axis evaluates its
 * curve forever; a non-looping one stops after the last key's time and keeps its last offset.
 */
using UnityEngine;
using System.Collections;

public class CurveMovement : MonoBehaviour {

	public XAxis xAxis;
	public YAxis yAxis;
	public ZAxis zAxis;
	
	public bool playOnStart = true;

	void Start () {
		if(playOnStart)
		{
			StartCoroutine(xAxis.MoveObject());
			StartCoroutine(yAxis.MoveObject());
			StartCoroutine(zAxis.MoveObject());
		}
	}

	void Update () {
		// Writes the position every frame, so other code that sets localPosition is overwritten.
		// With all offsets at zero, the object sits at the initial positions.
		this.transform.localPosition = new Vector3(xAxis.initialMovementPosition + xAxis.tempX, yAxis.initialMovementPosition + yAxis.tempY, zAxis.initialMovementPosition + zAxis.tempZ);
	}

	void M_Activate(){
		// Calling this while earlier coroutines still run starts a second set, and both sets write
		// to the same offset fields.
		StartCoroutine(xAxis.MoveObject());
		StartCoroutine(yAxis.MoveObject());
		StartCoroutine(zAxis.MoveObject());
	}
	
	[System.Serializable]
	public class XAxis
	{
		public AnimationCurve movementCurve;
		public float initialMovementPosition;
		public float finalMovementPosition;
		public bool loop;
		
		/// <summary>
		/// Offset from initialMovementPosition, not an absolute coordinate.
		/// </summary>
		public float tempX;
		
		public IEnumerator MoveObject(){
			float startTime = Time.time;
			float currPercentage = 0;
			
			if(!loop)
			{
				// Elapsed seconds serve as the curve time. Example: keys at 0 s and 2 s, initial 1
				// and final 5, give an offset of Evaluate(t) × 4, reaching about 4 (position 5)
				// near 2 s. An empty curve leaves the offset unchanged.
				while(movementCurve.length > 0 && currPercentage < movementCurve[movementCurve.length - 1].time)
				{
					currPercentage = Time.time - startTime;
					tempX = movementCurve.Evaluate(currPercentage) * (finalMovementPosition - initialMovementPosition);	
					
					yield return null;
				}
			}
			else
			{
				// Never ends on its own, and whether values repeat past the last key depends on
				// the curve's wrap mode.
				while(true)
				{
					currPercentage = Time.time - startTime;
					tempX = movementCurve.Evaluate(currPercentage) * (finalMovementPosition - initialMovementPosition);	

					yield return null;				
				}
			}
		}
	}
	
	[System.Serializable]
	public class YAxis
	{
		public AnimationCurve movementCurve;
		public float initialMovementPosition;
		public float finalMovementPosition;
		public bool loop;
		
		public float tempY;
		
		/// <summary>
		/// Same procedure as XAxis.MoveObject, writing tempY.
		/// </summary>
		public IEnumerator MoveObject(){
			float startTime = Time.time;
			float currPercentage = 0;
			
			if(!loop)
			{
				while(movementCurve.length > 0 && currPercentage < movementCurve[movementCurve.length - 1].time)
				{
					currPercentage = Time.time - startTime;
					tempY = movementCurve.Evaluate(currPercentage) * (finalMovementPosition - initialMovementPosition);	
					
					yield return null;
				}
			}
			else
			{
				while(true)
				{
					currPercentage = Time.time - startTime;
					tempY = movementCurve.Evaluate(currPercentage) * (finalMovementPosition - initialMovementPosition);	
					
					yield return null;
				}
			}
		}
	}
	
	[System.Serializable]
	public class ZAxis
	{
		public AnimationCurve movementCurve;
		public float initialMovementPosition;
		public float finalMovementPosition;
		public bool loop;
		
		public float tempZ;

		/// <summary>
		/// Same procedure as XAxis.MoveObject, writing tempZ.
		/// </summary>
		public IEnumerator MoveObject(){
			float startTime = Time.time;
			float currPercentage = 0;
			
			if(!loop)
			{
				while(movementCurve.length > 0 && currPercentage < movementCurve[movementCurve.length - 1].time)
				{
					currPercentage = Time.time - startTime;
					tempZ = movementCurve.Evaluate(currPercentage) * (finalMovementPosition - initialMovementPosition);	

					yield return null;
				}
			}
			else
			{
				while(true)
				{
					currPercentage = Time.time - startTime;
					tempZ = movementCurve.Evaluate(currPercentage) * (finalMovementPosition - initialMovementPosition);		

					yield return null;
				}
			}
		}
	}
}
