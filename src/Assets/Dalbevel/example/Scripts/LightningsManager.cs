/*
 * While startRandomLightnings is true, plays a random clip from djinnMedievalSounds at a random
 * stereo pan after each interval drawn between minTime and maxTime; M_SingleLightning plays a
 * chosen clip on demand.
 */
using UnityEngine;
using System.Collections.Generic;


public class LightningsManager : MonoBehaviour {
	
	public bool startRandomLightnings;
	public float minTime;
	public float maxTime;
	
	float randomTime;
	float startTime;
	
	public List<AudioClip> djinnMedievalSounds;
		
	// Use this for initialization
	void Start () {
		startTime = Time.time;
		randomTime = Random.Range(minTime,maxTime);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (startRandomLightnings && startTime + randomTime <= Time.time) {
			
			// If a clip is still playing this tick is skipped, but the timer below restarts
			// anyway.
			if(!audio.isPlaying) {
				audio.pan = Random.Range(-0.9f,0.9f);
				audio.clip = djinnMedievalSounds[Random.Range(0,djinnMedievalSounds.Count)];
				audio.Play();
			}
			
			randomTime = Random.Range(minTime,maxTime);
			startTime = Time.time;
		}
		
	}
	
	void M_SingleLightning (int id) {
		// id indexes djinnMedievalSounds directly and must be within its range.
		audio.PlayOneShot(djinnMedievalSounds[id]);
	}
}
