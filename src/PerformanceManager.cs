/*
 * Disables scene features and camera effects to match a performance setting derived from Unity's
 * quality level. Awake captures that setting once, and Update keeps forcing the quality level back
 * to it. Point lights, particle emission and Guard components are switched off when their public
 * toggles are set. This happens on each level load, and also from Update whenever the matching
 * private flag is still false. Per-setting camera effects are applied only on level load.
 */
using UnityEngine;


public class PerformanceManager : MonoBehaviour
{
	#region Enums
	/// <summary>
	/// Full, Fair and Fast pair with quality levels 0, 1 and 2 through the two utility methods;
	/// Error stands for any other level and maps back to 3.
	/// </summary>
	public enum PerformanceSettings
	{
		Fast,
		Fair,
		Full,
		Error
	}
	#endregion

	#region Members
	// Settings
	public PerformanceSettings currentPerformanceSetting;
	public bool removeOffAllPointLights = false;
	/// <summary>
	/// Each private ...Removed flag records whether its pass has run for the current scene; they
	/// start false, so the first Update runs the passes in the starting scene, and OnLevelWasLoaded
	/// clears them before redoing the passes.
	/// </summary>
	private bool allLightsRemoved = false;
	public bool removeOffAllParticleSystems = false;
	private bool allParticlesRemoved = false;
	public bool noAI = false;
	private bool allAIRemoved = false;
	public bool activateFilters = false;
	public GameObject effectCamera;
	public GameObject fisheyeCamera;
	#endregion

	#region Startup
	void Awake()
	{
		// Captured only here; later quality changes are reverted by Update rather than adopted.
		currentPerformanceSetting = GetPerformanceSetting();
	}
	void OnLevelWasLoaded(int level)
	{
		allLightsRemoved = false;
		allParticlesRemoved = false;
		allAIRemoved = false;

		if (removeOffAllPointLights == true)
		{
			Light[] allLights = FindObjectsOfType(typeof(Light)) as Light[];
			foreach(Light light in allLights)
			{
				if (light.type == LightType.Point)
				{
					light.enabled = false;
				}
			}
			allLightsRemoved = true;
		}
		if (removeOffAllParticleSystems == true)
		{
			ParticleSystem[] allParticleSystems = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
			ParticleEmitter[] allParticleEmitters = FindObjectsOfType(typeof(ParticleEmitter)) as ParticleEmitter[];
			foreach(ParticleSystem particleSystem in allParticleSystems)
			{
				particleSystem.enableEmission = false;
			}
			foreach(ParticleEmitter particleEmitter in allParticleEmitters)
			{
				particleEmitter.enabled = false;
			}
			allParticlesRemoved = true;
		}
		if (noAI == true)
		{
			Guard[] allGuards = FindObjectsOfType(typeof(Guard)) as Guard[];
			foreach(Guard guard in allGuards)
			{
				guard.enabled = false;
			}
			allAIRemoved = true;
		}

		// effectCamera must be assigned with both components when the setting is Fast or Fair;
		// Full and Error leave the effects untouched.
		if (currentPerformanceSetting == PerformanceSettings.Fast)
		{
			effectCamera.GetComponent<Vignetting>().enabled = false;
			effectCamera.GetComponent<BloomAndLensFlares>().enabled = false;
		}
		else if (currentPerformanceSetting == PerformanceSettings.Fair)
		{
			effectCamera.GetComponent<BloomAndLensFlares>().enabled = false;
		}
	}
	#endregion

	#region Update
	void Update()
	{
		// Example: stored Fair, quality level changed to 0, GetPerformanceSetting returns Full,
		// which differs, so level 1 is set back; the stored setting itself is never changed here.
		if (currentPerformanceSetting != GetPerformanceSetting())
		{
				QualitySettings.SetQualityLevel(GetPerformanceQualityLevel());			
		}
		// Each pass below runs at most once until a level load resets its flag.
		if (allParticlesRemoved == false && removeOffAllParticleSystems == true)
		{
			ParticleSystem[] allParticleSystems = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];
			ParticleEmitter[] allParticleEmitters = FindObjectsOfType(typeof(ParticleEmitter)) as ParticleEmitter[];
			foreach(ParticleSystem particleSystem in allParticleSystems)
			{
				particleSystem.enableEmission = false;
			}
			foreach(ParticleEmitter particleEmitter in allParticleEmitters)
			{
				particleEmitter.enabled = false;
			}
			allParticlesRemoved = true;
		}

		if (allLightsRemoved == false && removeOffAllPointLights == true)
		{
			Light[] allLights = FindObjectsOfType(typeof(Light)) as Light[];
			foreach(Light light in allLights)
			{
				if (light.type == LightType.Point)
				{
					light.enabled = false;
				}
			}
			allLightsRemoved = true;
		}

		if (allAIRemoved == false && noAI == true)
		{
			Guard[] allGuards = FindObjectsOfType(typeof(Guard)) as Guard[];
			foreach(Guard guard in allGuards)
			{
				guard.enabled = false;
			}
			allAIRemoved = true;
		}
	}
	#endregion

	#region Utility
	private PerformanceSettings GetPerformanceSetting()
	{
		if (QualitySettings.GetQualityLevel() == 0)
		{
			return PerformanceSettings.Full;
		}
		else if (QualitySettings.GetQualityLevel() == 1)
		{
			return PerformanceSettings.Fair;
		}
		else if (QualitySettings.GetQualityLevel() == 2)
		{
			return PerformanceSettings.Fast;
		}
		else
		{
			return PerformanceSettings.Error;
		}
	}
	private int GetPerformanceQualityLevel()
	{
		if (currentPerformanceSetting == PerformanceSettings.Fast)
		{
			return 2;
		}
		else if (currentPerformanceSetting == PerformanceSettings.Fair)
		{
			return 1;
		}
		else if (currentPerformanceSetting == PerformanceSettings.Full)
		{
			return 0;
		}
		return 3; // Error
	}
	#endregion
}
