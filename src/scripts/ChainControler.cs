/*
 * Moves a chain's local position in step with the Z rescale run by the required
 * RescaleKeepingAspect. It starts that rescale, or reverses it, on request from inspector flags or
 * the M_MoveOn and M_MoveBack messages, and plays a chain sound each time.
 */
using UnityEngine;

[RequireComponent (typeof (RescaleKeepingAspect))]
public class ChainControler : MonoBehaviour {
	
	private RescaleKeepingAspect rkaReference;
	private Vector3 startLocalPosition;
	private float startScaleZ;
	public Vector3 finalLocalPosition;
	public float finalScaleZ;
	/// <summary>
	/// Inspector triggers: Update clears each one and runs the matching move once.
	/// </summary>
	public bool moveOn;
	public bool moveBack;
	public bool isBusy;
	public AudioClip chainSound;
	public float chainVolume;
	
	// Use this for initialization
	void Start () {
		rkaReference = GetComponent<RescaleKeepingAspect>();
		startLocalPosition = transform.localPosition;
		startScaleZ = transform.localScale.z;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Mirrors the rescaler's state so that other code can test whether the chain is mid-move.
		isBusy = rkaReference.isScaling;
		
		if(moveOn)
		{
			// use SendMessage('M_MoveOn') no debug precisa.
			moveOn = false;
			M_MoveOn();
		}
		
		if(moveBack)
		{
			// use SendMessage('M_MoveBack') no debug precisa.
			moveBack = false;
			M_MoveBack();
		}
		
		if(rkaReference.isScaling)
		{
			// Both branches use the same curve value, so position tracks scale progress; e.g.
			// start y 0, final y 2 and percentage 0.25 give y 0.5 going up and 1.5 going down.
			float percentage = rkaReference.scaleCurve.Evaluate(rkaReference.currPercentage);
			if(rkaReference.direction == "up")
				transform.localPosition = new Vector3((startLocalPosition.x + 
				                                       (finalLocalPosition.x - startLocalPosition.x)*percentage),
				                                      (startLocalPosition.y + 
				                                       (finalLocalPosition.y - startLocalPosition.y)*percentage),
				                                      (startLocalPosition.z + 
				                                       (finalLocalPosition.z - startLocalPosition.z)*percentage));
			else if(rkaReference.direction == "down")
				transform.localPosition= new Vector3((finalLocalPosition.x -
				                                      (finalLocalPosition.x - startLocalPosition.x)*percentage),
				                                     (finalLocalPosition.y -
				                                      (finalLocalPosition.y - startLocalPosition.y)*percentage),
				                                     (finalLocalPosition.z -
				                                      (finalLocalPosition.z - startLocalPosition.z)*percentage));
		}
	}
	
	void M_MoveOn()
	{
		// A request made during a running scale leaves its target unchanged, yet the sound below
		// still plays.
		if(!rkaReference.isScaling)
		{
		   rkaReference.finalScaleZ = finalScaleZ;
		   rkaReference.SendMessage("M_ScaleZ");
		}

		if(audio != null)
			audio.PlayOneShot(chainSound, chainVolume);
	}
	
	void M_MoveBack()
	{
		if(!rkaReference.isScaling)
		{
   		   // Going back targets the Z scale recorded in Start.
   		   rkaReference.finalScaleZ = startScaleZ;
		   rkaReference.SendMessage("M_ScaleZ");
		}

		if(audio != null)
			audio.PlayOneShot(chainSound, chainVolume);
	}

	public void OverrideCurve(AnimationCurve curve)
	{
		rkaReference.scaleCurve = curve;
	}

	public void OverrideScaleTime(float time)
	{
		rkaReference.scaleTime = time;
	}
}
