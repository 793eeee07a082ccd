/*
 * Fades a full-screen GUITexture. After each level load, alpha falls from fadeSpeed to zero over
 * one second. DoTheFade raises alpha from zero to fadeSpeed in the given colour, or black by
 * default, over one second. FadeOut is a coroutine that fades down from the given colour until
 * alpha is at or below 0.01. The flags isFadeInOver, isFadeOutOver and doTheFade tell Update which
 * phases run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FadeTextureMenu : MonoBehaviour 
{	
	public float startTimeFadeIn;
	public bool isFadeInOver;
	public bool isFadeOutOver;
	public float startTimeFadeOut;
	public bool doTheFade;
	public float fadeSpeed;
	public Color fadeColor;
	public GUITexture theTexture;
	
	// Use this for initialization
	void Start () 
	{

	}

	void OnLevelWasLoaded () 
	{
		startTimeFadeIn = Time.time;	
		isFadeInOver = false;
		isFadeOutOver = true;
		doTheFade = false;
	}
	
	// Update is called once per frame
	void Update () 
	{	
		// Once a second has passed since the load and no fade-out is running, alpha is forced to
		// zero on every frame.
		if(Time.time - startTimeFadeIn >= 1 && isFadeOutOver)
		{
			isFadeInOver = true;
			
			theTexture.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, 0);
		}

		if(!isFadeOutOver && doTheFade && Time.time - startTimeFadeOut >= 1)
		{
			// The doTheFade branch below keeps running afterwards, with Lerp clamped at fadeSpeed,
			// so the screen stays covered.
			isFadeOutOver = true;
			theTexture.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, fadeSpeed);

		}

		if(!isFadeInOver)
		{
			// Lerp clamps t at 1, so alpha stays at 0 after a second. Example: fadeSpeed 1 at 0.25
			// s after the load gives alpha 0.75.
			theTexture.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, Mathf.Lerp(fadeSpeed, 0, Time.time - startTimeFadeIn));
			theTexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		}
		
		if(doTheFade)
		{
			theTexture.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, Mathf.Lerp(0, fadeSpeed, Time.time - startTimeFadeOut));
			theTexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		}
	}
	
	public void DoTheFade(Color cor)
	{
		fadeColor = cor;
		doTheFade = true;	
		startTimeFadeOut = Time.time;
		isFadeOutOver = false;
	}

	public void DoTheFade()
	{
		fadeColor = new Color(0f,0f,0f,1f);
		doTheFade = true;	
		startTimeFadeOut = Time.time;
		isFadeOutOver = false;
	}

	public IEnumerator FadeOut(Color cor)
	{
		fadeColor = cor;
		// Reuses startTimeFadeIn as its clock, which also shifts the time that Update's fade-in
		// checks measure from.
		startTimeFadeIn = Time.time;
		theTexture.color = cor;
		while(theTexture.color.a > 0.01f)
		{
			theTexture.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, Mathf.Lerp(fadeSpeed, 0, Time.time - startTimeFadeIn));
			yield return null;
		}
	}
}
