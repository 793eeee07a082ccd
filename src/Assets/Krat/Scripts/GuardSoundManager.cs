/*
 * Plays guard sounds in step with the sprite animation. Each frame it reads the PackedSprite's
 * current animation name and frame. When the frame is in one of the configured frame lists, it
 * picks a random clip and starts it, but only if the audio source is idle. The Guard state decides
 * between run and walk step clips. While OnWater is set, a second source adds water steps.
 * SetVolume picks each volume from the scene's VolumeManager, by guard kind. playSound lets other
 * code cut in with listen or see clips.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class GuardSoundManager : MonoBehaviour 
{
	public List<AudioClip> attack;
	public List<AudioClip> die;
	public List<AudioClip> listen;
	public List<AudioClip> run;
	public List<AudioClip> see;
	public List<AudioClip> talk;
	public List<AudioClip> walk;

	private PackedSprite guardSprite;

	/// <summary>
	/// Carries step, death, attack and listen clips; waterAudioSource carries only water steps, so
	/// a splash can overlap a step.
	/// </summary>
	public AudioSource defaultAudioSource;
	public AudioSource waterAudioSource;

	public List<AudioClip> walkonwater;

	public bool OnWater;

	/// <summary>
	/// Animation frame positions at which a clip may start; for example, walk {2, 4, 6, 8} gives up
	/// to four step sounds per loop.
	/// </summary>
	public int[] attackFramesToPlay = new int[] {2};
	public int[] dieFramesToPlay = new int[] {2};
	public int[] runFramesToPlay = new int[] {2, 4, 6, 8};
	public int[] walkFramesToPlay = new int[] {2, 4, 6, 8};

	private VolumeManager volumeManager;
	// Use this for initialization
	void Start () 
	{
		// The scene must hold an object tagged VolumeManager, or this lookup fails before any
		// sound can be sized.
		volumeManager = GameObject.FindGameObjectWithTag ("VolumeManager").GetComponent<VolumeManager> ();
		guardSprite = GetComponent("PackedSprite") as PackedSprite;
		// Doppler is off, and rolloff spans 10 to 500 units, on both sources alike.
		defaultAudioSource.dopplerLevel = 0f;
		defaultAudioSource.minDistance = 10;
		defaultAudioSource.maxDistance = 500;
		waterAudioSource.dopplerLevel = 0f;
		waterAudioSource.minDistance = 10;
		waterAudioSource.maxDistance = 500;
	}
	
	// Update is called once per frame
	void Update () 
	{
		UVAnimation currentAnim = guardSprite.GetCurAnim();
		
		if (currentAnim != null) 
		{
			// These names must match the ones GuardSpriteManager builds (Walk or Run plus Front,
			// Side or Back).
			if (currentAnim.name == "Run Back" || currentAnim.name == "Run Front" || currentAnim.name == "Run Side" || currentAnim.name == "Walk Back" || currentAnim.name == "Walk Front" || currentAnim.name == "Walk Side") 
			{
				// Pursuit and Search use run clips even while a Walk animation shows; every other
				// state uses walk clips.
				if (GetComponent<Guard>().currentState == global::Guard.States.Pursuit || GetComponent<Guard>().currentState == global::Guard.States.Search) 
				{
					foreach (int frame in runFramesToPlay) 
					{
						// The sprite can stay on one frame for several game frames; the isPlaying
						// check below stops the step from restarting on each of them.
						if (currentAnim.GetCurPosition() == frame) 
						{
							// Random.Range with ints excludes the upper bound, so the index stays
							// within the list; the list needs at least one clip.
							int clipIndex = Random.Range(0, run.Count);
							// IsAnimating keeps steps silent while the sprite is paused on a
							// walking frame.
							if (!defaultAudioSource.isPlaying && guardSprite.IsAnimating())
							{
								defaultAudioSource.clip = run[clipIndex];
								defaultAudioSource.volume = SetVolume ("run");
								defaultAudioSource.Play(); 
							}
							if (OnWater) 
							{
								clipIndex = Random.Range(0, walkonwater.Count);
								if (!waterAudioSource.isPlaying && guardSprite.IsAnimating())
								{
									waterAudioSource.clip = walkonwater[clipIndex];
									waterAudioSource.volume = SetVolume ("walkOnWater");
									waterAudioSource.Play (); 
								}
							}
							
						}
					}

				} 
				else 
				{
					
					foreach (int playframe in walkFramesToPlay) 
					{
						if (currentAnim.GetCurPosition() == playframe) 
						{
							int clipIndex = Random.Range(0, walk.Count);
							if (!defaultAudioSource.isPlaying && guardSprite.IsAnimating())
							{
								defaultAudioSource.clip = walk[clipIndex];
								defaultAudioSource.volume = SetVolume ("walk");
								defaultAudioSource.Play(); 
							}
							if (OnWater) 
							{
								clipIndex = Random.Range(0, walkonwater.Count);
								if (!waterAudioSource.isPlaying && guardSprite.IsAnimating())
								{
									waterAudioSource.clip = walkonwater[clipIndex];
									waterAudioSource.volume = SetVolume ("walkOnWater");
									waterAudioSource.Play (); 
								}
							}
						}
					}
				}
			}
			// Death animations come from doAnimation's "tear", "poison" and "stun" cases; only the
			// frames in dieFramesToPlay trigger a clip.
			if (currentAnim.name == "Teared Back" || currentAnim.name == "Teared Front" || currentAnim.name == "Teared Side" || currentAnim.name == "Poisoned Back" || currentAnim.name == "Poisoned Front" || currentAnim.name == "Poisoned Side") {
				foreach (int dieframe in dieFramesToPlay) {
					if (currentAnim.GetCurPosition() == dieframe) {
						int clipIndex = Random.Range(0, die.Count);
						if (!defaultAudioSource.isPlaying && guardSprite.IsAnimating())
						{
							defaultAudioSource.clip = die[clipIndex];
							defaultAudioSource.volume = SetVolume ("die");
							defaultAudioSource.Play(); 
						}
					}
				}
			}
			if (currentAnim.name == "Attack Back" || currentAnim.name == "Attack Front" || currentAnim.name == "Attack Side") {
				foreach (int attackframe in attackFramesToPlay) {
					if (currentAnim.GetCurPosition() == attackframe) {
						int clipIndex = Random.Range(0, attack.Count);
						if (!defaultAudioSource.isPlaying && guardSprite.IsAnimating())
						{
							defaultAudioSource.clip = attack[clipIndex];
							defaultAudioSource.volume = SetVolume ("attack");
							defaultAudioSource.Play(); 
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Unlike the frame-driven sounds, this stops any playing clip first, so a listen reaction
	/// always cuts in; "listen2" draws from the see list.
	/// </summary>
	public void playSound(string name)
	{
		switch (name)
		{
		case "listen1":
			defaultAudioSource.volume = SetVolume ("listen1");
			defaultAudioSource.Stop();
			defaultAudioSource.clip = listen[Random.Range(0, listen.Count)];
			defaultAudioSource.Play();
			break;
		case "listen2":
			defaultAudioSource.volume = SetVolume ("listen2");
			defaultAudioSource.Stop();
			defaultAudioSource.clip = see[Random.Range(0, see.Count)];
			defaultAudioSource.Play();
			break;
		}
	}

	/// <summary>
	/// Sets the flag that Update reads to add water steps; NotOnWater clears it.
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
	/// The civilian check comes first, so a civilian that also has GambitGuard gets civilian
	/// volumes. Step sounds call Randomize on the VolumeManager before their volume field is read.
	/// Unknown names return 1.
	/// </summary>
	private float SetVolume(string soundName)
	{
		if (GetComponent<Guard> ().isCivilian) 
		{
			switch (soundName) 
			{
				case "listen1":
					return volumeManager.civilVolumes.listen1;
				case "listen2":
					return volumeManager.civilVolumes.listen2;
				case "die":
					return volumeManager.civilVolumes.die;
				case "attack":
					return volumeManager.civilVolumes.attack;
				case "run":
					volumeManager.Randomize(VolumeManager.SoundNames.civilRunStep);
					return volumeManager.civilVolumes.run;
				case "walkOnWater":
					volumeManager.Randomize(VolumeManager.SoundNames.civilWaterStep);
					return volumeManager.civilVolumes.walkOnWater;
				case "walk":
					volumeManager.Randomize(VolumeManager.SoundNames.civilNormalStep);
					return volumeManager.civilVolumes.walk;
				default:
					return 1;
			}
		} 
		else if (GetComponent<GambitGuard> () != null)
		{
			// GambitGuard volumes are the guard volumes times 1.25; for example, a walk volume of
			// 0.8 becomes 1.0.
			switch (soundName) 
			{
			case "listen1":
				return volumeManager.guardVolumes.listen1 * 1.25f;
			case "listen2":
				return volumeManager.guardVolumes.listen2 * 1.25f;
			case "die":
				return volumeManager.guardVolumes.die * 1.25f;
			case "attack":
				return volumeManager.guardVolumes.attack * 1.25f;
			case "run":
				volumeManager.Randomize(VolumeManager.SoundNames.guardRunStep);
				return volumeManager.guardVolumes.run * 1.25f;
			case "walkOnWater":
				volumeManager.Randomize(VolumeManager.SoundNames.guardWaterStep);
				return volumeManager.guardVolumes.walkOnWater * 1.25f;
			case "walk":
				volumeManager.Randomize(VolumeManager.SoundNames.guardNormalStep);
				return volumeManager.guardVolumes.walk * 1.25f;
			default:
				return 1;
			}
		}
		else 
		{
			switch (soundName) 
			{
			case "listen1":
				return volumeManager.guardVolumes.listen1;
			case "listen2":
				return volumeManager.guardVolumes.listen2;
			case "die":
				return volumeManager.guardVolumes.die;
			case "attack":
				return volumeManager.guardVolumes.attack;
			case "run":
				volumeManager.Randomize(VolumeManager.SoundNames.guardRunStep);
				return volumeManager.guardVolumes.run;
			case "walkOnWater":
				volumeManager.Randomize(VolumeManager.SoundNames.guardWaterStep);
				return volumeManager.guardVolumes.walkOnWater;
			case "walk":
				volumeManager.Randomize(VolumeManager.SoundNames.guardNormalStep);
				return volumeManager.guardVolumes.walk;
			default:
				return 1;
			}
		}
	}
}
