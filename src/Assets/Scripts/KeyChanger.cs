using UnityEngine;
using System.Collections.Generic; //for lists

public class KeyChanger : MonoBehaviour {
	//keychanger is used to move a key to another location
	public DoorKey.Type targetKey;
	public string destinationRoom;
	public Vector3 destinationPosition;
	public int destinationGuardID = -1;
	
	KeyManager.KeyInMyVision keyParameter;
	GameObject keyManagerReference;
	// Use this for initialization
	void Start () {	
		keyManagerReference = GameObject.Find("KEYMANAGER");
	}
	void M_Activate()
	{
		//create a keyInMyVision class to send it to keymanager
		keyParameter = new KeyManager.KeyInMyVision(targetKey);
		//set all the parameters	
		keyParameter.roomName = destinationRoom;
		keyParameter.serPosition = new SaveManager.SerVector3(destinationPosition);
		keyParameter.guardId = destinationGuardID;
		//send keyInMyVision class
		keyManagerReference.SendMessage("M_ChangeKey", keyParameter);
	}
}
