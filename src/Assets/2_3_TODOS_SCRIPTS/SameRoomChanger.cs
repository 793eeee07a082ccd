/*
 * Runs a list of timed actions, one entry after another. Each entry waits its own delay, counted
 * from the end of the previous entry, before it acts. For example, delays of 1 and 2 make the
 * second action happen 3 seconds after activation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SameRoomChanger : MonoBehaviour {
	
	[System.Serializable]
	public class ChangerTarget
	{
		public GameObject target;
		public string message;
		public float delay;
	}
	public List<ChangerTarget> targetList;
	
	IEnumerator M_Activate()
	{
		foreach (ChangerTarget changTarg in targetList)
		{
			// For an inactive target, only "enable" has an effect. Any other message is dropped
			// after the wait, so SendMessage never reaches an inactive target.
			if(!changTarg.target.activeSelf)
			{
				yield return new WaitForSeconds(changTarg.delay);
				if(changTarg.message == "enable")
					GameObjectHelper.SetActiveRecursively(changTarg.target ,true);
			}
			else
			{
				// Active targets accept the same named actions as MessageDelayer, plus collider on
				// and off. Unknown strings are sent with SendMessage.
				yield return new WaitForSeconds(changTarg.delay);
				if(changTarg.message == "destroy" || changTarg.message == "disable")
					GameObjectHelper.SetActiveRecursively(changTarg.target ,false);
				else if( changTarg.message == "enable")
					GameObjectHelper.SetActiveRecursively(changTarg.target ,true);
				else if ( changTarg.message == "openDoor")
				{
					if(!changTarg.target.GetComponent<Door2>().isOpen)
						changTarg.target.GetComponent<Door2>().activateMessage("tear");
				}
				else if( changTarg.message == "enableText")
					changTarg.target.GetComponent<TextManager>().enabled = true;
				else if(changTarg.message == "enableCollider")
					changTarg.target.collider.enabled=true;
				else if(changTarg.message == "disableCollider")
					changTarg.target.collider.enabled=false;
				else if(changTarg.message == "unlock")
					changTarg.target.GetComponent<Door2>().isLocked =false;
				else
					changTarg.target.SendMessage(changTarg.message);
			}
		}
	}
}
