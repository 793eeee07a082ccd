/*
 * Each Changer names a target room and a list of messages; activating it fetches that room's
 * messages from the ChangeMan found in Awake and overwrites them with its own, so Awake must run
 * before M_Activate.
 */
using UnityEngine;
using System.Runtime.Serialization;//needed for :ISerializable
using System.Collections.Generic;//needed for lists

public class Changer : MonoBehaviour {

	[System.Serializable]
	public class Messages : ISerializable
	{
		public string targetRoom;
		public List<string> messageList;

		public Messages(){}
		/// <summary>
		/// Reads back the same keys that GetObjectData writes.
		/// </summary>
		public Messages (SerializationInfo info, StreamingContext ctxt)
	    {
	        targetRoom = (string)info.GetValue("targetRoom",typeof(string));
	        messageList = (List<string>)info.GetValue("messageList",typeof(List<string>));
	    }
	    public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	    {
	        info.AddValue("targetRoom",targetRoom);
	        info.AddValue("messageList",messageList);
	    }
	}

	public Messages messages;



	ChangeMan changeManReference;

	public void Awake(){
		changeManReference = GameObject.FindGameObjectWithTag("ChangeMan").GetComponent<ChangeMan>();
	}

	public void Update () {
	
	}

	public void M_Activate(){
		//get correct room from changeman
		Messages roomMessages = changeManReference.GetMessages(messages.targetRoom);

		//apply changes presented on our own messages structure
		if(roomMessages.messageList == null){
			// A fresh list is built so that later edits to the room's list do not change this
			// Changer's own list.
			roomMessages.messageList = new List<string>(messages.messageList);
		}
		else{
			for(int i = 0; i < messages.messageList.Count; i++){
				if(messages.messageList[i] != "dontChange"){
					// Entries are matched by index, and "dontChange" keeps the room's value, so
					// ["a","dontChange","c"] over ["x","y","z"] gives ["a","y","c"].
					roomMessages.messageList[i] = messages.messageList[i];
				}
			}
		}
		
	}

	public void M_Deactivate(){
	}
}
