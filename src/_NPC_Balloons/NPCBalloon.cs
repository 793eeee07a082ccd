using UnityEngine;
using System.Collections.Generic;

public class NPCBalloon : MonoBehaviour {

	public string referenceName;
	private EmitterStateChanger balloon;
	private ParticleEmitter pivot;
	private TextMesh text3D;
	public float balloonFormationTime = 0.5f;
	public List<MessageUpwards> messageUpwardsList; //Array with text to signal

	// Use this for initialization
	void Start () {
		balloon = GetComponentInChildren<EmitterStateChanger>();
		// FindChild searches direct children only.
		pivot = transform.FindChild("Pivot").GetComponent<ParticleEmitter>();
		text3D = GetComponentInChildren<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Size 0 stops the pivot emitter. The state index is set for any size.
	/// </summary>
	public void SetSize(int size) {
		if (size == 0){
			pivot.emit = false;
		} else {
			pivot.emit = true;
			
		}
		balloon.currentState = size;
	}
	
	public void SetText(string text) {
		if (!checkMessage(text)) {
			text3D.text = text;
		}
	}

	/// <summary>
	/// The first matching name wins, and its text is not displayed.
	/// </summary>
	public bool checkMessage(string msg) {
		if (messageUpwardsList != null) {
			foreach(NPCBalloon.MessageUpwards msgThing in messageUpwardsList) {
				if (msg == msgThing.name) {
					msgThing.target.SendMessage(msgThing.message);
					return true;
				}
			}
		}
		return false;
	}
	
	[System.Serializable]
	public class MessageUpwards {
		public string name; // Text used to trigger message
		public GameObject target; // Where the message is sent
		public string message; // Message to be sent
		
	}
}
