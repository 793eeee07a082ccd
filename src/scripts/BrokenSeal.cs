/*
 * Runs a seal's fade, light and sound sequence. Start records the authored alpha of the seal, its
 * choron material and three halo materials, then hides them all. Later handlers fade them back in
 * with coroutines. Each FadeInChoron run sets startOsc when it finishes, and from then on Update
 * keeps that alpha oscillating along sealOscilationCurve; DeactivateChoron clears those flags
 * before fading out, so the two never write the same alpha. Chorons 1 to 3 also fade in a matching
 * audio source, and Update separately spawns splash prefabs timed to Sahir's PipeDrop animation
 * frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BrokenSeal : MonoBehaviour 
{
	/// <summary>
	/// Target alpha for FadeInSeal, read from this object's own material in Start; currSealAlpha
	/// starts at 0 and climbs toward it.
	/// </summary>
	private float finalSealAlpha;
	private float currSealAlpha;
	public float fadeInTime = 1.0f;
	public float fadeOutTime = 1.0f;
	public float fadeInLightsTime = 1.0f;
	public AnimationCurve fadeInCurve;
	public AnimationCurve fadeOutCurve;
	public AnimationCurve fadeInLightsCurve;
	public GameObject sealChoron;
	public GameObject sealChoronHalo;
	public AnimationCurve sealOscilationCurve;
	/// <summary>
	/// Authored alphas: index 0 is the choron material and 1 to 3 are halo materials 0 to 2, so a
	/// fade coroutine id k above 0 maps to halo material k-1.
	/// </summary>
	private float[] maxAlpha;
	/// <summary>
	/// Per-id flag set when FadeInChoron(id) completes; while it is true, Update owns that
	/// material's alpha.
	/// </summary>
	bool[] startOsc;
	private Material tempMat;
	public AnimationCurve fadeInVolumeCurve;
	public float volumeFadeTime = 2.0f;
	public AudioSource[] hdcAudioSources;
	public VolumeManager volumeManagerReference;
	public AudioSource shattersAudioSource;
	public NPCBalloonSpriteTalk faridBalloonReference;
	public List<AudioClip> affraidClips;
	public Sahir sahirReference;
	public AudioClip affraidTeleport;

	// STEALTH
	public GameObject SplashPrefab;
	public GameObject SplashPrefabStealth;
	/// <summary>
	/// Step index of the PipeDrop splash sequence, running from 0 to 5; nothing here resets it, so
	/// the sequence plays once per instance unless it is set from outside.
	/// </summary>
	public int splashCounter;
	public int currFrame;
	public string currAnim;
	
	// Use this for initialization
	void Start () 
	{
		volumeManagerReference = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>();

		// Replaces whatever the inspector held; entry k pairs with finalVolumes[k] and
		// residualVolumes[k] in the volume coroutines.
		hdcAudioSources = new AudioSource[3];
		hdcAudioSources[0] = GameObject.Find ("KratSoundChorun1").GetComponent<AudioSource>();
		hdcAudioSources[1] = GameObject.Find ("KratSoundChorun2").GetComponent<AudioSource>();
		hdcAudioSources[2] = GameObject.Find ("KratSoundChorun3").GetComponent<AudioSource>();

		startOsc = new bool[4];
		maxAlpha = new float[4];
		maxAlpha[0] = sealChoron.renderer.material.GetColor("_TintColor").a;
		for(int i = 0; i < 3; i++)
		{
			maxAlpha[i+1] = sealChoronHalo.renderer.materials[i].GetColor("_TintColor").a;
		}

		finalSealAlpha = renderer.material.GetColor("_TintColor").a;
		
		// Hide the seal and every choron and halo material by zeroing alpha while keeping RGB; the
		// alphas recorded above are the only copy of the authored values.
		renderer.material.SetColor("_TintColor",new Color(renderer.material.GetColor("_TintColor").r,
		                                                  renderer.material.GetColor("_TintColor").g,
		                                                  renderer.material.GetColor("_TintColor").b,
		                                                  0.0f));
	
		foreach(Material _material in sealChoron.renderer.materials)
		{
			_material.SetColor("_TintColor",new Color(_material.GetColor("_TintColor").r,
			                                                  _material.GetColor("_TintColor").g,
			                                                  _material.GetColor("_TintColor").b,
			                                                  0.0f));
		}
		
		foreach(Material _material in sealChoronHalo.renderer.materials)
		{
			_material.SetColor("_TintColor",new Color(_material.GetColor("_TintColor").r,
			                                                  _material.GetColor("_TintColor").g,
			                                                  _material.GetColor("_TintColor").b,
			                                                  0.0f));
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// STEALTH
		if(sahirReference.GetComponent<PackedSprite>().IsAnimating())
		{
			// When Sahir is not animating, these keep their last values, so the checks below keep
			// running on the stale name and frame.
			currAnim = sahirReference.GetComponent<PackedSprite>().GetCurAnim().name;
			currFrame = sahirReference.GetComponent<PackedSprite>().GetCurAnim().GetCurPosition();
		}
		
		if(currAnim == "PipeDrop")
		{
			// Each step waits for a frame threshold (5, 7, 9, 11, 15), spawns at fixed points and
			// advances the counter. Because the branches are else-if, at most one step fires per
			// frame, so if the frame jumps from 4 to 12, steps 0 to 3 fire on four successive
			// Updates.
			if(splashCounter == 0)
			{
				if(currFrame>=5)
				{
					splashCounter++;
					Instantiate(SplashPrefabStealth, new Vector3(9.2f, 0.0f, -5.5f), Quaternion.identity);
				}
			}
			else if(splashCounter == 1)
			{
				if(currFrame>=7)
				{
					splashCounter++;
					Instantiate(SplashPrefabStealth, new Vector3(6.4f, 0.0f, -5.5f), Quaternion.identity);
					Instantiate(SplashPrefabStealth, new Vector3(10.8f, 0.0f, -5.2f), Quaternion.identity);
				}
			}
			else if(splashCounter == 2)
			{
				if(currFrame>=9)
				{
					splashCounter++;
					Instantiate(SplashPrefabStealth, new Vector3(9.8f, 0.0f, -5.5f), Quaternion.identity);
				}
			}
			else if(splashCounter == 3)
			{
				if(currFrame>=11)
				{
					splashCounter++;
					Instantiate(SplashPrefabStealth, new Vector3(10.8f, 0.0f, -5.2f), Quaternion.identity);
				}
			}
			else if(splashCounter == 4)
			{
				if(currFrame>=15)
				{
					splashCounter++;
					Instantiate(SplashPrefabStealth, new Vector3(6.4f, 0.0f, -6.15f), Quaternion.identity);
				}
			}
		}
		
		// Oscillation is driven by absolute Time.time, so all oscillating materials share one
		// phase, each scaled by its own authored alpha; e.g. curve value 0.5 with maxAlpha 0.8
		// gives alpha 0.4.
		if(startOsc[0])
		{
			tempMat = sealChoron.renderer.material;
			tempMat.SetColor("_TintColor",new Color(tempMat.GetColor("_TintColor").r,
			                                          tempMat.GetColor("_TintColor").g,
			                                          tempMat.GetColor("_TintColor").b,
			                                          sealOscilationCurve.Evaluate(Time.time) * maxAlpha[0]));
		}

		for(int i = 1; i < 3; i++)
		{
			if(startOsc[i])
			{
				tempMat = sealChoronHalo.renderer.materials[i-1];
				tempMat.SetColor("_TintColor",new Color(tempMat.GetColor("_TintColor").r,
				                                          tempMat.GetColor("_TintColor").g,
				                                          tempMat.GetColor("_TintColor").b,
				                                          sealOscilationCurve.Evaluate(Time.time) * maxAlpha[i]));				
			}
		}
	}

	void Break()
	{
		// Starts the shatter sound and all three choron sources together, at whatever volumes they
		// currently hold.
		shattersAudioSource.Play();
		hdcAudioSources[0].Play ();
		hdcAudioSources[1].Play ();
		hdcAudioSources[2].Play ();
		
		GetComponent<PackedSprite> ().DoAnim ("Break");
	}

	void ActivateChoron1()
	{
		StartCoroutine(FadeInChoron(0));
		StartCoroutine(FadeInVolume(0));
		sahirReference.teleportSound = affraidTeleport;
	}
	
	void ActivateChoron2()
	{
		StartCoroutine(FadeInChoron(1));
		StartCoroutine(FadeInVolume(1));
		faridBalloonReference.FalaNPCAudioclip = affraidClips;
	}

	void ActivateChoron3()
	{
		StartCoroutine(FadeInChoron(2));
		StartCoroutine(FadeInVolume(2));
	}

	void ActivateChoron4()
	{
		// Id 3 fades halo material 2; no volume fade follows because hdcAudioSources holds only
		// three entries.
		StartCoroutine(FadeInChoron (3));

		GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<KratDirtFeedback>().ActivateChoron();
		StartCoroutine(FadeOnLights());
	}

	void DeactivateChoron()
	{
		// The residual fade blends from finalVolumes, so it assumes the fade-ins have already
		// reached those volumes.
		StartCoroutine(FadeVolumeToResidual());

		// Flags are cleared before the fade-outs start so that Update stops rewriting these alphas
		// with the oscillation value; otherwise both would set the same material every frame.
		startOsc[0] = false;
		startOsc[1] = false;
		startOsc[2] = false;
		startOsc[3] = false;

		StartCoroutine(FadeOutSeal(0));
		StartCoroutine(FadeOutSeal(1));
		StartCoroutine(FadeOutSeal(2));
		StartCoroutine(FadeOutSeal(3));
	}

	void Appear()
	{
		StartCoroutine(FadeInSeal());
	}

	IEnumerator FadeInSeal()
	{
		float startTime = Time.time;
		// currSealAlpha is never reset, so Appear after a finished fade exits at once; the loop
		// ends only when fadeInCurve times finalSealAlpha reaches finalSealAlpha, that is, when
		// the curve reaches 1.
		while(currSealAlpha < finalSealAlpha)
		{
			// E.g. fadeInTime 1 with 0.5 s elapsed gives 0.5; the value is not clamped, so it
			// keeps growing past 1 until the loop ends.
			float currPercentage = (Time.time - startTime)/fadeInTime;
			currSealAlpha = fadeInCurve.Evaluate(currPercentage) * finalSealAlpha;
			renderer.material.SetColor("_TintColor",new Color(renderer.material.GetColor("_TintColor").r,
	                                                  renderer.material.GetColor("_TintColor").g,
	                                                  renderer.material.GetColor("_TintColor").b,
	                                                  currSealAlpha));
			yield return null;
		}
	}

	IEnumerator FadeOutSeal(int id)
	{
		Material mat;
		if(id == 0)
		{
			mat = sealChoron.renderer.material;
		}
		else
		{
			mat = sealChoronHalo.renderer.materials[id-1];
		}

		float startTime = Time.time;
		// Starts at the authored alpha and loops until fadeOutCurve times maxAlpha[id] drops to 0
		// or below, so the curve must reach 0; a zero maxAlpha exits at once.
		float currAlpha = maxAlpha[id];
		while(currAlpha > 0.0f)
		{
			float currPercentage = (Time.time - startTime)/fadeOutTime;
			currAlpha = fadeOutCurve.Evaluate(currPercentage) * maxAlpha[id];
			mat.SetColor("_TintColor",new Color(mat.GetColor("_TintColor").r,
                                                          mat.GetColor("_TintColor").g,
                                                          mat.GetColor("_TintColor").b,
                                                          currAlpha));
			yield return null;
		}
	}
	
	IEnumerator FadeInChoron(int id)
	{
		Material mat;
		if(id == 0)
		{
			mat = sealChoron.renderer.material;
		}
		else
		{
			mat = sealChoronHalo.renderer.materials[id-1];
		}
		
		float startTime = Time.time;
		float currAlpha = 0.0f;
		// Exits when the curve value reaches 1; with maxAlpha 0 it exits at once, and oscillation
		// starts immediately.
		while(currAlpha < maxAlpha[id])
		{
			float currPercentage = (Time.time - startTime)/fadeInTime;
			currAlpha = fadeInCurve.Evaluate(currPercentage) * maxAlpha[id];
			mat.SetColor("_TintColor",new Color(mat.GetColor("_TintColor").r,
			                                          mat.GetColor("_TintColor").g,
			                                          mat.GetColor("_TintColor").b,
			                                          currAlpha));
			yield return null;
		}
		// Only now does Update take over this material, so oscillation never fights the fade-in.
		startOsc[id] = true;
	}

	IEnumerator FadeOnLights()
	{
		float startTime = Time.time;
		Light light1 = GameObject.Find("shineLightChoron1").GetComponent<Light>();
		Light light2 = GameObject.Find("shineLightChoron2").GetComponent<Light>();
		float currentIntensity = 0.0f;
		// Both lights fade to light1's authored intensity; light2's own starting value is
		// overwritten and unused.
		float finalIntensity = light1.intensity;
		light1.intensity = 0.0f;
		light2.intensity = 0.0f;
		light1.enabled = true;
		light2.enabled = true;
		while(currentIntensity < finalIntensity)
		{
			float currPercentage = (Time.time - startTime)/fadeInLightsTime;
			currentIntensity = fadeInLightsCurve.Evaluate(currPercentage) * finalIntensity;
			light1.intensity = currentIntensity;
			light2.intensity = currentIntensity;
			yield return null;
		}
	}

	IEnumerator FadeInVolume(int id)
	{
		float startTime = Time.time;
		float currPercentage = 0.0f;
		while(currPercentage < 1.0f)
		{
			// The percentage is computed before it is used, so the last pass evaluates at 1 or
			// above; e.g. volumeFadeTime 2 with 1 s elapsed evaluates the curve at 0.5 and
			// multiplies by finalVolumes[id].
			currPercentage = (Time.time - startTime)/volumeFadeTime;
			float currVolume = fadeInVolumeCurve.Evaluate(currPercentage) * 
				volumeManagerReference.kratVolumes.choronSounds.finalVolumes[id];
			hdcAudioSources[id].volume = currVolume;
			yield return null;
		}
	}

	IEnumerator FadeVolumeToResidual()
	{
		float startTime = Time.time;
		float currPercentage = 0.0f;
		while(currPercentage < 1.0f)
		{
			currPercentage = (Time.time - startTime)/volumeFadeTime;
			// Reuses fadeInVolumeCurve as a blend weight from final to residual volume; e.g. final
			// 0.8, residual 0.2 and curve 0.5 give 0.8 + 0.5 × (0.2 - 0.8) = 0.5.
			float currVolumeIncr = fadeInVolumeCurve.Evaluate(currPercentage) * 
				(volumeManagerReference.kratVolumes.choronSounds.residualVolumes[0] - volumeManagerReference.kratVolumes.choronSounds.finalVolumes[0]);
			hdcAudioSources[0].volume = volumeManagerReference.kratVolumes.choronSounds.finalVolumes[0] + currVolumeIncr;
			currVolumeIncr = fadeInVolumeCurve.Evaluate(currPercentage) * 
				(volumeManagerReference.kratVolumes.choronSounds.residualVolumes[1] - volumeManagerReference.kratVolumes.choronSounds.finalVolumes[1]);
			hdcAudioSources[1].volume = volumeManagerReference.kratVolumes.choronSounds.finalVolumes[1] + currVolumeIncr;
			currVolumeIncr = fadeInVolumeCurve.Evaluate(currPercentage) * 
				(volumeManagerReference.kratVolumes.choronSounds.residualVolumes[2] - volumeManagerReference.kratVolumes.choronSounds.finalVolumes[2]);
			hdcAudioSources[2].volume = volumeManagerReference.kratVolumes.choronSounds.finalVolumes[2] + currVolumeIncr;
			yield return null;
		}
	}
}
