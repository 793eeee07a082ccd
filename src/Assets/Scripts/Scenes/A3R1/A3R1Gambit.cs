/*
 * Keeps one censer per gambit guard lit while that guard is dead and unlit while it is alive,
 * playing a fire sound on each change. On every frame that all guards are dead, it sends
 * M_Activate to the room changer.
 */
using UnityEngine;

public class A3R1Gambit : MonoBehaviour {


	public GameObject[] censers;
	private GameManager2 overlordReference;
	private bool allCensersLit;
	public GameObject sameRoomChanger;

	public AudioClip fireSound;

	/// <summary>
	/// Syncing in Awake shows the right censers from the first frame.
	/// </summary>
	void Awake() {
		overlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();

		checkCenserActivation();
	}

	// Update is called once per frame
	void Update () {
		checkCenserActivation();
		if (returnCenserLit()) {
			sameRoomChanger.SendMessage("M_Activate");
		}
	}

	void checkCenserActivation() {
		// censers is indexed by guard, so it needs at least as many entries as a3GambitGuardDead;
		// the active state of child 0 decides whether a censer counts as lit.
		for (int i = 0; i <= (overlordReference.a3GambitGuardDead.Length - 1); i++) {
			if (overlordReference.a3GambitGuardDead[i] == true) {
				if (!censers[i].transform.GetChild(0).gameObject.activeSelf) {
					censers[i].audio.PlayOneShot(fireSound);
					GameObjectHelper.SetActiveRecursively(censers[i], true);
				}
			} else {
				if (censers[i].transform.GetChild(0).gameObject.activeSelf) {
					censers[i].audio.PlayOneShot(fireSound);
					censers[i].transform.GetChild(0).gameObject.SetActive(false);
					censers[i].transform.GetChild(1).gameObject.SetActive(false);
				}
			}
		}
	}

	bool returnCenserLit() {
		foreach (bool censerLit in overlordReference.a3GambitGuardDead ) {
			if (censerLit == false) {
				return false;
			}
		}
		return true;
	}

}
