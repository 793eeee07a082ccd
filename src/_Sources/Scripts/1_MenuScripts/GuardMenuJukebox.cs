/*
 * Every half second, if the default source is silent, plays a clip picked at random from walk; an
 * endless coroutine started in Start does this.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuardMenuJukebox : MonoBehaviour {

	public List<AudioClip> walk;
	public AudioSource defaultAudioSource;
	// Use this for initialization
	void Start () {
		StartCoroutine("Walk");	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator Walk() {
		while(true) {
			int whichClip = Random.Range(0, walk.Count);

			if(!defaultAudioSource.isPlaying) {
				defaultAudioSource.clip = walk[whichClip];
				defaultAudioSource.Play();
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
