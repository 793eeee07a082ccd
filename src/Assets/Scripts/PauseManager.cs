/*
 * Pauses and resumes gameplay from one coroutine, started in Start, that checks every frame. Other
 * scripts drive it through public flags: pause acts like the Menu key, unpause resumes, quit
 * returns to the menu scene while paused, and block or canPause hold pauses off. Pausing records
 * and pauses the playing AudioSources, sets Time.timeScale to 0 and flags Krat's components
 * paused. It also freezes the sprites of Krat, its feedback children and every guard or target
 * object; resuming undoes these steps. The loop keeps running at timeScale 0 because it yields
 * null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PauseManager : MonoBehaviour 
{
	public GameObject Krat;
	public KratBalloonSpriteThought kratThinkReference;
	
	public GameObject kratDirtyFeedBack;
	public GameObject kratKeyFeedBack;
	
	PackedSprite[] kratDirty;
	PackedSprite[] kratKey;
	
	/// <summary>
	/// PackedSprite of each object tagged Guard, GambitGuard, Alvo, Alvo2 or Alvo3, rebuilt on
	/// level load and on each pause and resume. Each such object needs a PackedSprite, or the loops
	/// over this list hit a null entry.
	/// </summary>
	List<PackedSprite> guards;
	
	public bool unpause;
	
	public bool quit;
	
	public bool canPause = true;
	public bool pause;
	
	public bool block;
	
	public bool isPaused;
	
	/// <summary>
	/// Holds only the sources that were playing when the pause began; resuming plays exactly these.
	/// </summary>
	public List<AudioSource> audioPlayingList;
	
	
	public bool skipCutscenes;
	
	private void OnLevelWasLoaded ( int level)
	{
		GameObject[] guardObjects;
		GameObject[] gambitGuardObjects;
		GameObject[] alvoObjects;
		GameObject[] alvo2Objects;
		GameObject[] alvo3Objects;
		
		guardObjects = GameObject.FindGameObjectsWithTag("Guard");
		gambitGuardObjects = GameObject.FindGameObjectsWithTag("GambitGuard");
		alvoObjects = GameObject.FindGameObjectsWithTag("Alvo");
		alvo2Objects = GameObject.FindGameObjectsWithTag("Alvo2");
		alvo3Objects = GameObject.FindGameObjectsWithTag("Alvo3");
		
		guards = new List<PackedSprite>();
		
		foreach(GameObject g in guardObjects)
		{
			guards.Add(g.GetComponent<PackedSprite>());
		}
		
		foreach(GameObject g in gambitGuardObjects)
		{
			guards.Add(g.GetComponent<PackedSprite>());
		}
		
		foreach(GameObject g in alvoObjects)
		{
			guards.Add(g.GetComponent<PackedSprite>());
		}
		
		foreach(GameObject g in alvo2Objects)
		{
			guards.Add(g.GetComponent<PackedSprite>());
		}
		
		foreach(GameObject g in alvo3Objects)
		{
			guards.Add(g.GetComponent<PackedSprite>());
		}
	}
	
	void Start (){
		
		// Cached once, so feedback sprites added later are not paused.
		kratDirty = kratDirtyFeedBack.GetComponentsInChildren<PackedSprite>();
		kratKey = kratKeyFeedBack.GetComponentsInChildren<PackedSprite>();
		StartCoroutine(PauseCoroutine());
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so while timeScale is 0 this does not finish and canPause
	/// stays unchanged.
	/// </summary>
	IEnumerator Unblock()
	{
		yield return new WaitForSeconds(0.05f);
		canPause = true;
	}
	
	IEnumerator PauseCoroutine(){
		
		while(true)
		{
			// Resyncs guard animations with timeScale every frame. Because the resume branch only
			// rebuilds the list, this is where guards start animating again after a resume.
			if(Time.timeScale == 0)
			{
				if(guards!=null)
				{
					foreach(PackedSprite pack in guards)
					{
						pack.PauseAnim();
					}
				}
			}
			else
			{
				if(guards!=null)
				{
					foreach(PackedSprite pack in guards)
					{
						pack.UnpauseAnim();
					}
				}
			}
			
			if(Time.timeScale == 0 && quit)
			{
				// timeScale is global and survives the scene load, so it is restored first.
				// Destroying this object's parent also destroys this component at the end of the
				// frame, which ends the coroutine.
				Time.timeScale = 1;
				
				Application.LoadLevel("MENU_SCREEN_REBUILD");
				Destroy(GameObject.Find("Default Container"));
				Destroy(this.transform.parent.gameObject);
				Destroy(GameObject.Find("RENDER MANAGER").gameObject);
				Destroy(GameObject.Find("InputController").gameObject);
				quit = false;
			}
			
			// pause is cleared only when a pause actually happens, so a request made while blocked
			// or already paused stays set and fires once allowed.
			if(cInput.GetKeyDown("Menu") || pause)
			{
				if(Time.timeScale != 0 && canPause && block == false)
				{
					audioPlayingList = new List<AudioSource>();
				    AudioSource[] audioSourceInScene = (GameObject.FindObjectsOfType(typeof(AudioSource))) as AudioSource[];
				    foreach( AudioSource aud in audioSourceInScene )
				    {
						if(aud.isPlaying)
						{
						  audioPlayingList.Add(aud);
						  aud.Pause();
						}
				    }
					
				  	pause = false;
					
					// Menu camera placement and the map refresh happen only for the key, not for
					// the pause flag.
					if(cInput.GetKeyDown("Menu"))
					{
						GameObject.Find("MenuInGame").GetComponent<MenuInGame>().currentFilming = "menu";
			  			GameObject.Find("MenuInGame").GetComponent<MenuInGame>().menuCamera.transform.localPosition = new Vector3(360,200,60);
			  			GameObject.Find("MapInGame").SendMessage("UpdateMap");
					}
					
					GameObject[] guardObjects;
					GameObject[] gambitGuardObjects;
					GameObject[] alvoObjects;
					GameObject[] alvo2Objects;
					GameObject[] alvo3Objects;
					guardObjects = GameObject.FindGameObjectsWithTag("Guard");
					gambitGuardObjects = GameObject.FindGameObjectsWithTag("GambitGuard");
					alvoObjects = GameObject.FindGameObjectsWithTag("Alvo");
					alvo2Objects = GameObject.FindGameObjectsWithTag("Alvo2");
					alvo3Objects = GameObject.FindGameObjectsWithTag("Alvo3");
					
					guards = new List<PackedSprite>();
					
					foreach(GameObject g in guardObjects)
					{
						guards.Add(g.GetComponent<PackedSprite>());
					}
					
					foreach(GameObject g in gambitGuardObjects)
					{
						guards.Add(g.GetComponent<PackedSprite>());
					}
					
					foreach(GameObject g in alvoObjects)
					{
						guards.Add(g.GetComponent<PackedSprite>());
					}
					
					foreach(GameObject g in alvo2Objects)
					{
						guards.Add(g.GetComponent<PackedSprite>());
					}
					
					foreach(GameObject g in alvo3Objects)
					{
						guards.Add(g.GetComponent<PackedSprite>());
					}
					// Set after the list rebuild, so the pause calls below reach guard and target
					// objects present now.
					Time.timeScale =  0;
					isPaused = true;
					Krat.GetComponent<KratSpriteManager>().paused = true;
					Krat.GetComponent<KratAttackScript>().paused = true;
					Krat.GetComponent<KratEmittedSound>().paused = true;
					Krat.GetComponent<PackedSprite>().PauseAnim();
					foreach(PackedSprite pack in kratDirty)
					{
						pack.PauseAnim();
					}
					
					foreach(PackedSprite pack in kratKey)
					{
						pack.PauseAnim();
					}
					
					if(guards!=null)
					{
						foreach(PackedSprite pack in guards)
						{
							pack.PauseAnim();
						}
					}
					GameObject.Find("MenuInGame").SendMessage("Activate");
				}
			}
			
			// Runs whenever the flag is set, without checking isPaused or timeScale, and plays
			// whatever audioPlayingList holds from the last pause.
			if(unpause)
			{
				foreach(AudioSource aud in audioPlayingList)
				{
				    	aud.Play();
				}
				
				GameObject[] guardObjects;
				GameObject[] gambitGuardObjects;
				GameObject[] alvoObjects;
				GameObject[] alvo2Objects;
				GameObject[] alvo3Objects;
				guardObjects = GameObject.FindGameObjectsWithTag("Guard");
				gambitGuardObjects = GameObject.FindGameObjectsWithTag("GambitGuard");
				alvoObjects = GameObject.FindGameObjectsWithTag("Alvo");
				alvo2Objects = GameObject.FindGameObjectsWithTag("Alvo2");
				alvo3Objects = GameObject.FindGameObjectsWithTag("Alvo3");
				
				guards = new List<PackedSprite>();
				
				foreach(GameObject g in guardObjects)
				{
					guards.Add(g.GetComponent<PackedSprite>());
				}
				
				foreach(GameObject g in gambitGuardObjects)
				{
					guards.Add(g.GetComponent<PackedSprite>());
				}
				
				foreach(GameObject g in alvoObjects)
				{
					guards.Add(g.GetComponent<PackedSprite>());
				}
				
				foreach(GameObject g in alvo2Objects)
				{
					guards.Add(g.GetComponent<PackedSprite>());
				}
				
				foreach(GameObject g in alvo3Objects)
				{
					guards.Add(g.GetComponent<PackedSprite>());
				}
				
				Krat.GetComponent<KratSpriteManager>().paused = false;
				Krat.GetComponent<KratAttackScript>().paused = false;
				Krat.GetComponent<KratEmittedSound>().paused = false;

				Krat.GetComponent<PackedSprite>().UnpauseAnim();
				foreach(PackedSprite pack in kratDirty)
				{
					pack.UnpauseAnim();
				}
				
				foreach(PackedSprite pack in kratKey)
				{
					pack.UnpauseAnim();
				}
				// After this the next loop iteration sees timeScale 1 and unpauses the guard
				// sprites.
				Time.timeScale = 1;
				isPaused = false;
				
				GameObject.Find("MenuInGame").SendMessage("Deactivate");
				unpause = false;
			}
			
			yield return null;
		}
	}
}
