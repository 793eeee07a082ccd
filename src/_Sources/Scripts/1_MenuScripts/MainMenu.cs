/*
 * Defines a nested button type holding label text and a selection flag.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	bool	mouseControl = false;

	public class MenuButton
	{
		public string 	buttonText;
		public bool		isSelected;
	}

	void Start () 
	{	
	}
	
	void Update () 
	{
	}
}
