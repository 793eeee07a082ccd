using UnityEngine;
using System.Collections.Generic;

public class GambitOryx : MonoBehaviour {

	// um som para cada luz do PuzzleSom, na mesma ordem
	public List<AudioSource> oryxSounds;

	/// <summary>
	/// This calls Play, not AudioSource.PlayOneShot, so a sound that is already playing restarts.
	/// </summary>
	public void PlayOneShot(int id)
	{
		oryxSounds[id].Play();
	}

	// sem id, desliga todos
	public void TurnOffSounds(int id = -1)
	{
		if(id == -1)
		{
			foreach(AudioSource sound in oryxSounds)
			{
				sound.Stop();
			}
		}
		else
		{
			oryxSounds[id].Stop();
		}
	}
}
