/*
 * Runs the main menu as a state machine over menuStates, all driven from Update. Each frame, input
 * first moves the cursors (option, volumeOptionSelect, confirmState) and adjusts settings. Then
 * the switch eases menuCamera toward the current screen's position, repaints selection materials
 * or dialog objects, and changes state on confirm or cancel. Start picks the first state, checks
 * for a save file to enable Continue, and hides the dialog. Play begins through the StartGame
 * coroutine, which fades and then loads a scene. Volume and language choices go to the static
 * masterVolume and to TranslationManager for other code to read.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Menu : MonoBehaviour {
	public static int textSpeed;
	/// <summary>
	/// Static, so it is shared across scenes; the options screen keeps it within 0 to 1, and it
	/// starts at 0.7.
	/// </summary>
	public static float masterVolume = 0.7f;

	public GameObject    volumeDot , volumeDotSlct, brightDot, brightDotSlct;
	/// <summary>
	/// Row on the options screen: 0 brightness, 1 sound, 2 language; it wraps around at both ends.
	/// </summary>
	int volumeOptionSelect = 0;

	GameObject renderManagerRef;
	/// <summary>
	/// Brightness step, clamped to 0 to 6 and sent to the render manager as M_ChangeLight while
	/// options are open.
	/// </summary>
	int lightLevel;
	
	public AudioClip menuIn;
	public AudioClip menuOut;
	public AudioClip menuChange;
	public AudioClip menuChangeShort;
	public AmbienceAudioPlayer ambienceAudioPlayer;
	public AudioSource audioSource;

	public Material    continueUnavailable, continueAvailable, continueSelected, newGameSelected, newGameUnslct, optionsSelected, optionsUnslct, creditsSelected,
							creditsUnslct, quitSelected, quitUnslct;
	public GameObject  newGameMesh, continueMesh, optionsMesh, creditsMesh, quitMesh;
	
	public enum menuStates
	{
		titleScreen,
		menuScreen,
		optionsScreen,
		newGameConfirm,
		quitConfirm,
		creditsScreen
	}
	
	/// <summary>
	/// Which button of a yes/no dialog is chosen: true means yes, and Left or Right toggles it.
	/// </summary>
	bool   confirmState = false;
	public GameObject confirmMulti,confirmQuit,confirmNew,confirmYes00,confirmYes01,confirmNo00,confirmNo01;
	
	public GameObject  menuCamera;
	/// <summary>
	/// Rate for both the camera slerp and the ambience lerps: each frame closes deltaTime times
	/// this fraction of the remaining gap.
	/// </summary>
	public float cameraSpeedAttenuation;
	/// <summary>
	/// Main menu cursor: 0 new game, 1 continue, 2 options, 3 credits, 4 quit; it wraps past
	/// maxOptions or below zero.
	/// </summary>
	public int option = 0, 
			   maxOptions = 4;
	
	/// <summary>
	/// canLoad means a save file exists for the current slot, so continue is offered. canControl is
	/// recomputed from the camera's height in the screen states. startingGame is set once a scene
	/// load has begun and blocks cursor moves and a second StartGame.
	/// </summary>
	public bool  canLoad = false;
	public bool  canControl  = false;
	public bool  startingGame = false;
	
	public Vector3 titleScreenCameraPos;
	public Vector3 menuScreenCameraPos;
	public Vector3 creditScreenCameraPos;
	public Vector3 optionScreenCameraPos;
	public GameObject alphaReseter;
	public GameObject pressEnter;
	/// <summary>
	/// Keeps the press-enter prompt coroutine from starting every frame on the title screen; it is
	/// cleared on the menu screen.
	/// </summary>
	public bool waitForMenuGfx = false;
	bool axisReset;

	public GameObject languageUnselected, languageSelected, soundUnselected, soundSelected, graphicsUnselected, graphicsSelected;


	/// <summary>
	/// Local copy of the language, seeded from TranslationManager in Start and written back by
	/// CycleLanguage.
	/// </summary>
	TranslationManager.Languages currentLanguage;
	TranslationManager transManReference;

	public menuStates currentMenuState;


	// Use this for initialization
	void Start () 
	{	
		transManReference = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
		currentLanguage = transManReference.currentLanguage;

		GameObject.Find("Fader").GetComponent<FadeTextureMenu>().FadeOut(Color.black);
		// Resets time scale so that WaitForSeconds and the deltaTime-based easing run at normal
		// speed.
		Time.timeScale = 1.0f;
		renderManagerRef = GameObject.Find("RENDER MANAGER");
		// Dialog objects start hidden; ShowDialog turns them on only in the confirm states.
		HideDialog();
		// A GOTOCREDIT object left in the scene opens the menu straight on the credits; destroying
		// it makes that happen only once.
		if ( GameObject.Find("GOTOCREDIT")!=null )
		{
			currentMenuState = menuStates.creditsScreen;
			Destroy(GameObject.Find("GOTOCREDIT"));
		}
		else
			currentMenuState = menuStates.titleScreen;
		
		// The file name is built from the slot (slot 2 gives save2.data) and resolved against the
		// working directory.
		if (System.IO.File.Exists("save" + renderManagerRef.GetComponent<SaveSlotManager>().currentSaveSlot + ".data"))
		{
			canLoad = true;
			continueMesh.GetComponent<MeshRenderer>().material = continueAvailable;
		}
		else 
		{
			canLoad = false;
			continueMesh.GetComponent<MeshRenderer>().material = continueUnavailable;	
		}

		if (GameObject.Find("OpeningControl") != null)
			Destroy(GameObject.Find("OpeningControl"));
	}
	
	// Update is called once per frame
	void Update () 
	{
		#region // Handle input
		if (canControl)
		{
			if (currentMenuState == menuStates.menuScreen)
			{
				// Navigation is frozen once StartGame has begun.
				if (!startingGame)
				{
					if (cInput.GetKeyDown("Up"))
					{
						audio.PlayOneShot(menuChangeShort);
						option --;
					}
					else if (cInput.GetKeyDown("Down"))
					{
						audio.PlayOneShot(menuChangeShort);
						option ++;
					}
					// Continue is skipped when there is no save. An Up press that lands on it
					// steps on to 0, a Down press steps on to 2, and with no key it falls back to
					// 0. For example, Up from options (2) gives 1, then 0.
					if (!canLoad && option==1)
					{
						if (cInput.GetKeyDown("Up"))
						{
							option --;
						}
						else if (cInput.GetKeyDown("Down"))
						{
							option ++;
						}
						else
						{
							option --;
						}
					}
					// Wrap: Up from 0 gives maxOptions (quit), and Down from quit gives 0.
					if (option < 0)
						option = maxOptions;
					if (option > maxOptions)
						option = 0;
				}
			}
			if (currentMenuState == menuStates.optionsScreen)
			{
				if (cInput.GetKeyDown("Up"))
				{
					audio.PlayOneShot(menuChangeShort);
					volumeOptionSelect --;
				}
				else if (cInput.GetKeyDown("Down"))
				{
					audio.PlayOneShot(menuChangeShort);
					volumeOptionSelect ++;
				}
				if (volumeOptionSelect < 0)
					volumeOptionSelect = 2;
				if (volumeOptionSelect > 2)
					volumeOptionSelect = 0;
				if(volumeOptionSelect == 0)
				{
					graphicsSelected.renderer.enabled = true;
					languageSelected.renderer.enabled = false;
					soundSelected.renderer.enabled = false;
				}
				else if (volumeOptionSelect == 1)
				{
					graphicsSelected.renderer.enabled = false;
					languageSelected.renderer.enabled = false;
					soundSelected.renderer.enabled = true;
				}
				else if (volumeOptionSelect == 2)
				{
					graphicsSelected.renderer.enabled = false;
					languageSelected.renderer.enabled = true;
					soundSelected.renderer.enabled = false;
				}
				// Volume moves continuously while a key is held: one second of holding sweeps the
				// whole 0 to 1 range, before the clamp below.
				if (volumeOptionSelect == 1)
				{
					if (cInput.GetKey("Right"))
					{
						masterVolume += Time.deltaTime;
					}
					if (cInput.GetKey("Left"))
					{
						masterVolume -= Time.deltaTime;
					}
				}
				if (volumeOptionSelect == 0)
				{
					// Brightness moves one step per press, not while held.
					if (cInput.GetKeyDown("Right"))
					{
						lightLevel ++;
					}
					else if (cInput.GetKeyDown("Left"))
					{
						lightLevel --;
					}
					lightLevel = lightLevel > 6 ? 6 : lightLevel;
					lightLevel = lightLevel < 0 ? 0 : lightLevel;
				}
				if (volumeOptionSelect == 2)
				{
					if (cInput.GetKeyDown("Right"))
					{
						CycleLanguage(1);
					}
					else if (cInput.GetKeyDown("Left"))
					{
						CycleLanguage(-1);
					}
				}
				// Clamped after both keys are applied, so a long frame cannot push volume past 1
				// or below 0.
				if (masterVolume > 1.0f)
					masterVolume = 1.0f;
				if (masterVolume < 0.0f)
					masterVolume = 0.0f;
			}
		}
		// Ambience levels ease toward the options-screen targets with a deltaTime-scaled lerp, so
		// each frame closes part of the gap instead of snapping; this runs even when canControl is
		// false.
		if (currentMenuState == menuStates.optionsScreen)
		{
			ambienceAudioPlayer.OutsideDefines.ambientVolume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.ambientVolume, 0.45f, Time.deltaTime * cameraSpeedAttenuation);
			ambienceAudioPlayer.OutsideDefines.music1Volume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.music1Volume, 0.45f, Time.deltaTime * cameraSpeedAttenuation);
			ambienceAudioPlayer.OutsideDefines.music2Volume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.music2Volume, 0.35f,Time.deltaTime * cameraSpeedAttenuation);
			ambienceAudioPlayer.OutsideDefines.music3Volume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.music3Volume, 0.45f, Time.deltaTime * cameraSpeedAttenuation);
			ambienceAudioPlayer.OutsideDefines.music4Volume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.music4Volume, 0.35f, Time.deltaTime * cameraSpeedAttenuation);
			ambienceAudioPlayer.OutsideDefines.music5Volume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.music5Volume, 0.8f,Time.deltaTime * cameraSpeedAttenuation);
		}
		else
		{
			ambienceAudioPlayer.OutsideDefines.ambientVolume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.ambientVolume, 0.01f, Time.deltaTime * cameraSpeedAttenuation);
			ambienceAudioPlayer.OutsideDefines.music1Volume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.ambientVolume, 0.01f, Time.deltaTime * cameraSpeedAttenuation);
			ambienceAudioPlayer.OutsideDefines.music2Volume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.ambientVolume, 0.01f, Time.deltaTime * cameraSpeedAttenuation);
			ambienceAudioPlayer.OutsideDefines.music3Volume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.ambientVolume, 0.01f, Time.deltaTime * cameraSpeedAttenuation);
			ambienceAudioPlayer.OutsideDefines.music4Volume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.ambientVolume, 0.01f, Time.deltaTime * cameraSpeedAttenuation);
			ambienceAudioPlayer.OutsideDefines.music5Volume 	= Mathf.Lerp(ambienceAudioPlayer.OutsideDefines.ambientVolume, 0.01f, Time.deltaTime * cameraSpeedAttenuation);
		}
		// Left and Right flip the yes/no choice; this is not gated by canControl and is ignored
		// once a game is starting.
		if (currentMenuState == menuStates.newGameConfirm)
		{
			if (cInput.GetKeyDown("Right") || cInput.GetKeyDown("Left"))
			{
				if (!startingGame)
				{
					if (confirmState  == true)
						confirmState = false;
					else
						confirmState = true;
				}
			}
		}
		if (currentMenuState == menuStates.quitConfirm)
		{
			if (cInput.GetKeyDown("Right") || cInput.GetKeyDown("Left"))
			{
				if (!startingGame)
				{
					if (confirmState  == true)
						confirmState = false;
					else
						confirmState = true;
				}
			}
		}
		#endregion
		
		// Per-state work: move the camera, refresh the visuals, and act on confirm or cancel.
		switch (currentMenuState)
		{
			// Title Screen
		case menuStates.titleScreen:
			moveCamera(titleScreenCameraPos);
			if (titleScreenCameraPos.y * 1.01f > menuCamera.transform.position.y || titleScreenCameraPos.y * 0.99f < menuCamera.transform.position.y)
				canControl = true;
			else
				canControl = false;
			
			if (canControl)
			{
				if (!waitForMenuGfx)
				{
					// The prompt appears 2.5 seconds after the title screen becomes controllable.
					StartCoroutine("WaitForPressGfx");
					waitForMenuGfx = true;	
				}
				if (cInput.GetKeyDown("Investigate") || cInput.GetKeyDown("Action") || cInput.GetKeyDown("Menu"))
				{
					if (!audioSource.isPlaying && audioSource.enabled)
					{
						audioSource.clip = menuChange;
						audioSource.Play();
					}
					GameObject.Find("pressEnter").SendMessage("Disappear");
					// The cursor opens on continue when a save exists, and on new game otherwise.
					if (canLoad)
						option = 1;
					else
						option = 0;
					currentMenuState = menuStates.menuScreen;
				}
			}
			break;
		// Menu Screen
		case menuStates.menuScreen:
		{
			// Re-arms the title prompt for the next visit and keeps it hidden here.
			waitForMenuGfx = false;
			GameObject.Find("pressEnter").SendMessage("Disappear");
			moveCamera(menuScreenCameraPos);
			if (menuScreenCameraPos.y * 1.01f > menuCamera.transform.position.y || menuScreenCameraPos.y * 0.99f < menuCamera.transform.position.y)
				canControl = true;
			else
				canControl = false;
			
			// Every button's material is reassigned each frame from option; continue shows the
			// unavailable material when there is no save and it is not selected.
			if (option == 0)
				newGameMesh.GetComponent<MeshRenderer>().material = newGameSelected;
			else
				newGameMesh.GetComponent<MeshRenderer>().material = newGameUnslct;
			if (option == 1)
				continueMesh.GetComponent<MeshRenderer>().material = continueSelected;
			else if (canLoad)
				continueMesh.GetComponent<MeshRenderer>().material = continueAvailable;	
			else 
				continueMesh.GetComponent<MeshRenderer>().material = continueUnavailable;	
			
			if (option == 2)
				optionsMesh.GetComponent<MeshRenderer>().material = optionsSelected;
			else
				optionsMesh.GetComponent<MeshRenderer>().material = optionsUnslct;
		
			if (option == 3)
				creditsMesh.GetComponent<MeshRenderer>().material = creditsSelected;
			else
				creditsMesh.GetComponent<MeshRenderer>().material = creditsUnslct;
			
			if (option == 4)
				quitMesh.GetComponent<MeshRenderer>().material = quitSelected;
			else
				quitMesh.GetComponent<MeshRenderer>().material = quitUnslct;
			
			if (canControl)
			{
				if (cInput.GetKeyDown("Cancel") || cInput.GetKeyDown("Stealth"))
				{
					if (!audioSource.isPlaying && audioSource.enabled)
					{
						audioSource.clip = menuOut;
						audioSource.Play();
					}
					currentMenuState = menuStates.titleScreen;
				}
				
				// Confirm dispatches on option. Continue loads straight away, while new game asks
				// for confirmation only when a save exists.
				if (cInput.GetKeyDown("Investigate") || cInput.GetKeyDown("Action") || cInput.GetKeyDown("Menu"))
				{
					if (option == 4)
					{
						currentMenuState = menuStates.quitConfirm;
					}
					else if (option == 3)
					{
						if (!audioSource.isPlaying && audioSource.enabled)
						{
							audioSource.clip = menuChange;
							audioSource.Play();
						}
						currentMenuState = menuStates.creditsScreen;
					}
					else if (option == 2)
					{
						if (!audioSource.isPlaying && audioSource.enabled)
						{
							audioSource.clip = menuChange;
							audioSource.Play();
						}
						currentMenuState = menuStates.optionsScreen;
					}
					else if (option == 1)
					{
						Destroy(alphaReseter);
					
						if (!audioSource.isPlaying && audioSource.enabled)
						{
							audioSource.clip = menuIn;
							audioSource.Play();
						}
						if (!startingGame)
							StartCoroutine("StartGame", false);
					}
					else if (option == 0)
					{
						if (canLoad)
						{
							currentMenuState = menuStates.newGameConfirm;
						}
						else
						{
							if (!audioSource.isPlaying && audioSource.enabled)
							{
								audioSource.clip = menuIn;
								audioSource.Play();
							}
							if (!startingGame)
								StartCoroutine("StartGame", true);
						}
					}
				}
			}
		} 
		break;
		
		// New Game Confirm
		case menuStates.newGameConfirm:
			// Called every frame in this state; it only enables objects, so repeating it changes
			// nothing.
			ShowDialog(menuStates.newGameConfirm);
			
			// Yes01 and No00 are shown when yes is chosen, and Yes00 and No01 when no is chosen.
			if (confirmState == true)
			{
				confirmYes01.SetActive(true);
				confirmYes00.SetActive(false);
				confirmNo01.SetActive(false);
				confirmNo00.SetActive(true);
				
			}
			else
			{
				confirmYes01.SetActive(false);
				confirmYes00.SetActive(true);
				confirmNo01.SetActive(true);
				confirmNo00.SetActive(false);
			}
			
			// Yes starts a new game; no hides the dialog and returns to the menu with the cursor
			// unchanged.
			if (cInput.GetKeyDown("Investigate") || cInput.GetKeyDown("Action") || cInput.GetKeyDown("Menu"))
			{
				if (confirmState)
				{
					if (!audioSource.isPlaying && audioSource.enabled)
					{
						audioSource.clip = menuIn;
						audioSource.Play();
					}
					if (!startingGame)
						StartCoroutine("StartGame", true);
				}
				else
				{
					HideDialog();
					currentMenuState = menuStates.menuScreen;
				}
			}		
			break;
		
		// Quit Confirm
		case menuStates.quitConfirm:
			ShowDialog(menuStates.quitConfirm);
			
			if (confirmState == true)
			{
				confirmYes01.SetActive(true);
				confirmYes00.SetActive(false);
				confirmNo01.SetActive(false);
				confirmNo00.SetActive(true);
				
			}
			else
			{
				confirmYes01.SetActive(false);
				confirmYes00.SetActive(true);
				confirmNo01.SetActive(true);
				confirmNo00.SetActive(false);
			}
			
			if (cInput.GetKeyDown("Investigate") || cInput.GetKeyDown("Action") || cInput.GetKeyDown("Menu"))
			{
				// Yes calls Application.Quit, which has no effect in the editor; no returns to the
				// menu.
				if (confirmState)
				{
					Application.Quit();
				}
				else
				{
					HideDialog();
					currentMenuState = menuStates.menuScreen;
				}
			}
			break;
			
		// Options Screen
			case menuStates.optionsScreen:
			moveCamera(optionScreenCameraPos);
			if (optionScreenCameraPos.y * 1.05f > menuCamera.transform.position.y || optionScreenCameraPos.y * 0.95f < menuCamera.transform.position.y)
				canControl = true;
			else
				canControl = false;
			// Brightness is pushed to the render manager every frame while this screen is active,
			// not only when it changes.
			renderManagerRef.SendMessage("M_ChangeLight", lightLevel);	
			
			// The sliders map 0 to 1 onto x from 28.2 to 31.82, so volume 0.7 gives 30.734. The
			// volume dots set world position, while the brightness dots set local position.
			volumeDot.transform.position = new Vector3(Mathf.Lerp(28.2f, 31.82f, masterVolume), volumeDot.transform.position.y, volumeDot.transform.position.z);		
			
			volumeDotSlct.transform.position = new Vector3(Mathf.Lerp(28.2f, 31.82f, masterVolume), volumeDotSlct.transform.position.y, volumeDotSlct.transform.position.z);		
			
			// lightLevel 3 gives 3/6 = 0.5, so x = 30.01.
			brightDot.transform.localPosition = new Vector3(Mathf.Lerp(28.2f, 31.82f, (float)lightLevel/6.0f), brightDot.transform.localPosition.y, brightDot.transform.localPosition.z);		
			
			brightDotSlct.transform.localPosition = new Vector3(Mathf.Lerp(28.2f, 31.82f, (float)lightLevel/6.0f), brightDotSlct.transform.localPosition.y, brightDotSlct.transform.localPosition.z);		
			
			// On the language row neither branch runs, so the dot highlights keep their previous
			// state.
			if (volumeOptionSelect == 1)
			{
				volumeDotSlct.GetComponent<MeshRenderer>().enabled = true;
				brightDotSlct.GetComponent<MeshRenderer>().enabled = false;
			}
			if (volumeOptionSelect == 0)
			{
				volumeDotSlct.GetComponent<MeshRenderer>().enabled = false;
				brightDotSlct.GetComponent<MeshRenderer>().enabled = true;
			}
			
			if (canControl)
			{
				if (cInput.GetKeyDown("Cancel") || cInput.GetKeyDown("Stealth"))
				{
					if (!audioSource.isPlaying && audioSource.enabled)
					{
						audioSource.clip = menuOut;
						audioSource.Play();
					}
					currentMenuState = menuStates.menuScreen;
				}
			}
			break;
			
			// Credits Screen
			case menuStates.creditsScreen:
			moveCamera(creditScreenCameraPos);
			if (creditScreenCameraPos.y * 1.05f > menuCamera.transform.position.y || creditScreenCameraPos.y * 0.95f < menuCamera.transform.position.y)
				canControl = true;
			else
				canControl = false;
			
			if (canControl)
			{
				if (cInput.GetKeyDown("Cancel") || cInput.GetKeyDown("Stealth"))
				{
					if (!audioSource.isPlaying && audioSource.enabled)
					{
						audioSource.clip = menuOut;
						audioSource.Play();
					}
					currentMenuState = menuStates.menuScreen;
				}
			}
			break;
		
		}
		
	}
	
	/// <summary>
	/// Vector3.Slerp treats both positions as vectors from the origin and interpolates direction
	/// and length, so the camera arcs instead of moving in a straight line. Each call covers a
	/// deltaTime-scaled fraction of the remaining distance, and movement stops only when the
	/// position matches exactly.
	/// </summary>
	public void moveCamera(Vector3 position)
	{
		if (menuCamera.transform.position != position)
		{
			menuCamera.transform.position = Vector3.Slerp(menuCamera.transform.position, position, Time.deltaTime * cameraSpeedAttenuation);
		}
	}
	
	/// <summary>
	/// startingGame is set before the first yield so that the checks in Update refuse a second
	/// start. The scene loads 0.8 s after the fade is requested: OPENING for a new game, 0_0 for
	/// continue.
	/// </summary>
	IEnumerator StartGame(bool newgame)
	{
		startingGame = true;
		GameObject.Find("Fader").SendMessage("DoTheFade", Color.black);
		yield return new WaitForSeconds(0.8f);
		if (newgame)
		{	
			Application.LoadLevel("OPENING");
		}
		else
		{	
			Application.LoadLevel("0_0");
		}
	}
	
	/// <summary>
	/// Turns on the shared frame plus the prompt for the given state; it does not turn off the
	/// other prompt, and any other state does nothing.
	/// </summary>
	public void ShowDialog(menuStates state)
	{
		if (state == menuStates.newGameConfirm)
		{
			confirmMulti.SetActive(true);
			confirmNew.SetActive(true);
		}
		if (state == menuStates.quitConfirm)
		{
			confirmMulti.SetActive(true);
			confirmQuit.SetActive(true);
		}
	}
	
	/// <summary>
	/// Turns off every dialog object, including all four yes/no variants, which the confirm states
	/// re-enable each frame.
	/// </summary>
	public void HideDialog()
	{
		confirmMulti.SetActive(false);
		confirmQuit.SetActive(false);
		confirmNew.SetActive(false);
		confirmYes00.SetActive(false);
		confirmNo00.SetActive(false);
		confirmNo01.SetActive(false);
		confirmYes01.SetActive(false);
	}

	/// <summary>
	/// Steps currentLanguage around the ring en_us, pt_br, cz, fr. A positive argument moves
	/// forward and zero or negative moves backward: fr with 1 becomes en_us, and en_us with -1
	/// becomes fr. A language outside these four is left as it is. The result is written to
	/// TranslationManager and LanguageChangedEvent is raised even if nothing changed.
	/// </summary>
	public void CycleLanguage(int cyclePolarity)
	{
		
		switch (currentLanguage)
		{
			case TranslationManager.Languages.en_us: if (cyclePolarity > 0)  { currentLanguage = TranslationManager.Languages.pt_br;    
							   											print("changing from en_us to " + currentLanguage.ToString()); }
													 else {				   	   currentLanguage = TranslationManager.Languages.fr;      
																			   print("changing from en_us to " + currentLanguage.ToString()); }
													 break;
			
			case TranslationManager.Languages.pt_br: if (cyclePolarity > 0)  { currentLanguage = TranslationManager.Languages.cz;    
							   											print("changing from pt_br to " + currentLanguage.ToString()); }
													 else {				   	   currentLanguage = TranslationManager.Languages.en_us;      
																			   print("changing from pt_br to " + currentLanguage.ToString()); }
													 break;
				
			case TranslationManager.Languages.cz   : if (cyclePolarity > 0)  { currentLanguage = TranslationManager.Languages.fr;    
							   											print("changing from cz to " + currentLanguage.ToString()); }
													 else {				   	   currentLanguage = TranslationManager.Languages.pt_br;      
																			   print("changing from cz to " + currentLanguage.ToString()); }
													 break;
	
			case TranslationManager.Languages.fr:    if (cyclePolarity > 0)  { currentLanguage = TranslationManager.Languages.en_us;    
							   											print("changing from fr to " + currentLanguage.ToString()); }
													 else {				   	   currentLanguage = TranslationManager.Languages.cz;      
																			   print("changing from fr to " + currentLanguage.ToString()); }
													 break;
		}
		print("changing language...");
		transManReference.currentLanguage = currentLanguage;
		EventManager.LanguageChangedEvent();
	}

	/// <summary>
	/// Started from the title screen; it sends Appear to the pressEnter object after 2.5 seconds.
	/// </summary>
	IEnumerator WaitForPressGfx()
	{
		yield return new WaitForSeconds(2.5f );
		GameObject.Find("pressEnter").SendMessage("Appear");
	}
}
