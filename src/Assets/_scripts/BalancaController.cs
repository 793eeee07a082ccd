/*
 * Moves this object between its start local position and finalLocalPosition in step with a
 * RescaleKeepingAspect's scaling, using the same curve value.
 */
using UnityEngine;

public class BalancaController : MonoBehaviour {

	public RescaleKeepingAspect rkaReference;

	private Vector3 startLocalPosition;
	public Vector3 finalLocalPosition;

	// Use this for initialization
	void Start () {
		startLocalPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(rkaReference.isScaling)
		{
			float curve = rkaReference.scaleCurve.Evaluate(rkaReference.currPercentage);
			if(rkaReference.direction == "up")
			{

				// "up" goes from start to final and "down" from final to start. Example: start y
				// 0, final y 2 and curve 0.25 give 0.5 going up and 1.5 going down.
				transform.localPosition =  
				new Vector3((startLocalPosition.x + ((finalLocalPosition.x - startLocalPosition.x)*curve)),(startLocalPosition.y + ((finalLocalPosition.y - startLocalPosition.y)*curve)),(startLocalPosition.z + ((finalLocalPosition.z - startLocalPosition.z)*curve)));
			}
			else if(rkaReference.direction == "down")
			{
				transform.localPosition =  
				new Vector3((finalLocalPosition.x - ((finalLocalPosition.x - startLocalPosition.x)*curve)),(finalLocalPosition.y - ((finalLocalPosition.y - startLocalPosition.y)*curve)),(finalLocalPosition.z - ((finalLocalPosition.z - startLocalPosition.z)*curve)));
			}
		}
	}
}
