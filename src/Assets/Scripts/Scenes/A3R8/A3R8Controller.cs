using UnityEngine;

public class A3R8Controller : MonoBehaviour {

	public GameObject teleporter;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the teleporter off every frame while this object is active.
		if (teleporter.activeSelf && gameObject.activeSelf) {
			teleporter.SetActive(false);
		}
	}
}
