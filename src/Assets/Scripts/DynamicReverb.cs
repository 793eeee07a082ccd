/*
 * Each frame, for "dry" entries marked changeDynamically, sets the reverb filter's dry level from
 * the distance between the Krat object and this source. The level is interpolated between minValue
 * and maxValue over the AudioSource's min–max distance range, and inverted entries swap the two
 * ends.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioReverbFilter))]
public class DynamicReverb : MonoBehaviour {

	private AudioReverbFilter audioReverb;
	private GameObject audioListener;
	public List<ReverbValue> reverbValues;

	// Use this for initialization
	void Start () {
		audioListener = GameObject.Find("Krat");
		audioReverb = GetComponent<AudioReverbFilter>();
	}
	
	// Update is called once per frame
	void Update () {
		foreach(ReverbValue reverbValue in reverbValues)
		{
			if(reverbValue.valueToChange == "dry" && Vector3.Distance(audioListener.transform.position, audioReverb.transform.position) < audioReverb.audio.maxDistance && reverbValue.changeDynamically == true)
			{
				if( !reverbValue.inverted)
				{
					// t = (distance − minDistance) / (maxDistance − minDistance), clamped to 0..1
					// by Lerp. Example: min 1, max 11, distance 6 and values −1000 to 0 give t 0.5
					// and a level of −500. Outside maxDistance the last level is kept.
					audioReverb.dryLevel = (int)Mathf.Lerp(reverbValue.minValue, reverbValue.maxValue, (Vector3.Distance(audioListener.transform.position, audioReverb.transform.position) - audioReverb.audio.minDistance)/(audioReverb.audio.maxDistance - audioReverb.audio.minDistance));
				}
				else
				{
					audioReverb.dryLevel = (int)Mathf.Lerp(reverbValue.maxValue, reverbValue.minValue, (Vector3.Distance(audioListener.transform.position, audioReverb.transform.position) - audioReverb.audio.minDistance)/(audioReverb.audio.maxDistance - audioReverb.audio.minDistance));
				}
			}
		}
	}
	
	[System.Serializable]
	public class ReverbValue
	{
		public bool changeDynamically;
		public bool inverted;
		public string valueToChange;
		public float minValue;
		public float maxValue;
	}
}
