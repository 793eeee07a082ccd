using UnityEngine;

public class ContractShatters : MonoBehaviour {
	private GameManager2 overlord;
	public AudioClip shattersGoodEnding;

	// Use this for initialization
	void Start () {
		overlord = GameObject.Find("OverLord").GetComponent<GameManager2>();
		// This only swaps the clip and does not start playback.
		if (overlord.sammyFlag) {
			gameObject.audio.clip = shattersGoodEnding;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
