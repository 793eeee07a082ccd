/*
 * Drives this object's PackedSprite poses, pipe and breath smoke, teleport effects and visibility.
 * Each pose method plays one animation and puts the legacy pipeSmoke at a fixed local offset. When
 * useNewParticleSystem is set, SetPipeSmokePosition also walks pipeSystem through timed points for
 * that pose. Teleport flips visible while firing either the two ParticleSystems or the four legacy
 * emitters. checkVisibility then applies visible to the renderer, shadow, smoke and light.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Sahir : MonoBehaviour {
		
	public ParticleEmitter pipeSmoke;
	public ParticleEmitter breathSmoke;
	
	public ParticleSystem pipeSystem;
	public ParticleSystem breathSystem;
	
	/// <summary>
	/// Its inspector value sets the starting state in Start; Teleport and TeleportInFreaked change
	/// it afterwards.
	/// </summary>
	public bool visible;
	public ParticleEmitter teleportEmitter1;
	public ParticleEmitter teleportEmitter2;
	public ParticleEmitter teleportEmitter3;
	public ParticleEmitter teleportEmitter4;
	
	public ParticleSystem teleportSystem1;
	public ParticleSystem teleportSystem2;
	
	public GameObject sahirShadow;
	public Vector3 sahirShadowPosition;
	
	public GameObject sahirBalloon;
	public Vector3 sahirBalloonPosition;
	
	public GameObject sahirLight;
	
	AudioSource audioSource;
	public AudioClip teleportSound;

	VolumeManager volumeManager;

	/// <summary>
	/// Set after the first Update, so the starting pose is chosen once.
	/// </summary>
	bool defaultAnimSetUp;

	public bool useNewParticleSystem;

	//Used to move the pipe smoke particle when the new system is being used
	public List<PipeSmokePosition> pipeSmokePositions;
	/// <summary>
	/// Matched by exact name in SetPipeSmokePosition. Each point's delay is counted from the
	/// previous point, not from the start.
	/// </summary>
	[Serializable]
	public class PipeSmokePosition
	{
		public string name;
		public List<PositionPoints> positionPoints;
		[Serializable]
		public class PositionPoints
		{
			public Vector3 position;
			public float delay;
		}
	}

	void Start () 
	{
		volumeManager = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>();
		
		audioSource = GetComponent<AudioSource>();
		
		checkVisibility();

		// pipeSystem is simulated and started here whatever useNewParticleSystem is set to; the
		// pose methods then switch its emission.
		pipeSystem.Simulate(0.0001f,true); 
		pipeSystem.Play(true);
	}
	
	void Update () 
	{
		if(!defaultAnimSetUp)
		{
			// Scene 0_FARID starts on Read; every other scene starts on Idle.
			if(Application.loadedLevelName == "0_FARID")
				Read();
			else 
				BeIdle();
			defaultAnimSetUp = true;
		}
		
	}
	
	void BeIdle()
	{
		GetComponent<PackedSprite>().DoAnim("Idle");
		breathSmoke.emit = false;
		// The legacy pipeSmoke gets this fixed offset even when the new system is in use; only
		// pipeSystem follows the named point list.
		pipeSmoke.transform.localPosition =  new Vector3(-3.5f, 0.5f, 1.6f);
		SetPipeSmokePosition("Idle");
		pipeSystem.enableEmission = false;
	}
		
	void BeSmoke()
	{
		GetComponent<PackedSprite>().DoAnim("PipeIn");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("PipeIn");
		// Emission is turned on only in PipeIn and Pipe, and off in Idle, PipeOut and SmokeOut.
		// Every other pose leaves it as it was.
		pipeSystem.enableEmission = true;
	}
	void BeSmoking()
	{
		GetComponent<PackedSprite>().DoAnim("Pipe");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Pipe");
		pipeSystem.enableEmission = true;
	}
	void BeSmokeOut()
	{
		GetComponent<PackedSprite>().DoAnim("PipeOut");
		pipeSmoke.transform.localPosition =  new Vector3(-3.8f, 0.5f, 1.65f);
		SetPipeSmokePosition("PipeOut");
		pipeSystem.enableEmission = false;
	}
	void BeBreathPipe()
	{
		// Reuses the PipeOut smoke points. The breath plays through breathSystem or the legacy
		// emitter, depending on the flag.
		GetComponent<PackedSprite>().DoAnim("SmokeOut");
		if(useNewParticleSystem)
			breathSystem.Play();	
		else
			breathSmoke.emit = true;
		pipeSmoke.transform.localPosition =  new Vector3(-3.8f, 0.5f, 1.65f);
		SetPipeSmokePosition("PipeOut");
		pipeSystem.enableEmission = false;
	}
	void  BeMesure1()
	{
		GetComponent<PackedSprite>().DoAnim("Mesure1");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Mesure1");
	}
	void  BeMesure2()
	{
		GetComponent<PackedSprite>().DoAnim("Mesure2");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Mesure2");
	}
	void BeMesureOut()
	{
		GetComponent<PackedSprite>().DoAnim("MesureOut");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("MesureOut");
	}
	void BeTeleportIn()
	{
		GetComponent<PackedSprite>().DoAnim("TeleportIn");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("TeleportIn");
	}
	void BeTeleportOut()
	{
		GetComponent<PackedSprite>().DoAnim("TeleportOut");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("TeleportOut");
	}	
	void BeStare()
	{
		GetComponent<PackedSprite>().DoAnim("Stare");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Stare");
	}
	void BeLookL()
	{
		GetComponent<PackedSprite>().DoAnim("LookL");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("LookL");
	}
	void BeLookR()
	{
		GetComponent<PackedSprite>().DoAnim("LookR");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("LookR");
	}
	void BeThinkLIn()
	{
		GetComponent<PackedSprite>().DoAnim("ThinkLIn");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("ThinkLIn");
	}
	void BeThinkLOut()
	{
		GetComponent<PackedSprite>().DoAnim("ThinkLOut");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("ThinkLOut");
	}
	void BeGesture1()
	{
		GetComponent<PackedSprite>().DoAnim("Gesture1");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Gesture1");
	}
	
	void BeDismiss()
	{
		GetComponent<PackedSprite>().DoAnim("Dismiss");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Dismiss");
	}
	void BeGesture2()
	{
		GetComponent<PackedSprite>().DoAnim("Gesture2");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Gesture2");
	}
	void BeGesture3()
	{
		GetComponent<PackedSprite>().DoAnim("Gesture3");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Gesture3");
	}
	void BeCrossIn()
	{
		GetComponent<PackedSprite>().DoAnim("CrossIn");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("CrossIn");
	}
	void BeCrossOut()
	{
		GetComponent<PackedSprite>().DoAnim("CrossOut");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("CrossOut");
	}
	void MoveShadow()
	{
		Debug.Log("Should move the shadow and shit.");
		// djiinCutsceneLevel is set to 1 before the shadow starts to slide.
		GameObject.Find("OverLord").GetComponent<GameManager2>().djiinCutsceneLevel = 1;
		StartCoroutine(TranslateShadow());
		
	}
	void MoveBaloon()
	{
		sahirBalloon.GetComponent<FollowTransform>().enabled = false;
		sahirBalloon.transform.localPosition = sahirBalloonPosition;
	}
	IEnumerator TranslateShadow()
	{
		yield return new WaitForSeconds(0.8f);
		// Only x and z move toward sahirShadowPosition; y stays where it is. The loop ends once
		// the shadow is within 0.01 units.
		while(Vector3.Distance(sahirShadow.transform.localPosition, new Vector3(sahirShadowPosition.x, sahirShadow.transform.localPosition.y, sahirShadowPosition.z)) > 0.01f)
		{
			
			// Each frame closes a share of the remaining gap, so the motion slows near the end.
			// For example, at 60 fps deltaTime*2 is about 3.3% per frame.
			sahirShadow.transform.localPosition =  new Vector3 (Mathf.Lerp(sahirShadow.transform.localPosition.x, sahirShadowPosition.x ,
			      Time.deltaTime * 2), sahirShadow.transform.localPosition.y, Mathf.Lerp(sahirShadow.transform.localPosition.z, sahirShadowPosition.z ,Time.deltaTime*2));
			yield return null;
		}
		
	}
	void FreakOut01()
	{
		
		GetComponent<PackedSprite>().DoAnim("FreakOut01");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("FreakOut01");
	}
	void FreakOut02()
	{
		GetComponent<PackedSprite>().DoAnim("FreakOut02");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("FreakOut02");
	}
	void FreakLoop01()
	{
		GetComponent<PackedSprite>().DoAnim("FreakLoop01");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("FreakLoop01");
	}
	void FreakLoop02()
	{
		GetComponent<PackedSprite>().DoAnim("FreakLoop02");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("FreakLoop02");
	}
	void Read()
	{
		GetComponent<PackedSprite>().DoAnim("Read");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Read");
	}
	void PipeDrop()
	{
		GetComponent<PackedSprite>().DoAnim("PipeDrop");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("PipeDrop");
	}
	
	void Hesitate()
	{
		GetComponent<PackedSprite>().DoAnim("Hesitate");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Hesitate");
	}	
	
	void Intimidate()
	{
		GetComponent<PackedSprite>().DoAnim("Intimidate");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Intimidate");
	}
	void Coxinha()
	{
		GetComponent<PackedSprite>().DoAnim("Coxinha");
		breathSmoke.emit = false;
		pipeSmoke.transform.localPosition =  new Vector3(-2.75f, 0.5f, 1.8f);
		SetPipeSmokePosition("Coxinha");
	}
	
	IEnumerator TeleportInFreaked()
	{
		// pipeBroken is shown only if such a child exists.
		if(transform.FindChild("pipeBroken") != null)
			   transform.FindChild("pipeBroken").gameObject.SetActive(true);
		
		audioSource.volume = volumeManager.sahirVolumes.teleportSound;		
		audioSource.clip = teleportSound;
		// The clip starts only when the source is idle and enabled.
		if(!audioSource.isPlaying && audioSource.enabled)
			audioSource.Play();
		

		GetComponent<PackedSprite>().DoAnim("TeleportInFreaked");
		
		// The effects start 0.5 s into the animation and the legacy emitters run for 0.2 s. The
		// object is then hidden, and the ParticleSystems are not stopped here.
		yield return new  WaitForSeconds(0.5f);
		
		if (useNewParticleSystem) 
		{
			teleportSystem1.Play();
		
			teleportSystem2.Play();
		} 
		else 
		{
			teleportEmitter1.emit = true;
			teleportEmitter2.emit = true;
			teleportEmitter3.emit = true;
			teleportEmitter4.emit = true;
		}
		
		
		
		yield return new  WaitForSeconds(0.2f);
		
		if (useNewParticleSystem) 
		{
		
		} 
		else 
		{
			teleportEmitter1.emit = false;
			teleportEmitter2.emit = false;
			teleportEmitter3.emit = false;
			teleportEmitter4.emit = false;
		}

		visible = false;
		checkVisibility();
	}
	
	/// <summary>
	/// Toggles presence: a hidden object appears and a visible one vanishes.
	/// </summary>
	void M_Activate()
	{
		StartCoroutine(Teleport());
	}
	IEnumerator Teleport()
	{
		audioSource.volume = volumeManager.sahirVolumes.teleportSound;		
		audioSource.clip = teleportSound;
		if(!audioSource.isPlaying && audioSource.enabled)
			audioSource.Play();
		
		// Appear path: the effects play first, then visible is set and TeleportOut plays on the
		// shown sprite. The new systems wait 0.5 s; the legacy emitters emit for 0.2 s.
		if(!visible)
		{		
		

			if (useNewParticleSystem) 
			{
				teleportSystem1.Play();
				
				teleportSystem2.Play();

				yield return new WaitForSeconds (0.5f);
			} 
			else 
			{
				teleportEmitter1.emit = true;
				teleportEmitter2.emit = true;
				teleportEmitter3.emit = true;
				teleportEmitter4.emit = true;
				
				yield return new WaitForSeconds (0.2f);
				
				teleportEmitter1.emit = false;
				teleportEmitter2.emit = false;
				teleportEmitter3.emit = false;
				teleportEmitter4.emit = false;
			}


			visible = true;
			checkVisibility();
		
			GetComponent<PackedSprite>().DoAnim("TeleportOut");
		}
		
		else
		{

			// Vanish path: with the new systems, the object hides 0.2 s after they fire. With
			// legacy emitters, emission starts at 0.5 s and lasts 0.2 s, so the object hides at
			// 0.7 s.
			GetComponent<PackedSprite>().DoAnim("TeleportIn");

			if (useNewParticleSystem) 
			{
				teleportSystem1.Play();
				
				teleportSystem2.Play();

				yield return new  WaitForSeconds(0.2f);
			} 
			else 
			{
				yield return new  WaitForSeconds(0.5f);
			
			
				teleportEmitter1.emit = true;
				teleportEmitter2.emit = true;
				teleportEmitter3.emit = true;
				teleportEmitter4.emit = true;
				
				yield return new  WaitForSeconds(0.2f);
				
				teleportEmitter1.emit = false;
				teleportEmitter2.emit = false;
				teleportEmitter3.emit = false;
				teleportEmitter4.emit = false;
			}

			visible = false;
			checkVisibility();
		}
	}

	/// <summary>
	/// Uses the first Light found on this object or its children. Hiding also clears pipeSmoke's
	/// live particles.
	/// </summary>
	void checkVisibility()
	{
		if(visible)
		{
			GetComponent<MeshRenderer>().enabled = true;
			sahirShadow.SetActive(true);
			pipeSmoke.enabled = true;
			breathSmoke.enabled = true;

			GetComponentInChildren<Light>().enabled = true;

			if(useNewParticleSystem)
			{
				// Showing restarts pipeSystem with emission off, so no pipe smoke appears until a
				// pose turns emission on.
				pipeSystem.enableEmission = false;
				pipeSystem.Play();
			}
		}
		
		else
		{
			GetComponent<MeshRenderer>().enabled = false;
			sahirShadow.SetActive(false);
			
			 pipeSmoke.ClearParticles();
			pipeSmoke.enabled = false;
			breathSmoke.enabled = false;

			GetComponentInChildren<Light>().enabled = false;
			
			if(useNewParticleSystem)
			{
				pipeSystem.enableEmission = false;
			}
		}

	}

	void SetPipeSmokePosition(string name)
	{
		// Stops the earlier point walk by name; this works because MoveParticle is started by name
		// too. Without the new system, the smoke is not moved further.
		StopCoroutine("MoveParticle");
		if(useNewParticleSystem)
		{
			foreach (PipeSmokePosition pipeSmokePosition in pipeSmokePositions) 
			{
			
				if(pipeSmokePosition.name == name)
				{
				
					// Every entry with a matching name starts its own walk, so duplicate names run
					// at the same time.
					StartCoroutine("MoveParticle", pipeSmokePosition);
				}

			}
		}
	}

	IEnumerator MoveParticle(PipeSmokePosition pipeSmokePosition)
	{
		
		foreach (PipeSmokePosition.PositionPoints pp in pipeSmokePosition.positionPoints) 
		{
			// The delays add up: points with delays 0.5 and 1 move the smoke at 0.5 s and 1.5 s
			// after the call.
			yield return new WaitForSeconds (pp.delay);

			pipeSystem.transform.localPosition = pp.position;

		}	
		
	}







}
