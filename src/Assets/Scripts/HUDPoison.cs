/*
 * Fades the poison-charge and held-object HUD textures in and out, and keeps the visible charge
 * icons in step with the player's attack state. Update moves currentAlpha, a 0–100 fade level,
 * toward 100 while the player is in stealth and not paused, or while forceOnScreen is set.
 * Otherwise it moves it toward 0, then scales startAlpha by it for every texture. CheckPoisonLevel
 * polls the attack every 0.1 seconds to pick the level frame and charge icons. The timed
 * coroutines force the HUD on with a faster fade-in, then restore the speed captured in Start, so
 * Start must run before any of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HUDPoison : MonoBehaviour
{	
	public GameObject poison0101;
	
	public GameObject poison0201;
	public GameObject poison0202;
	
	public GameObject poison0301;
	public GameObject poison0302;
	public GameObject poison0303;
	
	public GameObject poisonLvl01;
	public GameObject poisonLvl02;
	public GameObject poisonLvl03;
	public GameObject poisonLvl04;
	
	public bool displayOnScreen = false;
	public bool forceOnScreen = false;
	
	/// <summary>
	/// Fade level from 0 to 100, not an alpha: setAlpha receives startAlpha times this over 100, so
	/// startAlpha 0.5 and currentAlpha 50 give the textures alpha 0.25.
	/// </summary>
	private float currentAlpha = 0;
	public float startAlpha;
	public float speedIn = 100;
	public float speedOut = 100;
	
	/// <summary>
	/// Speeds from before any coroutine raised speedIn to 200; the coroutines reset speedIn to
	/// these when they end.
	/// </summary>
	float originalSpeedIn;
	float originalSpeedOut;
	
	public List<GUITexture> poisonList;
	public List<GUITexture> mObjects;
	
	private KratSpriteManager kratSpriteManager;
	
	void Start () 
	{
		kratSpriteManager = transform.parent.GetComponentInChildren<KratSpriteManager>();
		
		originalSpeedIn = speedIn;
		originalSpeedOut = speedOut;
	
		// Start appends to poisonList, so textures already set in the inspector stay in the list
		// and are faded too.
		poisonList.Add(poison0101.GetComponent<GUITexture>());
		
		poisonList.Add(poison0201.GetComponent<GUITexture>());
		poisonList.Add(poison0202.GetComponent<GUITexture>());
		
		poisonList.Add(poison0301.GetComponent<GUITexture>());
		poisonList.Add(poison0302.GetComponent<GUITexture>());
		poisonList.Add(poison0303.GetComponent<GUITexture>());
		
		poisonList.Add(poisonLvl01.GetComponent<GUITexture>());
		poisonList.Add(poisonLvl02.GetComponent<GUITexture>());
		poisonList.Add(poisonLvl03.GetComponent<GUITexture>());
		poisonList.Add(poisonLvl04.GetComponent<GUITexture>());
		
		// startAlpha is set here, so any inspector value is replaced by 0.5.
		startAlpha = 0.5f;
		StartCoroutine (CheckPoisonLevel());
	}
	
	void Update()
	{
		if(kratSpriteManager.isStealth && !kratSpriteManager.pauseControl)
			displayOnScreen = true;
		else
			displayOnScreen = false;

		if((displayOnScreen || forceOnScreen))
		{
			// At speedIn 100 a full fade from 0 takes about one second; at 200 it takes half that.
			// The clamp to 100 applies on the frame after the level passes it.
			if(currentAlpha < 100)
				currentAlpha += speedIn*Time.deltaTime;
			else
				currentAlpha = 100;
		}
		else
		{	
			if(currentAlpha > 0)
				currentAlpha -= speedOut*Time.deltaTime;
			else
				currentAlpha = 0;
		}
		
		setAlpha(startAlpha*(currentAlpha/100));
		
		// A held object shows only the texture named "MiniObject" plus the enum name, for example
		// MiniObjectAlchemic2, and hides every other one; holding nothing hides them all.
		if(kratSpriteManager.objectHolding == MiniObjectHolder.MiniObject.empty)
		{
			foreach (GUITexture miniObjectTexture in mObjects)
			{
				miniObjectTexture.gameObject.SetActive(false);
			}
		}
		if(kratSpriteManager.objectHolding != MiniObjectHolder.MiniObject.empty)
		{
			foreach (GUITexture miniObjectTexture in mObjects)
			{
				if(miniObjectTexture.name == "MiniObject" + kratSpriteManager.objectHolding.ToString())
				{
					miniObjectTexture.gameObject.SetActive(true);
				}
				else
				{	
					miniObjectTexture.gameObject.SetActive(false);
				}
			}
		}
	}
	
	IEnumerator CheckPoisonLevel()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.1f);		
			// Stun poison takes priority and shows only the fourth level frame. Otherwise
			// maxPoisonAttacks 1 to 3 picks the level frame and lights as many of that level's
			// charge icons as poisonAttacks: max 3 with attacks 2 turns on 0301 and 0302 and turns
			// off 0303. Any other maximum leaves every icon as it was.
			if(kratSpriteManager.attack.stunPoison)
			{
				poisonLvl01.SetActive(false);
				poisonLvl02.SetActive(false);
				poisonLvl03.SetActive(false);
				poisonLvl04.SetActive(true);
				
				poison0101.SetActive(false);
				
				poison0201.SetActive(false);
				poison0202.SetActive(false);
				
				poison0301.SetActive(false);
				poison0302.SetActive(false);
				poison0303.SetActive(false);
			}
			else if((kratSpriteManager.attack.maxPoisonAttacks == 1))
			{
				poisonLvl01.SetActive(true);
				poisonLvl02.SetActive(false);
				poisonLvl03.SetActive(false);
				poisonLvl04.SetActive(false);
				
				poison0201.SetActive(false);
				poison0202.SetActive(false);
				
				poison0301.SetActive(false);
				poison0302.SetActive(false);
				poison0303.SetActive(false);
				
				if(kratSpriteManager.attack.poisonAttacks == 1)
					poison0101.SetActive(true);
				else
					poison0101.SetActive(false);
			}
			else if((kratSpriteManager.attack.maxPoisonAttacks == 2))
			{
				poisonLvl01.SetActive(false);
				poisonLvl02.SetActive(true);
				poisonLvl03.SetActive(false);
				poisonLvl04.SetActive(false);
				
				poison0101.SetActive(false);
				
				poison0301.SetActive(false);
				poison0302.SetActive(false);
				poison0303.SetActive(false);
				if(kratSpriteManager.attack.poisonAttacks == 2)
				{
					poison0201.SetActive(true);
					poison0202.SetActive(true);
				}
				else if(kratSpriteManager.attack.poisonAttacks == 1)
				{
					poison0201.SetActive(true);
					poison0202.SetActive(false);
				}
				else
				{
					poison0201.SetActive(false);
					poison0202.SetActive(false);
				}
			}
			else if((kratSpriteManager.attack.maxPoisonAttacks == 3))
			{
				poisonLvl01.SetActive(false);
				poisonLvl02.SetActive(false);
				poisonLvl03.SetActive(true);
				poisonLvl04.SetActive(false);
				
				poison0101.SetActive(false);
				
				poison0201.SetActive(false);
				poison0202.SetActive(false);
				
				//poison03
				if(kratSpriteManager.attack.poisonAttacks == 3)
				{
					poison0301.SetActive(true);
					poison0302.SetActive(true);
					poison0303.SetActive(true);
				}
				else if(kratSpriteManager.attack.poisonAttacks == 2)
				{
					poison0301.SetActive(true);
					poison0302.SetActive(true);
					poison0303.SetActive(false);
				}
				else if(kratSpriteManager.attack.poisonAttacks == 1)
				{
					poison0301.SetActive(true);
					poison0302.SetActive(false);
					poison0303.SetActive(false);
				}
				else
				{
					poison0301.SetActive(false);
					poison0302.SetActive(false);
					poison0303.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// One second after the HUD is forced on, raises the poison capacity and refills the charges to
	/// the new maximum: maxPoisonAttacks 2 becomes 3, with poisonAttacks 3. It then keeps the HUD
	/// forced for three more seconds.
	/// </summary>
	IEnumerator increasePoisonLevel()
	{
		forceOnScreen = true;
		speedIn = 200;
		
		yield return new WaitForSeconds(1);
		
		kratSpriteManager.attack.maxPoisonAttacks += 1;
		kratSpriteManager.attack.poisonAttacks = kratSpriteManager.attack.maxPoisonAttacks;
		
		yield return new WaitForSeconds(3);

		forceOnScreen = false;
		speedIn = originalSpeedIn;
	}

	IEnumerator becomeStunPoison()
	{
		forceOnScreen = true;
		speedIn = 200;
		
		yield return new WaitForSeconds(1);
		
		kratSpriteManager.attack.stunPoison = true;

		yield return new WaitForSeconds(3);
		
		forceOnScreen = false;
		speedIn = originalSpeedIn;
	}
	
	
	IEnumerator recoverPoison()
	{
		forceOnScreen = true;
		speedIn = 200;
		
		yield return new WaitForSeconds(1);
		
		kratSpriteManager.attack.poisonAttacks += 1;

		yield return new WaitForSeconds(3);
	
		forceOnScreen = false;
		speedIn = originalSpeedIn;
	}
	
	/// <summary>
	/// Only the alpha changes; each texture keeps its own red, green and blue.
	/// </summary>
	public void setAlpha(float a)
	{
		foreach(GUITexture guiTex in poisonList)
		{
			guiTex.color = new Color(guiTex.color.r, guiTex.color.g, guiTex.color.b, a);
		}
		
		foreach(GUITexture guiTex in mObjects)
		{
			guiTex.color = new Color(guiTex.color.r, guiTex.color.g, guiTex.color.b, a);
		}
	}
	
	public void ShowOnScreen(float delay)
	{
		StartCoroutine (ForceOnScreen(delay));
	}
	
	/// <summary>
	/// Forces the HUD on for delay seconds with the faster fade-in. When it ends, forceOnScreen is
	/// cleared even if another forcing coroutine is still running, because they share the flag.
	/// </summary>
	IEnumerator ForceOnScreen(float delay)
	{
		forceOnScreen = true;
		speedIn = 200;

		yield return new WaitForSeconds (delay);
		
		forceOnScreen = false;
		speedIn = originalSpeedIn;
	}
}
