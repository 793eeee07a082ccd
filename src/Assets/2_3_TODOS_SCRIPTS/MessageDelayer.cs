/*
 * After a set delay, applies one named action to the target object. A few message strings are
 * handled here: deactivate, activate, open door, enable text and unlock. Any other string is
 * passed to the target with SendMessage.
 */
using UnityEngine;
using System.Collections;

public class MessageDelayer : MonoBehaviour {

	public GameObject objectToSendMessage;
	public float delay;
	public string messageToSend;
	// Use this for initialization
	void Start () {
	
	}

	IEnumerator M_Activate()
	{
		yield return new WaitForSeconds(delay);
		// Both "destroy" and "disable" only deactivate the target's hierarchy; nothing is
		// destroyed.
		if(messageToSend == "destroy"  || messageToSend == "disable")
			GameObjectHelper.SetActiveRecursively(objectToSendMessage , false);
		else if( messageToSend == "enable")
			GameObjectHelper.SetActiveRecursively(objectToSendMessage , true);
		else if ( messageToSend == "openDoor")
		{
			if(!objectToSendMessage.GetComponent<Door2>().isOpen)
				objectToSendMessage.GetComponent<Door2>().activateMessage("tear");
		}
		else if( messageToSend == "enableText")
			objectToSendMessage.GetComponent<TextManager>().enabled = true;
		else if(messageToSend == "unlock")
			objectToSendMessage.GetComponent<Door2>().isLocked = false;
		else
			objectToSendMessage.SendMessage(messageToSend);
		
	}
}
