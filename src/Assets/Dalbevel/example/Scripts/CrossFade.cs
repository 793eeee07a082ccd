using UnityEngine;
using System.Collections;

// Passes on to its next step at each DoFade: the opening's and the ending's pictures, and on the OverLord the Intro
// camera to the Caps camera. The current step's renderer fades out and the next one's in over fadeTime; then the step
// before is switched off.
public class CrossFade : MonoBehaviour {

	public GameObject[] steps;
	public float fadeTime = 1f;

	private int currentStep = 0;

	void DoFade () {
		if(currentStep < steps.Length - 1) {
			StartCoroutine(Fade(steps[currentStep], steps[currentStep + 1]));
			currentStep++;
		}
	}

	IEnumerator Fade (GameObject from, GameObject to) {
		to.SetActive(true);
		float startTime = Time.time;
		float t = 0f;
		while(t < 1f) {
			t = Mathf.Clamp01((Time.time - startTime) / fadeTime);
			SetAlpha(from, 1f - t);
			SetAlpha(to, t);
			yield return null;
		}
		from.SetActive(false);
	}

	void SetAlpha (GameObject step, float alpha) {
		if(step.renderer != null) {
			Color color = step.renderer.material.color;
			step.renderer.material.color = new Color(color.r, color.g, color.b, alpha);
		}
	}
}
