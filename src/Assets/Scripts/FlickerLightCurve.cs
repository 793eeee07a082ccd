using UnityEngine;
using System.Collections;

/// <summary>
/// Flicker light curve.
/// 
/// How to use:
/// Create a light and add curve-driven flickering to it. Attach this script to it and play around with the parameters.
/// 
/// </summary>
public class FlickerLightCurve : MonoBehaviour {

	// Curve driving the object, determining its movement - values to move are always between -1 and 1
	public AnimationCurve lightCurve;

	// Intensity (strength) of the initial light
	public float initialIntensity;

	// Intensity (strength) to ramp up to or down to
	public float finalIntensity;

	// whether to loop the curve or not
	public bool loop;

	// whether auto play it
	public bool playOnStart;

	private float intensityOffset;

	public IEnumerator DoFlick()
	{

		float startTime = Time.realtimeSinceStartup;
		float currPercentage = 0;

		if(!loop)
		{
			while(lightCurve.length > 0 && currPercentage < lightCurve[lightCurve.length - 1].time)
			{
				currPercentage = Time.realtimeSinceStartup - startTime;

				intensityOffset = lightCurve.Evaluate(currPercentage) * (finalIntensity - initialIntensity);

				yield return null;
			}
		}
		else
		{
			while(true)
			{
				currPercentage = Time.realtimeSinceStartup - startTime;
				
				intensityOffset = lightCurve.Evaluate(currPercentage) * (finalIntensity - initialIntensity);
				
				yield return null;
			}
		}
	}

	void Start()
	{
		// auto play
		if(playOnStart) StartCoroutine( "DoFlick" );
	}

	void Update () {

		light.intensity = initialIntensity + intensityOffset;
	}

	void M_Activate()
	{
		StartCoroutine( "DoFlick" );
	}
}
