/*
 * Picks the dialog for a fire investigation once, on the first Update. It loads one of three text
 * assets into the assigned TextManager and calls that manager's Start to apply it. The choice
 * depends on whether the marker object "TurnMeOffIfFirstTimeHere" is found and whether the player
 * holds Alchemic2.
 */
using UnityEngine;

public class A2R9FireInvestigation : MonoBehaviour {

	private bool changed;
	public GameObject textManager;

	public TextAsset txtNoPowder;
	public TextAsset txtPowderFresh;
	public TextAsset txtPowderRevisited;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (changed == false) {

			// GameObject.Find returns only active objects, so this branch covers a missing or
			// inactive marker: holding Alchemic2 gives the fresh-powder text, and anything else
			// gives the no-powder text.
			if (GameObject.Find ("TurnMeOffIfFirstTimeHere") == null) {
				if (GameObject.Find ("Krat").GetComponent<KratSpriteManager> ().objectHolding
					== MiniObjectHolder.MiniObject.Alchemic2) {
					if (textManager.GetComponent<TextManager> () != null) {
						textManager.GetComponent<TextManager> ().dialogScript = txtPowderFresh;
						textManager.GetComponent<TextManager> ().Start ();
					}
				} else {
					if (textManager.GetComponent<TextManager> () != null) {
						textManager.GetComponent<TextManager> ().dialogScript = txtNoPowder;
						textManager.GetComponent<TextManager> ().Start ();
					}
				}
			} else {
				// With the marker present, holding Alchemic2 gives the revisited text and anything
				// else the no-powder text.
				if (GameObject.Find ("TurnMeOffIfFirstTimeHere").activeSelf && 
						GameObject.Find ("Krat").GetComponent<KratSpriteManager> ().objectHolding ==
						MiniObjectHolder.MiniObject.Alchemic2) {
					if (textManager.GetComponent<TextManager> () != null) {
						textManager.GetComponent<TextManager> ().dialogScript = txtPowderRevisited;
						textManager.GetComponent<TextManager> ().Start ();
					}
				} else {
					if (textManager.GetComponent<TextManager> () != null) {
						textManager.GetComponent<TextManager> ().dialogScript = txtNoPowder;
						textManager.GetComponent<TextManager> ().Start ();
					}
				}
			}
			changed = true;
		}
	}
}
