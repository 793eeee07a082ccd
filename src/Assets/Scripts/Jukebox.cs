/*
 * Plays one clip on startup, chosen by the object type. soundList is indexed in enum order from
 * pool to alchemicPot, so it needs five entries for every type to work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Jukebox : MonoBehaviour {
	public AudioSource audioSource;
	public objectType objeto;
	public List<AudioClip> soundList;

	void Start () {
		switch(objeto) {
		case objectType.pool:
			audioSource.clip =  soundList[0];
			audioSource.Play();
			break;
		case objectType.censer:
			audioSource.clip =  soundList[1];
			audioSource.Play();
			break;
		case objectType.vase:
			audioSource.clip =  soundList[2];
			audioSource.Play();
			break;
		case objectType.palm:
			audioSource.clip = soundList[3];
			audioSource.Play();
			break;
		case objectType.alchemicPot:
			audioSource.clip = soundList[4];
			audioSource.Play();
			break;
		}
	}

	IEnumerator FadeOut() {
		while(audioSource.volume > 0f) {
			// Each frame removes 10 × deltaTime of the remaining volume. At 60 fps that is about a
			// sixth per frame, so the fade slows as the volume nears zero.
			audioSource.volume = Mathf.Lerp(audioSource.volume, 0f, 10f * Time.deltaTime);
			yield return null;
		}
	}

	public enum objectType {pool, censer, vase, palm, alchemicPot};
}
