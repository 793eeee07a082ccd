/*
 * Each frame, shows one of five child icons according to GameManager2 progress flags. It also
 * fades all their textures with one shared alpha. A three-state machine drives the alpha: fade in,
 * pulse, then fade out. Spin starts the sequence and switches back to fade-out after iconSpeed
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SaveIcon : MonoBehaviour {
	GameObject save00;
	GameObject save01;
	GameObject save02;
	GameObject save03;
	GameObject saveSA;
	GameManager2 overlordReference;
	public List<GUITexture> textureList;

	public float speedIn=100;
	public float speedOut=100;
	float angle;
	public float sine;
	float step = 0.01f;
	public float period = 0.5f;
	public float movementRadius = 1.0f;
	/// <summary>
	/// 0 fades in, 1 pulses, 2 fades out and holds at zero. Starting at 2 keeps the icon invisible
	/// until Spin runs.
	/// </summary>
	int state = 2;
	/// <summary>
	/// A percentage from 0 to 100 of startAlpha; the pulse can push it above 100.
	/// </summary>
	float currentAlpha;
	public float startAlpha;
	public float iconSpeed = 0.8f;
	// Use this for initialization
	void Start () 
	{
		save00 = transform.GetChild(0).gameObject;
		save01 = transform.GetChild(1).gameObject;
		save02 = transform.GetChild(2).gameObject;
		save03 = transform.GetChild(3).gameObject;
		saveSA = transform.GetChild(4).gameObject;
		
		// Entries are appended, so textures already assigned in the inspector stay in the list and
		// are faded too.
		textureList.Add(save00.GetComponent<GUITexture>());
		textureList.Add(save01.GetComponent<GUITexture>());
		textureList.Add(save02.GetComponent<GUITexture>());
		textureList.Add(save03.GetComponent<GUITexture>());
		textureList.Add(saveSA.GetComponent<GUITexture>());
		
		overlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The checks run from contractIsBroken down to firstAlvoIsDead, and the first match wins.
		// Any value other than "not" counts as set, and each branch leaves exactly one child
		// active.
		if(overlordReference.contractIsBroken)
		{
			save00.SetActive(false);
		 	save01.SetActive(false);
		 	save02.SetActive(false);
			save03.SetActive(false);
			saveSA.SetActive(true);			
		}
		else if(overlordReference.thirdAlvoIsDead != "not")
		{
			save00.SetActive(false);
		 	save01.SetActive(false);
		 	save02.SetActive(false);
			save03.SetActive(true);
			saveSA.SetActive(false);
		}
		else if(overlordReference.secondAlvoIsDead != "not")
		{
			save00.SetActive(false);
		 	save01.SetActive(false);
		 	save02.SetActive(true);
			save03.SetActive(false);
			saveSA.SetActive(false);
		}
		else if(overlordReference.firstAlvoIsDead != "not")
		{
			save00.SetActive(false);
		 	save01.SetActive(true);
		 	save02.SetActive(false);
			save03.SetActive(false);
			saveSA.SetActive(false);
		}
		else
		{
			save00.SetActive(true);
		 	save01.SetActive(false);
		 	save02.SetActive(false);
			save03.SetActive(false);
			saveSA.SetActive(false);
		}
	
		if(state == 0)
		{
			if(currentAlpha < 100)
			{
				currentAlpha += speedIn*Time.deltaTime;
			}
			else
			{
				currentAlpha =100;
				state = 1;
			}
		}
		
		if(state == 1)
		{			
			// One frame's share of a full turn at period cycles per second. For example, period
			// 0.5 at 60 fps gives about 0.052 radians.
			step = 2*Mathf.PI *period*Time.deltaTime;
			angle = angle + step;
			if(angle >2*Mathf.PI)
			{
				angle = angle - 2*Mathf.PI;
			}
			sine = Mathf.Sin(angle);
				
			// The sine is added each frame rather than assigned, so the running sum swings alpha
			// up to about 2*movementRadius/step above its level. That is roughly 38 with the
			// numbers above, and it is not clamped.
			currentAlpha = currentAlpha + sine*movementRadius;			
		}
	
		if(state == 2)
		{
			if(currentAlpha > 0)
			{
				currentAlpha -= speedOut*Time.deltaTime;
			}
			else
			{
				currentAlpha = 0;
			}
		}
		
		
		// Scales the percentage onto startAlpha; for example, startAlpha 0.5 and currentAlpha 50
		// give 0.25.
		setAlpha(startAlpha*currentAlpha/100);
	}
	
	/// <summary>
	/// If the fade-in has not reached 100 within iconSpeed seconds, the pulse state is never
	/// entered.
	/// </summary>
	IEnumerator Spin()
	{
		state = 0;
		yield return new WaitForSeconds(iconSpeed);
		state = 2;
	}
	
	public void setAlpha(float a)
	{
		foreach(GUITexture tex in textureList)
		{
			// Only alpha changes; each texture keeps its own RGB.
			tex.color = new Color(tex.color.r, tex.color.g, tex.color.b, a);
		}
	}
}
