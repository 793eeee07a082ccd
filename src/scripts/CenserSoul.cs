/*
 * Saves the game state through the SaveManager found on the SAVEMANAGER object whenever a child
 * trigger calls ActivateSave.
 */
using UnityEngine;

public class CenserSoul : MonoBehaviour 
{
	private SaveManager saveManagerReference;
	public bool isActive = true;

	// Use this for initialization
	void Start () 
	{
	    saveManagerReference = GameObject.Find ("SAVEMANAGER").GetComponent<SaveManager> ();
	}

	public void ActivateSave()
	{
		saveManagerReference.SaveGameState();
	}
}
