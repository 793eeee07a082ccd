/*
 * Shows each object in screenComposition in turn behind a full-screen texture whose alpha goes
 * from 1 to 0 and back, then loads nextLevelName. doTheFade sets the timing fields and flags,
 * while OnGUI draws the texture and advances alpha on each GUI call. When skippable, any key fades
 * to opaque and loads the next level after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroScreen : MonoBehaviour {
	private float alpha = 1f;
	
	
	private bool doFadeIn;
	private bool doFadeOut;
	private float StartTimeFadeIn;
	
	public float beforeTime = 1f;
	public float fadeInTime = 1.1f;
	public float fadeOutTime = 1.1f;
	public float afterTime = 1.0f;
	
	public bool skippable;

	
	public string nextLevelName = "MENU_SCREEN";
	
	public Texture2D theTexture;
	public GameObject plane;

	public List<GameObject> screenComposition;
	
	void Start () {
		Screen.showCursor = false;
		
		foreach (GameObject screen in screenComposition) {
			screen.SetActive(false);
		}
		
		
		StartCoroutine("doTheFade");	
	}
	
	void Update () {
		
		if (Input.anyKey && skippable) {
			StartCoroutine("skipThisShit");
		}
		
	}
	
	IEnumerator skipThisShit () {
		
		StopCoroutine("doTheFade");
		// Subtracting alpha resumes the fade-out from the current value: Lerp(0, 1, alpha) returns
		// alpha on this call, e.g. 0.4 continues from 0.4.
		StartTimeFadeIn = Time.time - alpha;
		doFadeOut = true;
		// Called directly so alpha starts rising in this frame, before the next OnGUI.
		fadeOut();
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel(nextLevelName);
		
	}
	
	IEnumerator doTheFade () {
		yield return new WaitForSeconds(beforeTime);
		
		foreach (GameObject screen in screenComposition) {
			screen.SetActive(true);
			StartTimeFadeIn = Time.time;
			doFadeIn = true;
		
		
			yield return new WaitForSeconds(fadeInTime);
		
			StartTimeFadeIn = Time.time;
			doFadeOut = true;
		
			yield return new WaitForSeconds(fadeOutTime);
			screen.SetActive(false);
		}
		
		yield return new WaitForSeconds(afterTime);
		Application.LoadLevel(nextLevelName);
	}
	
	void fadeIn () {
		if (alpha > 0) {
			// Lerp clamps t to 0..1, so alpha reaches 0 one second after StartTimeFadeIn; the next
			// call sees 0 and clears doFadeIn.
			alpha = Mathf.Lerp(1f, 0f, Time.time - StartTimeFadeIn);
		}
		else {
			doFadeIn = false;
		}
	}
	
	void fadeOut () {
		if (alpha < 1) {
			alpha = Mathf.Lerp(0f, 1f, Time.time - StartTimeFadeIn);
		}
		else {
			doFadeOut = false;
		}
	}
	
	void OnGUI () {
		// At alpha 1 the texture covers the whole screen and hides the composition behind it.
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), theTexture);
		
		if (doFadeIn) {
			fadeIn();
		}
		
		if (doFadeOut) {
			fadeOut();
		}
	}
	
	void OnDrawGizmos () {
		// Keeps both times at least 1.1 seconds in the editor, so each one-second lerp can finish
		// before the next step.
		if (fadeInTime < 1.1f) {
			fadeInTime = 1.1f;
		}
		
		if (fadeOutTime < 1.1f) {
			fadeOutTime = 1.1f;
		}
	}
}
