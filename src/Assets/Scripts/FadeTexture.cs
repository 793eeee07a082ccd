using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FadeTexture : MonoBehaviour 
{	
	public float startTimeFadeIn;
	public bool isFadeInOver;
	public bool isFadeOutOver;
	public float startTimeFadeOut;
	public bool doTheFade;
	public float fadeSpeed;
	public Color fadeColor;
	
	public GameObject pauseManagerReference;
	public KratSpriteManager kratReference;
	public GUITexture theTexture;

	// Use this for initialization
	void Start () 
	{
		kratReference = GameObject.FindGameObjectWithTag("Player").GetComponent<KratSpriteManager>();	
	}

	/// <summary>
	/// On every load this starts a one-second fade-in and blocks pausing until the fade-in ends.
	/// </summary>
	void OnLevelWasLoaded () 
	{
		transform.parent.SendMessage("PapiDespausa");
		startTimeFadeIn = Time.time;
		
		isFadeInOver = false;
		isFadeOutOver = true;
		doTheFade = false;
		
		pauseManagerReference.GetComponent<PauseManager>().block = true;
		StartCoroutine("UnpauseThis");
	}
	
	// Update is called once per frame
	void Update () 
	{	
		//aguarda o fade in terminar
		if(Time.time - startTimeFadeIn >= 1 && isFadeOutOver)
		{
			//se terminou de fazer o fade, passa pra etapa de desligar as texturas
			isFadeInOver = true;
			
			// This branch runs on every frame after the first second while no fade-out is active,
			// so these calls repeat.
			transform.parent.SendMessage("PapiDespausa");

			theTexture.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, 0);
			
			pauseManagerReference.GetComponent<PauseManager>().block = false;
		}

		//aguarda o fade out terminar
		if(!isFadeOutOver && doTheFade && Time.time - startTimeFadeOut >= 1)
		{
			isFadeOutOver = true;
			// Holds full alpha while the parent loads the next level.
			theTexture.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, fadeSpeed);
			
			//deixa a texture na tela e chama a magica do level load
			transform.parent.SendMessage("M_LoadLevel");
		}
			

		//Faz a transicao de cor
		if(!isFadeInOver)
		{
			// fadeSpeed is the peak alpha, not a rate. t is seconds since the start and Lerp
			// clamps it, so each fade lasts one second.
			theTexture.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, Mathf.Lerp(fadeSpeed, 0, Time.time - startTimeFadeIn));
			theTexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		}
		
		if(doTheFade)
		{
			// doTheFade is reset only by OnLevelWasLoaded, so this keeps running after the
			// fade-out ends.
			theTexture.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, Mathf.Lerp(0, fadeSpeed, Time.time - startTimeFadeOut));
			theTexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		}
	}
	
	/// <summary>
	/// Starts a one-second fade-out to cor and pauses player control. The level load follows once
	/// it ends.
	/// </summary>
	public void DoTheFade(Color cor)
	{		
	
		fadeColor = cor;
		doTheFade = true;	
		startTimeFadeOut = Time.time;
		isFadeOutOver = false;
		pauseManagerReference.GetComponent<PauseManager>().block = true;
		
		kratReference.PauseControl();
	}
	
	IEnumerator UnpauseThis()
	{
		// Player control returns 0.7 s after the load, before the one-second fade-in has finished.
		yield return new WaitForSeconds(0.7f);
		kratReference.UnpauseControl();
	}
}
