/*
 * Chooses which of three dialog triggers is enabled from the overlord's gambit guard flags. It
 * also remembers, across room reloads, whether guards 0 and 1 were ever dead at the same time.
 */
using UnityEngine;

public class A3R1Controller : MonoBehaviour {
	private GameManager2 overlordReference;
	public GameObject textManagerDefault;
	public GameObject textManagerDeath;
	public GameObject textManagerRessurection;

	/// <summary>
	/// Static, so it outlives this component and keeps its value across reloads of the room while
	/// the game runs.
	/// </summary>
	private static bool killedOnce = false;

	// Use this for initialization
	void Start () {
		overlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();

		// Checked in priority order: guard 5 dead turns all three off; otherwise guard 1 dead
		// enables the death text; otherwise, if killedOnce is set, the resurrection text;
		// otherwise the default text.
		if (overlordReference.a3GambitGuardDead[5] == true) {
			textManagerDeath.collider.enabled = false;
			textManagerDefault.collider.enabled = false;
			textManagerRessurection.collider.enabled = false;
		} else if (overlordReference.a3GambitGuardDead[1] == true) {
			textManagerDeath.collider.enabled = true;
			textManagerDefault.collider.enabled = false;
			textManagerRessurection.collider.enabled = false;
		} else if (overlordReference.a3GambitGuardDead[1] == false && killedOnce == true) {
			textManagerDeath.collider.enabled = false;
			textManagerDefault.collider.enabled = false;
			textManagerRessurection.collider.enabled = true;
		} else if (overlordReference.a3GambitGuardDead[1] == false) {
			textManagerDeath.collider.enabled = false;
			textManagerDefault.collider.enabled = true;
			textManagerRessurection.collider.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (overlordReference.a3GambitGuardDead[1] == true && overlordReference.a3GambitGuardDead[0] == true) {
			killedOnce = true;
		}
	}
}
