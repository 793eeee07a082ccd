/*
 * Finds the object named OverLord at Start; either entry point then sends it every listed message,
 * in list order. The type argument is not used.
 */
using UnityEngine;
using System.Collections.Generic;
public class OverLordMessenger : MonoBehaviour {
	
	public List<string> messagesToOverlord;
	
	GameObject overLordReference;
	
	void Start () 
	{
		overLordReference = GameObject.Find("OverLord");
	}
	
	void M_Activate()
	{
		foreach (string message in messagesToOverlord) 
		{
		
			overLordReference.SendMessage(message);	
		}
	}

	void activateMessage(string type)
	{
		foreach (string message in messagesToOverlord) 
		{
			
			overLordReference.SendMessage(message);	
		}
	}
}
