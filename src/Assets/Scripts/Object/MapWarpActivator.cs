/*
 * Sends M_ActiveWarp with targetRoom to the MapInGame component on the "MapInGame" object, either
 * at Start, on an M_Activate message, or when the player enters this trigger, depending on
 * activationMethod.
 */
using UnityEngine;

public class MapWarpActivator : MonoBehaviour {
	public enum ActivationMethod{
		activateMessage,
		runOver,
		onLevelLoaded
	}
	MapInGame mapInGameReference;
	public ActivationMethod activationMethod;
	public string targetRoom;
	
	// Use this for initialization
	void Start () {
		// M_Activate and OnTriggerEnter use this cached reference, so they rely on Start having
		// run first.
		mapInGameReference = GameObject.Find("MapInGame").GetComponent<MapInGame>();
		if (activationMethod == ActivationMethod.onLevelLoaded){
			mapInGameReference.SendMessage("M_ActiveWarp", targetRoom);
		}
	}
	void M_Activate(){
		if (activationMethod == ActivationMethod.activateMessage){
			mapInGameReference.SendMessage("M_ActiveWarp", targetRoom);
		}	
	}
	void OnTriggerEnter (Collider other){
		if (activationMethod == ActivationMethod.runOver){
			if (other.tag == "Player"){
				mapInGameReference.SendMessage("M_ActiveWarp", targetRoom);
			}
		}
		
	}
}
