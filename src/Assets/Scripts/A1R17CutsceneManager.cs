using UnityEngine;
using System.Collections.Generic;

public class A1R17CutsceneManager : MonoBehaviour {
	public TextManager txtManReference;
	public List<GameObject> guardList;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (cInput.GetKeyDown("Cancel")) {
			// Guards advance only while the dialog is still running and not already skipping
			// ahead.
			if (!txtManReference.done && !txtManReference.skipDelay) {
				foreach (GameObject g in guardList) {
					g.SendMessage("NextPatrol");
				}
			}
		}
	}
}
