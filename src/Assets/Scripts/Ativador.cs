/*
 * Watches a list of Guard objects each frame and checks their states against a target state. The
 * test is either that all of them match or that any one matches. When the test passes, it sends a
 * message to each active IF target and can play an alternating two-clip alert. Until then, it
 * sends the ELSE message to the active ELSE targets on every frame. alertHasBeenSent is set after
 * the first IF dispatch, which stops the check and the ELSE messages for good. Setting playSound
 * from outside replays the alert without touching that flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ativador : MonoBehaviour
{
	public string messageToSendIF;
	public List<GameObject> targetToActivateIF;
	public string messageToSendELSE;
	public List<GameObject> targetToActivateELSE;
	public List<Guard> guardsToCheck;
	public Guard.States stateToCheck;
	public Tipo checkType;
	/// <summary>
	/// Recomputed from guardsToCheck on every check and never kept between frames.
	/// </summary>
	bool trigger = false;
	public bool hasFeedBack = false;
	public List<AudioClip> alertSoundList;
	AudioClip alertSound1;
	AudioClip alertSound2;
	AudioSource alertAudioSource;
	/// <summary>
	/// Once true, Update skips the guard check for the rest of this component's life; nothing here
	/// resets it.
	/// </summary>
	bool alertHasBeenSent = false;
	
	public bool playSound = false;
	/// <summary>
	/// Time base for PlayAlertSound's loop, so it must be set before that coroutine starts.
	/// </summary>
	float alertSoundStartTime = 0f;
	public float interval = 0.8f;
	public float alertSoundTime = 2.3f;
	
	public enum Tipo{
		all,
		any
	}
	
	void Start () 
	{
		alertAudioSource = this.GetComponent<AudioSource>();
	}
	
	void Update () 
	{
		if(playSound)
		{
			// The start time is set first so the coroutine's loop condition measures from this
			// frame.
			alertSoundStartTime = Time.time;
			LoadRandomSounds();
			StartCoroutine(PlayAlertSound());
			// Cleared so that one request plays the alert once instead of restarting it every
			// frame.
			playSound = false;
		}
		
		if(!alertHasBeenSent)
		{
			if(checkType == Tipo.all)
			{
				// With Tipo.all, an empty guard list leaves trigger true, so the IF branch fires
				// on the first frame. With Tipo.any, an empty list leaves it false.
				trigger = true;
				
				foreach(Guard g in guardsToCheck)
				{
					if(g.currentState != stateToCheck)
					{
						trigger = false;
					}
				}
			}
			else
			{
				trigger = false;
				
				foreach(Guard g in guardsToCheck)
				{
					if(g.currentState == stateToCheck)
					{
						trigger = true;
					}
				}
			}
			
			if(trigger) sendIFMsgToTarget();
			else sendELSEMsgToTarget();
		}
	}
	
	void sendIFMsgToTarget()
	{
		alertHasBeenSent = true;
		
		if(hasFeedBack)
		{
			LoadRandomSounds();
			alertSoundStartTime = Time.time;
			StartCoroutine(PlayAlertSound());
		}

		foreach(GameObject g in targetToActivateIF)
		{
			// Inactive targets are skipped, and they never get the message later because this
			// branch runs only once.
			if(g.activeSelf) g.SendMessage(messageToSendIF);
		}
	}
	
	void sendELSEMsgToTarget()
	{
		foreach(GameObject g in targetToActivateELSE)
		{
			if(g.activeSelf) g.SendMessage(messageToSendELSE);
		}
	}
	
	public void LoadRandomSounds()
	{
		alertSound1 = alertSoundList[Random.Range(0, alertSoundList.Count)];
		alertSound2 = alertSoundList[Random.Range(0, alertSoundList.Count)];
		
		// Draws the second clip again until it differs from the first. The Count > 1 check
		// prevents an endless loop when the list has a single clip; in that case both clips are
		// the same.
		while(alertSoundList.Count > 1 && alertSound1 == alertSound2)
		{
			alertSound2 = alertSoundList[Random.Range(0, alertSoundList.Count)];
		}
	}
	
	public IEnumerator PlayAlertSound()
	{
		// Time is checked only once per pair of clips, and each pair takes 2 × interval. With the
		// defaults 0.8 and 2.3, pairs start at 0 s and 1.6 s, so the sound lasts until about 3.2
		// s.
		while(alertSoundStartTime + alertSoundTime > Time.time)
		{
			alertAudioSource.clip = alertSound1;
			alertAudioSource.Play();
			yield return new WaitForSeconds(interval);
			
			alertAudioSource.clip = alertSound2;
			alertAudioSource.Play();
			yield return new WaitForSeconds(interval);
		}
	}
}
