/*
 * Fades a group of objects in or out together. Start gathers every renderer under the listed
 * objects, records each one's starting alpha and then makes them all transparent. Fade scales each
 * recorded alpha by an animation curve over fadeTime seconds. A fade is started by the M_FadeIn
 * and M_FadeOut messages, by the debug flags, or once when the associated TextManager reports it
 * is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectFader : MonoBehaviour {
	
	public List<GameObject> objectsList;
	private List<FadeObject> fadeObjectsList;

	public AnimationCurve fadeInCurve;
	public AnimationCurve fadeOutCurve;

	public float fadeTime;

	[System.Serializable]
	public class FadeObject {
		public float startAlpha;
		public GameObject gameObj;

		public FadeObject(GameObject obj) {
			gameObj = obj;

			if(obj.renderer.material.HasProperty("_Color")) 
			{
				startAlpha = obj.renderer.material.color.a;
			}
			else
			{
				startAlpha = obj.renderer.material.GetColor("_TintColor").a;
			}
		}

		public void SetAlpha(float percentage) {
			float newAlpha = startAlpha * percentage;
			if(gameObj.renderer.material.HasProperty("_Color")) 
			{
				gameObj.renderer.material.color = new Color(gameObj.renderer.material.color.r, gameObj.renderer.material.color.g, gameObj.renderer.material.color.b, newAlpha);
			}
			else
			{
				gameObj.renderer.material.SetColor("_TintColor", new Color(gameObj.renderer.material.GetColor("_TintColor").r, gameObj.renderer.material.GetColor("_TintColor").g, gameObj.renderer.material.GetColor("_TintColor").b, newAlpha));
			}

		}

		public float GetAlpha() {
			if(gameObj.renderer.material.HasProperty("_Color")) 
			{
				return gameObj.renderer.material.color.a;
			}
	
			return gameObj.renderer.material.GetColor("_TintColor").a;

		}
	}

	// Use this for initialization
	void Start () {
		// Start alphas are captured while building the list, before they are zeroed, so a later
		// fade-in can restore them.
		fadeObjectsList = new List<FadeObject>();
		foreach(GameObject obj in objectsList) {
			ExtractObject(obj);
		}
		foreach(FadeObject fadeObj in fadeObjectsList) {
			fadeObj.SetAlpha(0f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(debugFadeIn) {
			debugFadeIn = false;
			StartCoroutine(Fade(fadeInCurve));
		}
		if(debugFadeOut) {
			debugFadeOut = false;
			StartCoroutine(Fade(fadeOutCurve));
		}

		// The reference is cleared so this runs once, and the fade-out is skipped if M_FadeOut
		// already ran.
		if(associatedTextManager != null && associatedTextManager.isDone()) {
			associatedTextManager = null;
			if(!fadeOutDone) {
				StartCoroutine(Fade(fadeOutCurve));
			}
			fadeOutDone = true;
		}
	}

	/// <summary>
	/// Depth-first, so children are added before their parent; an object without a renderer is
	/// skipped, but its children are still searched.
	/// </summary>
	void ExtractObject(GameObject obj) {
		if(obj.transform.childCount > 0) {
			for(int i = 0; i < obj.transform.childCount; i++) {
				ExtractObject(obj.transform.GetChild(i).gameObject);
			}
		}

		if(obj.renderer != null) {		
			fadeObjectsList.Add(new FadeObject(obj));
		}
		else{
		}

	}

	public bool debugFadeIn, debugFadeOut;
	public TextManager associatedTextManager;
	public bool fadeOutDone = false;

	/// <summary>
	/// The time fraction is elapsed time over fadeTime; the loop ends after the frame in which it
	/// reaches 1, and may slightly overshoot, e.g. fadeTime 2 and 2.03 s elapsed gives 1.015.
	/// </summary>
	IEnumerator Fade(AnimationCurve fadeCurve) {
		float startTime = Time.time;


		float currTimePercentage = 0;
		float currAlphaPercentage = 0;
		while(currTimePercentage < 1) {

			currTimePercentage = (Time.time - startTime) / fadeTime;
			currAlphaPercentage = fadeCurve.Evaluate(currTimePercentage);
			foreach(FadeObject obj in fadeObjectsList) {

				obj.SetAlpha(currAlphaPercentage);
			}

			yield return null;
		}




	}

	void M_FadeIn() {
		StartCoroutine(Fade(fadeInCurve));
	}

	/// <summary>
	/// Setting fadeOutDone stops the text manager from starting a second fade-out.
	/// </summary>
	void M_FadeOut() {
		StartCoroutine(Fade(fadeOutCurve));
		fadeOutDone = true;
	}
}
