/*
 * Watches the InvestigationManager mandala flag named riddleToCheck: once it is true, swaps to
 * materialSolved, activates the AlphaVariationDeluxe effect and stops checking. On each level
 * load, if it was ever activated and the flag is now false, it restores the starting material,
 * deactivates the effect and resumes checking.
 */
using UnityEngine;

public class RiddleController : MonoBehaviour {
	public string riddleToCheck;
	public Material materialSolved;
	public bool wasActivatedOnce;
	private Material unsolvedMaterial;
	
	InvestigationManager invManRef;
	
	bool dontCheckAgain;
	// Use this for initialization
	void Start () {
		// Kept so OnLevelWasLoaded can restore the unsolved look.
		unsolvedMaterial = renderer.material;
		invManRef = GameObject.Find("INVESTIGATION MANAGER").GetComponent<InvestigationManager>();
		dontCheckAgain = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		// A match sets dontCheckAgain, so the solved switch happens once until OnLevelWasLoaded
		// clears it.
		if (!dontCheckAgain) {
			foreach (InvestigationManager.genericFlag mandala in invManRef.mandalaInfo) {
					
				if (mandala.flagName == riddleToCheck) {
					if (mandala.flagState == true) {
						transform.GetComponent<AlphaVariationDeluxe>().SendMessage("M_Activate");
						wasActivatedOnce = true;
						transform.renderer.material = materialSolved;
						dontCheckAgain = true;
					}
				}
			}
		}
		
	}
	
	void OnLevelWasLoaded () {
		
		// wasActivatedOnce is not cleared here, so every later level load checks the flag again.
		if (wasActivatedOnce) {
			foreach (InvestigationManager.genericFlag mandala in invManRef.mandalaInfo) {
					
				if (mandala.flagName == riddleToCheck) {
					if (mandala.flagState == false) {
						transform.renderer.material = unsolvedMaterial;
						transform.GetComponent<AlphaVariationDeluxe>().SendMessage("M_Deactivate");
						dontCheckAgain = false;
					}
				}
			}
		}
	}
}
