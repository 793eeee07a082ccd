/*
 * On Start, gets this scene's stored message list from the object tagged ChangeMan and applies
 * each message to the targetList entry with the same index. Awake caches ChangeMan before Start
 * reads it. Known keywords switch activity, door flags, TextManager or colliders, and any other
 * string is sent to the target as a message.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeList : MonoBehaviour 
{
	public List<GameObject> targetList;
	private ChangeMan changeManReference;
	
	public void Awake()
	{
		changeManReference = GameObject.FindGameObjectWithTag("ChangeMan").GetComponent<ChangeMan>();
	}

	public void Start () 
	{
		ExecuteChanges();
	}
	
	private void ExecuteChanges()
	{
		Changer.Messages roomMessages = changeManReference.GetMessages(Application.loadedLevelName);
		
		if(roomMessages.messageList == null)
		{
			// With no stored list, one "null" is added per target, so every target stays as it is.
			roomMessages.messageList = new List<string>();
			
			foreach(GameObject go in targetList)
			{
				roomMessages.messageList.Add("null");
			}
		}
		
		// The loop follows the message count, so targetList needs at least as many entries as
		// there are messages.
		for(int i=0; i<roomMessages.messageList.Count; ++i)
		{
			DoChange(targetList[i], roomMessages.messageList[i]);
		}
	}
	
	private void DoChange(GameObject target, string change)
	{
		switch(change)
		{
		// "destroy" only deactivates the hierarchy, exactly like "disable".
		case "destroy":
			GameObjectHelper.SetActiveRecursively(target, false);
			break;
		case "disable":
			GameObjectHelper.SetActiveRecursively(target, false);		
			break;
		case "enable":
			GameObjectHelper.SetActiveRecursively(target, true);	
			break;
		case "openGate":
			target.GetComponent<Door2>().isOpen = true;
			break;
		case "unlock":
			target.GetComponent<Door2>().isLocked = false;
			break;
		case "enableText":
			target.GetComponent<TextManager>().enabled=true;
			break;
		case "enableCollider":
			target.collider.enabled=true;
			break;
		case "disableCollider":
			target.collider.enabled=false;
			break;	
		case "disableText":
			target.GetComponent<TextManager>().enabled=false;
			break;
		// "null" and "dontChange" both leave the target untouched.
		case "null":
			break;
		case "dontChange":
			break;
			
		default:
			target.SendMessage(change);
			break;
		}
	}
}
