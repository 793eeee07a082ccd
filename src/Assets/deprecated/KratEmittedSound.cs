/*
 * Plays the character's footstep, movement-start and event sounds through two AudioSources, and
 * switches the EmittedSound on the sound collider so that it is active while a step is audible.
 * Start caches the VolumeManager found by tag, a child EmittedSound and the starting pitch. Each
 * frame, Update reads cInput and the current PackedSprite animation. Run animations play a random
 * snow or normal step on the frames listed in framesToPlay, plus a water clip on the second source
 * when OnWater is set. Walk animations play only the water clip, on the frames in
 * stealthFramesToPlay. The M_ methods reuse audioSource, so they interrupt steps and hold them off
 * until they finish.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// RequireComponent adds an AudioSource to the object, but the code never assigns audioSource or
/// audioSourceWater, so both must already be set before Start runs.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class KratEmittedSound : MonoBehaviour
{
	public AudioSource audioSource;
	public AudioSource audioSourceWater;
	public bool isSoundActive;//if the sound is active, it means that the builder can emitt its sound
	public List<AudioClip> passoNormalClip;
	public List<AudioClip> passoAguaClip;
	public List<AudioClip> passoNeveClip;
	public AudioClip somMorte;
	public AudioClip somSujeira;
	public AudioClip somArrancada;
	public AudioClip somSummoned;
	public AudioClip castleChangingMagic;
	public bool OnWater;
	
	public EmittedSound emittedSoundReference;
	VolumeManager volumeManager;
	public bool paused;
	//on snow
	public bool isInSnow;
	/// <summary>
	/// The arrancada and death sounds change the pitch, so step and event sounds put it back to
	/// this value.
	/// </summary>
	float originalPitch;//used to shift back to the normal states after getting damage, etc
	public float minArrancadaPitch;
	public float maxArrancadaPitch;
	public float minWaterStepPitch;
	public float maxWaterStepPitch;


	//a frame nr we define to emmit the sound
	public float radius = 12f;
	/// <summary>
	/// These are frame positions in the run animation. With {2,7}, a step is triggered whenever
	/// GetCurPosition returns 2 or 7.
	/// </summary>
	public int[] framesToPlay = {2,7};
	public int[] stealthFramesToPlay = {2,7};
	public float speedOfSound = 0.5f;
	/// <summary>
	/// The snow and normal step lists share this index. Its start value of 1 means a first draw of
	/// 1 is rerolled whenever the list has more than one clip.
	/// </summary>
	int lastStepClipIndex = 1;//generate random sequence   


	void Start()
	{
		volumeManager = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager> ();
		emittedSoundReference = transform.FindChild("KratPureSound").GetComponent<EmittedSound>();
		// The pitch is read only once, so any pitch set on the inspector source after Start is not
		// restored.
		originalPitch = audioSource.pitch;
	}

	
	void Update()
	{

		UVAnimation curAnimation = GetComponent<PackedSprite>().GetCurAnim();
		if(curAnimation != null)
		{
			// && binds tighter than ||, so this means horizontal pressed with no vertical input,
			// or vertical pressed with no horizontal input. Starting a diagonal move plays
			// nothing.
			if((cInput.GetButtonDown("Left") || cInput.GetButtonDown("Right")) && cInput.GetAxisRaw("Vertical")==0 || (cInput.GetButtonDown("Up") || cInput.GetButtonDown("Down")) && cInput.GetAxisRaw("Horizontal")==0)
			{
				// The start sound is skipped in stealth. The branch at 66 plays it when stealth is
				// released while a direction is still held.
				if(paused == false && GetComponent<KratSpriteManager> ().pauseControl == false && GetComponent<KratSpriteManager> ().isStealth == false)
				{
					audioSource.volume = volumeManager.kratVolumes.arrancada;
					audioSource.pitch = UnityEngine.Random.Range(minArrancadaPitch,maxArrancadaPitch);
					audioSource.clip = somArrancada;
					audioSource.Play();
				}
			}
			if(cInput.GetButtonUp("Stealth"))
			{
				if(cInput.GetAxisRaw("Vertical") != 0 || cInput.GetAxisRaw("Horizontal") != 0)
				{
					if(paused == false && GetComponent<KratSpriteManager> ().pauseControl == false)
					{
						audioSource.volume = volumeManager.kratVolumes.arrancada;
						audioSource.pitch = UnityEngine.Random.Range(minArrancadaPitch,maxArrancadaPitch);
						audioSource.clip = somArrancada;
						audioSource.Play();
					}
				}
			}
			//here we make the effect of every animation that is related to sound we want to make
			//if its running
			if(curAnimation.name == "Run Side" || curAnimation.name == "Run Front" || curAnimation.name == "Run Down" || curAnimation.name == "Run Back")
			{
				if(cInput.GetAxis("Horizontal") != 0 || cInput.GetAxis("Vertical") != 0)
				{
					// Update can land on the same frame several times. The isPlaying checks below
					// keep a step from restarting while the previous one is still sounding.
					foreach(int i in framesToPlay)
					{
						if(curAnimation.GetCurPosition() == i)
						{
							if(isInSnow == true)
							{
								int stepClipIndex;
								stepClipIndex = UnityEngine.Random.Range(0,passoNeveClip.Count);
								// The int form of Random.Range excludes the maximum. With Count 3
								// and a last index of 1, a draw of 1 is repeated until it gives 0
								// or 2. With Count 1 the loop is skipped, so the same clip
								// repeats.
								if (lastStepClipIndex == stepClipIndex && passoNeveClip.Count > 1)
								{
									do
									{
										stepClipIndex = UnityEngine.Random.Range(0, passoNeveClip.Count);
									}while(lastStepClipIndex == stepClipIndex);	
								}
								// The index is stored even when the clip below is not played
								// because the source is still busy.
								lastStepClipIndex = stepClipIndex;
								if(audioSource.isPlaying == false && paused == false)
								{
									volumeManager.Randomize(VolumeManager.SoundNames.kratSnowStep);
									audioSource.pitch = originalPitch;
									audioSource.volume = volumeManager.kratVolumes.passoNeve;
									audioSource.clip = passoNeveClip[stepClipIndex];
									audioSource.Play();
								}
							}
							else //se nnao for neve
							{
								//only here we change pitch and volumes of the sounds
								
								int stepClipIndex;
								stepClipIndex = UnityEngine.Random.Range(0,passoNormalClip.Count);
								if (lastStepClipIndex == stepClipIndex && passoNormalClip.Count > 1)
								{
									do
									{
										stepClipIndex = UnityEngine.Random.Range(0, passoNormalClip.Count);
									}while(lastStepClipIndex == stepClipIndex);	
								}
								lastStepClipIndex = stepClipIndex;
								// Because the step is gated on isPlaying, an event clip that is
								// still playing also blocks steps.
								if(audioSource.isPlaying == false && paused == false)
								{
									volumeManager.Randomize(VolumeManager.SoundNames.kratNormalStep);
									audioSource.pitch = originalPitch;
									audioSource.volume = volumeManager.kratVolumes.passoNormal;
									audioSource.clip = passoNormalClip[stepClipIndex];
									audioSource.Play();
								}

								// Water steps use their own source, so they layer over the
								// footstep instead of cutting it. They have no rule against
								// repeating the same clip.
								if(OnWater == true)
								{
									int waterClipIndex;
									waterClipIndex = UnityEngine.Random.Range(0,passoAguaClip.Count);
									if(audioSourceWater.isPlaying == false && paused == false)
									{
										volumeManager.Randomize(VolumeManager.SoundNames.kratWaterStep);
										audioSourceWater.pitch=UnityEngine.Random.Range(minWaterStepPitch,maxWaterStepPitch);
										audioSourceWater.volume = volumeManager.kratVolumes.passoAgua;
										audioSourceWater.clip = passoAguaClip[waterClipIndex];
										audioSourceWater.Play();
									}				
								}// agua
							}//se nnao for neve
	
						}// percorre frames

						//code to determine, every instant, if the collider that belongs to kratsprite.makesound is or not activated with the follow form:
						//sound - activated
						//silence - not activated
						if(audioSource.isPlaying == true)
						{
							// The collider's isActive follows audioSource.isPlaying. This runs
							// once per array entry, and only while a run animation plays with axis
							// input.
							transform.GetComponent<KratSpriteManager>().makeSound.soundCollider.GetComponent<EmittedSound>().isActive = true;
						}
						else
						{
							transform.GetComponent<KratSpriteManager>().makeSound.soundCollider.GetComponent<EmittedSound>().isActive = false;
						}
					}// arrays
				}
			}
			//same as before but in stealth mode
			else if(curAnimation.name == "Walk Side" || curAnimation.name == "Walk Front" || curAnimation.name == "Walk Down" || curAnimation.name == "Walk Back")
			{
				if(cInput.GetAxis("Horizontal") != 0 || cInput.GetAxis("Vertical") != 0)
				{
					// In walk animations only water steps make sound. Off water, isActive goes
					// false once the water source stops.
					foreach(int i in stealthFramesToPlay)
					{
						if(curAnimation.GetCurPosition() == i)
						{


							//Aqui todos os teste do agua

							if(OnWater == true)
							{
								int waterClipIndex;
								waterClipIndex = UnityEngine.Random.Range(0,passoAguaClip.Count);
								if(audioSourceWater.isPlaying == false && paused == false)
								{
									volumeManager.Randomize(VolumeManager.SoundNames.kratWaterStep);
									audioSourceWater.pitch=UnityEngine.Random.Range(minWaterStepPitch,maxWaterStepPitch);
									audioSourceWater.volume = volumeManager.kratVolumes.passoAgua;
									audioSourceWater.clip = passoAguaClip[waterClipIndex];
									audioSourceWater.Play();
								}				
							}

						}
						//Mesmos testes do agua que da nave

						if(audioSourceWater.isPlaying == true)
						{
							// This tracks the water source rather than audioSource, so an event
							// clip on audioSource does not activate the collider here.
							transform.GetComponent<KratSpriteManager>().makeSound.soundCollider.GetComponent<EmittedSound>().isActive = true;
						}
						else
						{
							transform.GetComponent<KratSpriteManager>().makeSound.soundCollider.GetComponent<EmittedSound>().isActive = false;
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// OnWater is read only by the step logic in Update.
	/// </summary>
	void WalkingOnWater()
	{
		OnWater = true;
	}

	void NotOnWater()
	{
		OnWater = false;
	}
	
	/// <summary>
	/// This uses the castleChanging volume and a fixed pitch of 1 instead of originalPitch.
	/// </summary>
	public void M_DieSound()
	{
		audioSource.clip = somMorte;
		audioSource.volume = volumeManager.kratVolumes.castleChanging;
		audioSource.pitch = 1.0f;
		audioSource.Play();
		// The time is set after Play, so playback jumps two seconds into somMorte.
		audioSource.time = 2;
	}
	
	void M_SujeSound()
	{
		// Replacing the clip stops any step that is playing on the shared source.
		audioSource.clip = somSujeira;
		audioSource.volume = volumeManager.kratVolumes.sujeira;
		audioSource.pitch = originalPitch;
		audioSource.Play();
	}
	
	void M_TeleportSound()
	{
		audioSource.clip = somSummoned;
		audioSource.pitch = originalPitch;
		audioSource.volume = volumeManager.kratVolumes.summoned;
		audioSource.Play();
	}
	
	void M_CastleChnagingMagic()
	{
		audioSource.clip = castleChangingMagic;
		audioSource.pitch = originalPitch;
		audioSource.volume = volumeManager.kratVolumes.castleChanging;
		audioSource.Play();
	}
}
