/*
 * When the scene starts, hides the switch object if the player's poison attacks are already at the
 * maximum, and enables every box collider on the poison charger, including those on inactive
 * children.
 */
using UnityEngine;

public class A1R11PoisonCharger : MonoBehaviour {
	KratSpriteManager kratReference;

	void Awake() {
		kratReference = GameObject.FindGameObjectWithTag("Player").
			GetComponent<KratSpriteManager>();
	}

	void Start () {
		if (kratReference.attack.poisonAttacks == kratReference.attack.maxPoisonAttacks) {
			GameObject.Find("Switch Chuncho").SetActive(false);
		}

		foreach (BoxCollider collider in 
		         GameObject.Find("Poison Charger").
		         GetComponentsInChildren<BoxCollider>(true)) {
			collider.enabled = true;
		}

		GameObject.Find("Poison Charger").GetComponent<BoxCollider>().enabled = true;
		//just if for some reason the collider wasn't enabled in the guard.
	}
}
