/*
 * A debug scene picker: it builds a dropdown from stageNamesList, and choosing an entry loads the
 * scene with that name.
 */
using UnityEngine;

public class TesteDropDown : MonoBehaviour
{
	public bool showList = false;
	public int listEntry = 0;
	public GUIContent[] list;
	public GUIStyle listStyle;
	public bool picked = false;
	public string[] stageNamesList;
	public string listName;
	public int leftXDist=20;

	public void Start(){
		list = new GUIContent[stageNamesList.Length];

		for (int j = 0; j <= stageNamesList.Length - 1; j++) {
			list [j] = new GUIContent (stageNamesList [j]);
		}

		listStyle = new GUIStyle ();
		listStyle.normal.textColor = Color.white;
		// The pixel array keeps its default values, transparent black, so hovered entries get a
		// see-through background.
		Texture2D lt = new Texture2D(2, 2);
		Color[] pix = new Color[ 4 ];
		lt.SetPixels(pix);
		lt.Apply();
		listStyle.hover.background = lt;
		listStyle.onHover.background = lt;
		listStyle.padding.left = listStyle.padding.right = listStyle.padding.top = listStyle.padding.bottom = 4;
	}

	public void OnGUI(){
		if (Popup.List (new Rect (leftXDist, 20, 100, 20), ref showList, ref listEntry,new GUIContent(listName), list, listStyle))
			picked = true;
		
		// picked is reset right after the load request, so the next OnGUI call does not request
		// the scene again.
		if (picked){
				Application.LoadLevel(list[listEntry].text);
			picked=false;
		}
	}
}
