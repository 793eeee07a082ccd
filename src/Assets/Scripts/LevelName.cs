/*
 * Shows the loaded scene's name on this object's GUIText and/or TextMesh, and rewrites it after
 * each level load using the components cached in Start.
 */
using UnityEngine;

public class LevelName : MonoBehaviour 
{
	private GUIText guiTextRef;
	private TextMesh textMesh;
	
	private string lvlName;
	
	void Start () 
	{
		if(GetComponent<GUIText>() != null)
		{
			guiTextRef = GetComponent<GUIText>();
			guiTextRef.text = Application.loadedLevelName;
		}
		
		if(GetComponent<TextMesh>() != null)
		{
			textMesh = GetComponent<TextMesh>();
			textMesh.text = Application.loadedLevelName;
		}
	}
	void OnLevelWasLoaded()
	{
		lvlName = Application.loadedLevelName;
		if(guiTextRef != null)
		{
			guiTextRef.text = lvlName;
		}
		
		if(textMesh != null)
		{
			textMesh.text = lvlName;
		}
	}
}
