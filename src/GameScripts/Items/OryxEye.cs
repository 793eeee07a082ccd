using UnityEngine;

public class OryxEye : MonoBehaviour {
	
	public GameObject sameRoomChangerToMessage;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Only the player triggers this, and only with a nonzero currDirt.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" && other.GetComponent<KratSpriteManager>().currDirt != 0)
		{
			sameRoomChangerToMessage.SendMessage("M_Activate");
		}
	}
}
