/*
 * Shows or records a named pop-up through MObjectsInGame, using objects found by name at Start.
 * When MObjectsInGame has the name, M_ShowPopPup closes the map, pauses, marks the pop-up seen,
 * shows its text and sets the menu's currentFilming to "obj". M_RegisterPopUp only marks it seen.
 */
using UnityEngine;

public class PopUpTrigger : MonoBehaviour {
	
	public string popName;
	
	MObjectsInGame mObjectsInGameReference;
	
	PauseManager pauseManagerReference;
	
	MenuInGame menuInGameReference;
	
	void Start () 
	{
		mObjectsInGameReference = GameObject.Find("MObjectsInGame").GetComponent<MObjectsInGame>();
		
		pauseManagerReference = GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>();
		
		menuInGameReference = GameObject.Find("MenuInGame").GetComponent<MenuInGame>();
	}
	
	public void M_ShowPopPup()
	{	
				if(mObjectsInGameReference.HasObj(popName))
				{
					GameObject.Find("MapInGame").SendMessage("CloseMap");
						
					pauseManagerReference.pause = true;
					
					mObjectsInGameReference.SetSeened(popName, true);
					
					mObjectsInGameReference.ShowTextWithDelay();
					
					menuInGameReference.currentFilming = "obj";
				}
			
	}
	
	
	public void M_RegisterPopUp()
	{
			if(mObjectsInGameReference.HasObj(popName))
				mObjectsInGameReference.SetSeened(popName, true);
	}		
		
}
