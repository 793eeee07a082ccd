/*
 * Dims scene lights while the player is in stealth and marks chosen objects with investigation
 * lights. On level load it snapshots every Light's starting intensity and range. It then attaches
 * an InvestigateLight to each object whose tag category is switched on in activeList. Each frame
 * while activated, currLevel moves toward 100 in stealth and toward 0 otherwise, at speed units
 * per second. AtenuationPercentages.Update then maps that level onto directional and spot lights.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightsManager : MonoBehaviour 
{
	public ActiveList activeList;
	public AtenuationPercentages atenuationPercentages;
	
	private KratSpriteManager kratReference;
	
	public bool activated;

	void Start () 
	{	
		// Update reads isStealth through this every frame once activated, so an object tagged
		// "Player" with KratSpriteManager must exist at Start.
		kratReference = GameObject.FindGameObjectWithTag("Player").GetComponent<KratSpriteManager>();
	}
	
	void OnLevelWasLoaded ()
	{
		FindLights();
		
		// ======================================================--- GUARDS ---===================
		if (activeList.guards)
		{
			// Guards and civilians share the "Guard" tag and are split by isCivilian, each half
			// under its own switch.
			foreach ( GameObject g in GameObject.FindGameObjectsWithTag("Guard") )
			{
				if(!g.GetComponent<Guard>().isCivilian)
				{
					CreateLight(g);
				}
			}
		}
		
		
		// ======================================================--- CIVILLIAN ---===================
		if (activeList.civillian)
		{
			foreach ( GameObject g in GameObject.FindGameObjectsWithTag("Guard") )
			{
				if(g.GetComponent<Guard>().isCivilian)
				{
				CreateLight(g);
				}
			}
		}
		
		// ================================================--- ILLLUSSION OBJECTS ---================
		if (activeList.illusionObject)
		{
			foreach ( GameObject go in GameObject.FindGameObjectsWithTag("IllusionObject") )
			{
				CreateLight(go);
			}
		}
		
		// ===================================================--- KEYS ---===========================
		if (activeList.keys)
		{
			foreach ( GameObject k in GameObject.FindGameObjectsWithTag("DoorKey") )
			{
				CreateLight(k);
			}
		}
		// ================================================--- LIGH OBJECTS ---================
		if (activeList.lightObject)
		{
			foreach ( GameObject l in GameObject.FindGameObjectsWithTag("LightObject") )
			{
				CreateLight(l);
			}
		}
		
		// ===================================================--- ALVO ---===========================
		if (activeList.target1)
		{
			foreach ( GameObject a in GameObject.FindGameObjectsWithTag("Alvo") )
			{
				CreateLight(a);
			}
		}
		
		// ===================================================--- ALVO2 ---===========================
		if (activeList.target2)
		{
			foreach ( GameObject a in GameObject.FindGameObjectsWithTag("Alvo2") )
			{
				CreateLight(a);
			}
		}
		
		// ===================================================--- ALVO3 ---===========================
		if (activeList.target3)
		{
			foreach ( GameObject a in GameObject.FindGameObjectsWithTag("Alvo3") )
			{
				CreateLight(a);
			}
		}
	}
	
	void CreateLight (GameObject target)
	{
		// Each call makes a new standalone object and hands it the target's transform.
		GameObject iLight = new GameObject("investigateLight");
		iLight.AddComponent<InvestigateLight>();    		
		iLight.GetComponent<InvestigateLight>().setUp(target.transform);
	}
	
	[System.Serializable]
	public class ActiveList
	{
		public bool guards = true;
		public bool civillian = true;
		public bool keys = true;
		public bool illusionObject = true;
		public bool lightObject = true;
		public bool target1 = true;
		public bool target2 = true;
		public bool target3 = true;
	}	
	
	void FindLights()
	{
		// Cleared first so the start values come only from the lights found in the newly loaded
		// level.
		atenuationPercentages.sceneLightsList.Clear();
		foreach ( Light lgt in Object.FindObjectsOfType(typeof (Light)) )
		{
			 atenuationPercentages.sceneLightsList.Add(new RoomLight(lgt));
		}
	}	
	
	void Update( )
	{
		if(activated)
		{
			// Lights take the level from the previous frame, before currLevel changes below.
			atenuationPercentages.Update();
		
			if(kratReference.isStealth)
			{
				// The clamp applies on the frame after a bound is crossed, so currLevel can
				// briefly pass it. For example, 99 + 0.02 s × 100 gives 101, which is set back to
				// 100 on the next frame.
				if(atenuationPercentages.currLevel < 100f)
				{
					atenuationPercentages.currLevel += (Time.deltaTime * atenuationPercentages.speed);
				}
				else
				{
					atenuationPercentages.currLevel = 100f;
				}
			}
			else
			{
				if(atenuationPercentages.currLevel > 0f)
				{
					atenuationPercentages.currLevel -= (Time.deltaTime * atenuationPercentages.speed);
				}
				else
				{
					atenuationPercentages.currLevel = 0f;
				}
			}
		}
	}
	
	[System.Serializable]
	public class AtenuationPercentages
	{
		/// <summary>
		/// Ranges from 0 (lights at their start values) to 100 (lights at the percentages below).
		/// </summary>
		public float currLevel;
		public List<RoomLight> sceneLightsList;
		/// <summary>
		/// Percent of the start value reached at full level; 100 leaves a property unchanged, as
		/// the spot defaults do.
		/// </summary>
		public float directionalIntensity = 20f;
		public float spotIntensity = 100f;
		public float spotRange = 100f;
		public float speed = 100f;
		
		public void Update ()
		{
			foreach (RoomLight rl in sceneLightsList)
			{
				// Lights destroyed since the snapshot compare equal to null and are skipped.
				if (rl.theLight != null) 
				{
					if (rl.theLight.type == LightType.Directional) 
					{
						// Linear between the start value and directionalIntensity percent of it.
						// With start 1 and 20, currLevel 50 gives 1 − 50 × 0.8 / 100 = 0.6, and
						// 100 gives 0.2.
						rl.theLight.intensity = rl.startIntensity - currLevel * ( (rl.startIntensity*(1-directionalIntensity/100))/100 );
					} 
					else if (rl.theLight.type == LightType.Spot) 
					{
						rl.theLight.range = rl.startRange - currLevel * ( (rl.startRange*(1-spotRange/100))/100 );
						rl.theLight.intensity = rl.startIntensity - currLevel * ( (rl.startIntensity*(1-spotIntensity/100))/100 );
					}  
					else if (rl.theLight.type == LightType.Point) 
					{
					}
				}
			}
		}
	}
	
	[System.Serializable]
	public class RoomLight
	{
		public Light theLight;
		public float startIntensity;
		public float startRange;
		
		/// <summary>
		/// Values are fixed here, so scaling works from what the light had when FindLights ran.
		/// </summary>
		public RoomLight (Light lgt)
		{
			theLight = lgt;	
			startIntensity = lgt.intensity;		
			startRange = lgt.range;		
		}
	}
	
	[System.Serializable]
	public class InstantiatedPointLight
	{
		public float height = 10f;
		public float rangeValue = 10f;
		public float intensityValue = 5f;
	}	
}
