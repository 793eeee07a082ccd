/*
 * Eases the global AudioListener volume toward a target set by SetVolume and scales it by the
 * menu's master volume every frame.
 */
using UnityEngine;

public class ManagaAudioListener : MonoBehaviour
{
	public float myCustomVolume = 0;
	public float volumeThough = 0;
	public float volumeTransition = 0;
	
	public float volumeCheck = 0;
	public float masterVolumeCheck = 0;
	
	public float targetVolume = 1;
	public float volumeMax = 1;

	public float speed = 0.5f;
	public float speedThough = 0.5f;
	public float speedTransition = 2;

	public float transitionSoundDuration = 0.5f;

	void Update ()
	{
		// Steps by fixedDeltaTime*speed each frame; at 0.02 and speed 0.5, going from 0 to 1 takes
		// 100 frames.
		if(myCustomVolume < targetVolume)
				myCustomVolume += Time.fixedDeltaTime*speed;

		if(myCustomVolume > targetVolume)
			myCustomVolume -= Time.fixedDeltaTime*speed;
		
		// The clamp keeps the volume within 0–1 even when targetVolume is set outside that range.
		if(myCustomVolume < 0)
			myCustomVolume = 0;
        if(myCustomVolume > 1)
            myCustomVolume = 1;
				
		masterVolumeCheck = Menu.masterVolume;
		// For example, a custom volume of 0.5 and a master volume of 0.8 give 0.4.
		AudioListener.volume = myCustomVolume*masterVolumeCheck;
		volumeCheck = AudioListener.volume;
	}
	
	/// <summary>
	/// The new speed stays in place for later fades.
	/// </summary>
	public void SetVolume(float vol, float spd)
	{
		speed = spd;
		targetVolume = vol;
	}
}
