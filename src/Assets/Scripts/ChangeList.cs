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
		Changer.Messages changeList = changeManReference.GetMessages(Application.loadedLevelName);
		
		if(changeList.messageList == null)
		{
			changeList.messageList = new List<string>();
			
			foreach(GameObject go in targetList)
			{
				changeList.messageList.Add("null");
			}
		}
		
		for(int i=0; i<changeList.messageList.Count; ++i)
		{
			DoChange(targetList[i], changeList.messageList[i]);
		}
	}
	
	private void DoChange(GameObject gameObject, string change)
	{
		switch(change)
		{
		case "destroy":
			GameObjectHelper.SetActiveRecursively(gameObject, false);
			break;
		case "disable":
			GameObjectHelper.SetActiveRecursively(gameObject, false);		
			break;
		case "enable":
			GameObjectHelper.SetActiveRecursively(gameObject, true);	
			break;
		case "openGate":
			gameObject.GetComponent<Door2>().isOpen = true;
			break;
		case "unlock":
			gameObject.GetComponent<Door2>().isLocked = false;
			break;
		case "enableText":
			gameObject.GetComponent<TextManager>().enabled=true;
			break;
		case "enableCollider":
			gameObject.collider.enabled=true;
			break;
		case "disableCollider":
			gameObject.collider.enabled=false;
			break;	
		case "disableText":
			gameObject.GetComponent<TextManager>().enabled=false;
			break;
		case "null":
			break;
		case "dontChange":
			break;
			
		default:
			gameObject.SendMessage(change);
			break;
		}
	}
}
