/*
 * Polls every frame and hides its renderer while GameManager2 records the associated gambit guard
 * as dead. It shows the renderer otherwise. The guard's Id is read once at Start.
 */
using UnityEngine;

public class Leaf : MonoBehaviour {
	public AnimationCurve fadeInCurve;
	public AnimationCurve fadeOutCurve;
	public Guard associatedGuard;
	
	private GameManager2 overlordReference;
	private int associatedGuardId;
	private bool fadedOut = false;

	void Start () {
		overlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
		associatedGuardId = associatedGuard.GetComponent<GambitGuard>().Id;
	}

	void Update () {
		if(associatedGuardId == 0) {
			if (overlordReference.a3GambitGuardDead[0]) {
				if(!fadedOut)
					FadeOut ();
			} else {
				// Setting fadedOut before FadeIn forces the renderer to be re-enabled on every
				// frame the guard is alive.
				fadedOut = true;
				FadeIn();
			}
		}


		// The Id indexes a3GambitGuardDead, so it must lie inside that array. For Id 0, this
		// repeats the check made just above.
		if(overlordReference.a3GambitGuardDead[associatedGuardId]) {
			if(!fadedOut)
				FadeOut();
		}
		else {
			fadedOut = true;
			FadeIn();
		}
	}

	public void FadeOut() {
		fadedOut = true;
		renderer.enabled = false;
	}
	
	public void FadeIn() {
		// FadeIn only acts after a fade-out, or when fadedOut has been set just before the call.
		if(fadedOut) {
			renderer.enabled = true;
			fadedOut = false;
		}
	}
}
