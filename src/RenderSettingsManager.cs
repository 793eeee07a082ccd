/*
 * Tints two directional lights by which list the loaded scene's name appears in, using colours
 * from the selected entry of renderDefinitions. The object persists across loads and recolours
 * both lights after each level load, while M_ChangeLight switches the entry and recolours at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class RenderSettingsManager : MonoBehaviour {
	#region Classes
	[System.Serializable]
	public class RenderDefinitions
	{
		public Color outsideIllumination;
		public Color darkRoomIllumination;
		public Color dimLitRoomIllumination;
		public Color defaultInsideRoomIllumination;
	}
	#endregion
	
	
	
	#region Members
	private Light renderDirectional;
	private Light renderDirectional2;
	
	public List<string> outsideRooms;
	public List<string> darkRooms;
	public List<string> dimLitRooms;
	public List<string> pitchBlackRooms;
	
	public RenderDefinitions[] renderDefinitions;
	public int currDefinitionLvl;
	
	#endregion
	
	void Awake()
	{
		DontDestroyOnLoad(this); // We want this to stick around between rooms
		
		// Needs at least two children carrying a Light; they are cached once since the object
		// outlives scene loads.
		renderDirectional = transform.GetChild(0).light;
		renderDirectional2 = transform.GetChild(1).light;
	}
	
	void OnLevelWasLoaded()
	{
		//we didn't care about the ambient light that was in there, so we're just going to make it 0
		RenderSettings.ambientLight = Color.black;
		// Ambient light is zeroed, so these two lights alone set the scene's tint.
		renderDirectional.color = ResolveIllumination();
		renderDirectional2.color = ResolveIllumination();
	}

	
	private Color ResolveIllumination()
	{
		// Lists are checked in this order and the first match wins, so a name in both outsideRooms
		// and darkRooms gets the outside colour and an unlisted name gets the default;
		// currDefinitionLvl must index a valid entry of renderDefinitions.
		foreach(string level in outsideRooms)
		{
			if (Application.loadedLevelName == level)
			{
				return renderDefinitions[currDefinitionLvl].outsideIllumination;
			}
		}
		foreach(string level in pitchBlackRooms)
		{
			if (Application.loadedLevelName == level)
			{
				return Color.black;
			}
		}
		foreach(string level in darkRooms)
		{
			if (Application.loadedLevelName == level)
			{
				return renderDefinitions[currDefinitionLvl].darkRoomIllumination;
			}
		}
		foreach(string level in dimLitRooms)
		{
			if (Application.loadedLevelName == level)
			{
				return renderDefinitions[currDefinitionLvl].dimLitRoomIllumination;
			}
		}
		
		return renderDefinitions[currDefinitionLvl].defaultInsideRoomIllumination;
	}
	
	public void M_ChangeLight(int lvl)
	{
		// Applies immediately instead of waiting for the next level load.
		currDefinitionLvl = lvl;
		renderDirectional.color = ResolveIllumination();
		renderDirectional2.color = ResolveIllumination();
	}
}
