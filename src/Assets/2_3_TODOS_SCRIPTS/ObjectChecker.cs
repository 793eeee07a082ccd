/*
 * When the configured object enters this trigger, sends the configured message name to a second
 * object by SendMessage; other colliders are ignored.
 */
using UnityEngine;

public class ObjectChecker : MonoBehaviour {

	public GameObject gameObjectThatEntersArea;
	public GameObject gameObjectToSendMessage;

	public string messageToSend;

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{

		if( other.gameObject == gameObjectThatEntersArea)
		{				
			gameObjectToSendMessage.SendMessage(messageToSend);

		}

	}
}
