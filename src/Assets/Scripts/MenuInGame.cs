using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pause menu driven by the string in currentFilming: Update pins the menu camera to one of four
/// fixed spots, handles the keys for the current view, and slides the camera toward a new spot
/// while the state starts with "goTo". Activate and Deactivate are private. Other components can
/// therefore reach them only by name, for example through SendMessage. ActualizateData fills every
/// panel from game state each time the menu opens.
/// </summary>
public class MenuInGame : MonoBehaviour
{
	/// <summary>
	/// Gates only the input block of Update. The camera pinning and sliding blocks still run while
	/// this is false. Activate sets it and Deactivate clears it.
	/// </summary>
	public bool isActive;

	/// <summary>
	/// Used as the Slerp fraction after multiplying by Time.fixedDeltaTime. With a fixed step of
	/// 0.02 the fraction is 100 * 0.02 = 2, which Slerp clamps to 1, so the camera reaches its
	/// target in a single frame.
	/// </summary>
	public float movingSpeed = 100.0f;
	/// <summary>
	/// Resting values "menu", "map", "obj" and "opt" pin the camera. Values "goToMenu", "goToMap",
	/// "goToObj" and "goToOpt" slide it and then switch to the matching resting value. Any other
	/// string moves nothing and handles no input.
	/// </summary>
	public string currentFilming = "menu";

	/// <summary>
	/// Each On/Off pair is one menu entry; ShowMenuOptions shows the On object for the selected
	/// index and the Off object for the rest. The Map pair marks index 1, which CheckMenuKeys uses
	/// to open the options view.
	/// </summary>
	public GameObject ResumeOn;
	public GameObject ResumeOff;
	public GameObject MapOn;
	public GameObject MapOff;
	public GameObject QuitOn;
	public GameObject QuitOff;
	/// <summary>
	/// Selected entry in the main view, kept in 0..2 by CheckMenuKeys and reset to 0 by Activate.
	/// </summary>
	int currOption;

	/// <summary>
	/// Enabled only between Activate and Deactivate.
	/// </summary>
	public Camera menuCamera;
	/// <summary>
	/// Every close path sets canPause to false, sends "Unblock" and then sets unpause to true, in
	/// that order.
	/// </summary>
	public PauseManager pauseManagerReference;
	private GameManager2 overlordReference;
	private KratSpriteManager kratReference;
	private KratAttackArea kratAttackAreaReference;

	/// <summary>
	/// The map spot is 80 units along +x from the menu spot, the objects spot 80 units along -x,
	/// and the options spot 80 units along +z.
	/// </summary>
	Vector3 mapCameraPosition = new Vector3 (440f, 997f, 60f);
	Vector3 menuCameraPosition = new Vector3 (360f, 997f, 60f);
	Vector3 objCameraPosition = new Vector3 (280f, 997f, 60f);
	Vector3 optionsCameraPosition = new Vector3 (360f, 997f, 140f);

	//for filling menu
	public GameObject target0;
	/// <summary>
	/// target0..target3 and contract00..contract04 are mutually exclusive panels; every branch of
	/// ActualizateData turns on exactly one of each.
	/// </summary>
	public GameObject target1;
	public GameObject target2;
	public GameObject target3;
	/// <summary>
	/// Shown through their MeshRenderer rather than SetActive, one per dirt step of 25, 50, 75 and
	/// 100.
	/// </summary>
	public GameObject dirt1;
	public GameObject dirt2;
	public GameObject dirt3;
	public GameObject dirt4;
	/// <summary>
	/// ActualizateData turns these on or off from the player's fullyVisible and currVisibility
	/// values.
	/// </summary>
	public GameObject fullVisible;
	public GameObject noVisible;
	public GameObject vis000;
	public GameObject vis025;
	public GameObject vis050;
	public GameObject vis075;
	public GameObject vis100;

	/// <summary>
	/// Its type is overwritten with the carried key's type before textKey is chosen from the Ag..Sn
	/// assets below.
	/// </summary>
	public DoorKey meshKey;
	public TextMesh textKey;
	/// <summary>
	/// SetUpTranslatedTexts replaces these and the mini object texts at Start for any language
	/// other than en_us.
	/// </summary>
	public TextAsset Ag;
	public TextAsset Au;
	public TextAsset Cu;
	public TextAsset Fe;
	public TextAsset Hg;
	public TextAsset Pb;
	public TextAsset Sn;

	/// <summary>
	/// Gets its material from miniObjGraphs and its caption from the matching asset below, chosen
	/// by what the player holds.
	/// </summary>
	public GameObject meshMiniObject;
	public TextMesh textMiniObject;
	public TextAsset Alchemic1;
	public TextAsset Alchemic2;
	public TextAsset Alchemic3;
	public TextAsset Artefact;
	public TextAsset Filter;
	public TextAsset Hematite;
	public TextAsset Bismuth;
	public TextAsset AquaRegis;
	public TextAsset Ruby;
	public TextAsset WaterVial;
	public TextAsset WineVial;
	public TextAsset MilkVial;
	public TextAsset LesserKey;

	/// <summary>
	/// Row A serves a maximum of 1 poison attack, B a maximum of 2 and C a maximum of 3. Each row
	/// has one object per used count. poisonD replaces all rows when stunPoison is set.
	/// </summary>
	public GameObject poisonA0;
	public GameObject poisonA1;
	public GameObject poisonB0;
	public GameObject poisonB1;
	public GameObject poisonB2;
	public GameObject poisonC0;
	public GameObject poisonC1;
	public GameObject poisonC2;
	public GameObject poisonC3;
	public GameObject poisonD;

	/// <summary>
	/// UpdatePoolsInfo turns on exactly one of these per call.
	/// </summary>
	public GameObject pool1;
	public GameObject pool12;
	public GameObject pool123;
	public GameObject poolAll;
	public GameObject pool124;
	public GameObject pool13;
	public GameObject pool134;
	public GameObject pool14;
	public GameObject poolSA;

	public GameObject contract00;
	public GameObject contract01;
	public GameObject contract02;
	public GameObject contract03;
	public GameObject contract04;

	/// <summary>
	/// An entry is used when its asset name equals the loaded level name plus "_note". Null entries
	/// are skipped.
	/// </summary>
	public List<TextAsset> progressNotes;
	public TextAsset defaultNote;
	public TextMesh textNotes;

	bool axisUp, axisDown;

	//for managaAudio on listener
	public ManagaAudioListener managaAudioListener;

	//for geting materials of minis
	public MiniObjectHolder.MiniObjectGraphic miniObjGraphs;

	//sub-menu's
	public MObjectsInGame MObjectsInGameReference;
	/// <summary>
	/// Its own currOption value 2 is read here as the way back to the main view.
	/// </summary>
	public MOptionsInGame MOptionsInGameReference;

	/// <summary>
	/// Hidden while the menu is open and shown again by Deactivate.
	/// </summary>
	[SerializeField]
	GameObject tutorialGraphics;

	/// <summary>
	/// Finds scene objects by fixed names and by the "Player" tag. GameObject.Find returns null for
	/// a missing name, so the chained GetComponent then throws a NullReferenceException.
	/// </summary>
	void Start ()
	{
		// Needed only to read the current language for SetUpTranslatedTexts.
		TranslationManager tranManagRef = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
		overlordReference = GameObject.Find ("OverLord").GetComponent<GameManager2>();
		kratReference = GameObject.FindGameObjectWithTag("Player").GetComponent<KratSpriteManager> ();
		kratAttackAreaReference = kratReference.GetComponentInChildren<KratAttackArea>();


		// Hidden at start; UpdatePoolsInfo enables it again only when sammyFlag and
		// contractIsBroken are both set.
		GameObject.Find ("SealSammy").renderer.enabled = false;
		//SetUp Translated Texts
		SetUpTranslatedTexts (tranManagRef.currentLanguage);
		// Replaces any listener assigned in the inspector. Activate and Deactivate write its
		// targetVolume, so this object must exist in the scene.
		managaAudioListener = GameObject.Find ("AudioListener").GetComponent<ManagaAudioListener> ();
	}

	/// <summary>
	/// Runs three steps each frame: pin the camera for a resting state, read input when active,
	/// then advance any transition. Because movement runs after input, a key that sets a "goTo"
	/// state starts the slide in the same frame.
	/// </summary>
	void Update ()
	{
		// Transitional states skip this chain, which leaves the camera free for the Slerp below.
		if (currentFilming == "map") 
		{
			menuCamera.transform.localPosition = mapCameraPosition;
		} 
		else if (currentFilming == "menu") 
		{
			menuCamera.transform.localPosition = menuCameraPosition;
		} 
		else if (currentFilming == "obj") 
		{
			menuCamera.transform.localPosition = objCameraPosition;
		} 
		else if (currentFilming == "opt") 
		{
			menuCamera.transform.localPosition = optionsCameraPosition;
		}


		//INPUTS
		if (isActive) 
		{
			// Keys are also read while the camera is still sliding back to the menu. The selection
			// can therefore change before the slide ends.
			if (currentFilming == "menu" || currentFilming == "goToMenu") {
				CheckMenuKeys ();
				ShowMenuOptions ();
			} else if (currentFilming == "map" || currentFilming == "goToMap") {
				// Closes the whole pause from the map view. currentFilming stays "map", so the
				// next Activate opens on the map.
				if (cInput.GetKeyDown("Cancel") || cInput.GetKeyDown("Menu")) 
				{
					pauseManagerReference.canPause = false;
					pauseManagerReference.SendMessage("Unblock");
					pauseManagerReference.unpause = true;
				}
				
				// Left or Stealth returns to the main view, which lies 80 units in -x from the
				// map.
				if (cInput.GetKeyDown("Left") || cInput.GetKeyDown("Stealth")) 
				{
					currentFilming="goToMenu";
				}
			} else if (currentFilming == "obj" || currentFilming == "goToObj") {

				// Set every frame in this view, including during the slide in, so the objects
				// submenu takes input as soon as the view is chosen.
				MObjectsInGameReference.isActive = true;

				// While the submenu's text is hidden, Right or Stealth leaves the view. While it
				// is shown, Stealth only hides the text, so leaving takes a second press.
				if(!MObjectsInGameReference.isTextActive)
				{
					if (cInput.GetKeyDown("Right") || cInput.GetKeyDown("Stealth")) 
					{
						currentFilming="goToMenu";
						MObjectsInGameReference.HideText();
						MObjectsInGameReference.isActive = false;
					}
				}
				//if text is active
				else
				{
					if(cInput.GetKeyDown("Stealth"))
					{
						MObjectsInGameReference.HideText();
					}
				}

				// Closes the pause from the objects view whether or not the text is shown. The
				// submenu is hidden and deactivated before the pause manager is told to unpause.
				if (cInput.GetKeyDown("Cancel") || cInput.GetKeyDown("Menu")) 
				{
					MObjectsInGameReference.HideText();
					MObjectsInGameReference.isActive = false;
					pauseManagerReference.canPause = false;
					pauseManagerReference.SendMessage("Unblock");
					pauseManagerReference.unpause = true;
				}
				
			} else if (currentFilming == "opt" || currentFilming == "goToOpt") {

				// The else-if chain allows only one action per frame: Stealth steps back, a
				// confirm key steps back only on the submenu's entry 2, and Cancel or Menu closes
				// the pause. Other confirm presses are left to the options submenu.
				if (cInput.GetKeyDown("Stealth")) 
				{
					MOptionsInGameReference.Deactivate();
					currentFilming="goToMenu";
				} else if (cInput.GetKeyDown("Action") || cInput.GetKeyDown("Investigate") || cInput.GetKeyDown("MenuConfirm")) 
				{
					if(MOptionsInGameReference.currOption == 2)
					{
						MOptionsInGameReference.Deactivate();
						currentFilming="goToMenu";
					}
				}
				else if (cInput.GetKeyDown("Cancel") || cInput.GetKeyDown("Menu")) 
				{
					MOptionsInGameReference.Deactivate();
					pauseManagerReference.canPause = false;
					pauseManagerReference.SendMessage("Unblock");
					pauseManagerReference.unpause = true;
				}
			}
		}

		//MOVEMENT
		if (currentFilming == "goToMap") 
		{
			// The slide ends once the camera is within 0.1 units of the target. The state then
			// switches to the resting value, and the next frame's pin sets the exact position.
			if (Vector3.Distance (menuCamera.transform.position, mapCameraPosition) > 0.1f) 
			{
				// Vector3.Slerp treats both points as vectors from the world origin, so the path
				// arcs around the origin rather than running straight. The fraction is clamped to
				// 0..1.
				menuCamera.transform.position = Vector3.Slerp (menuCamera.transform.position, mapCameraPosition, movingSpeed * Time.fixedDeltaTime);
			} 
			else 
			{
				currentFilming = "map";
			}
		} 
		else if (currentFilming == "goToMenu") 
		{
			if (Vector3.Distance (menuCamera.transform.position, menuCameraPosition) > 0.1f) 
			{
				menuCamera.transform.position = Vector3.Slerp (menuCamera.transform.position, menuCameraPosition, movingSpeed * Time.fixedDeltaTime);
			} 
			else 
			{
				currentFilming = "menu";
			}
		}
		else if (currentFilming == "goToObj") 
		{
			if (Vector3.Distance (menuCamera.transform.position, objCameraPosition) > 0.1f) 
			{
				menuCamera.transform.position = Vector3.Slerp (menuCamera.transform.position, objCameraPosition, movingSpeed * Time.fixedDeltaTime);
			} 
			else 
			{
				currentFilming = "obj";
			}
		} 
		else if (currentFilming == "goToOpt") 
		{
			if (Vector3.Distance (menuCamera.transform.position, optionsCameraPosition) > 0.1f) 
			{
				menuCamera.transform.position = Vector3.Slerp (menuCamera.transform.position, optionsCameraPosition, movingSpeed * Time.fixedDeltaTime);
			} 
			else 
			{
				currentFilming = "opt";
			}
		}

	}

	/// <summary>
	/// The four direction keys are exclusive through else-if. The confirm and close checks below
	/// are separate ifs, so one frame can both confirm an entry and close the pause.
	/// </summary>
	void CheckMenuKeys ()
	{
		if(cInput.GetKeyDown("Up"))
		{
			// The selection clamps rather than wraps: Up at 0 stays 0, and Down at 2 stays 2.
			currOption--;
			if(currOption<0)
				currOption=0;
		} 
		else if (cInput.GetKeyDown("Down"))
		{
			currOption++;
			if(currOption>2)
				currOption=2;
		} 
		else if (cInput.GetKeyDown("Right"))
		{
			// The map object is told to refresh and to show its arrow before the camera starts
			// sliding. If no object named "MapInGame" exists, Find returns null and the call
			// throws.
			GameObject.Find("MapInGame").SendMessage("UpdateMap");
			GameObject.Find("MapInGame").SendMessage("ActivateArrow");
			currentFilming="goToMap";
		}
		else if (cInput.GetKeyDown("Left"))
		{
			currentFilming="goToObj";
		}

		// Entry 0 closes the pause, entry 1 starts the slide to the options view and activates
		// that submenu, and entry 2 requests quitting.
		if (cInput.GetKeyDown("Action") || cInput.GetKeyDown("Investigate") || cInput.GetKeyDown("MenuConfirm")) 
		{
			if(currOption== 0)
			{
				pauseManagerReference.canPause = false;
				pauseManagerReference.SendMessage("Unblock");
				pauseManagerReference.unpause = true;
			}
			if(currOption==1)
			{
				currentFilming = "goToOpt";
				MOptionsInGameReference.Activate();

			}
			else if(currOption==2)
			{
				// The log message is sent only when an object with that tag exists. It goes out
				// before quit is set.
				if(GameObject.FindGameObjectWithTag("GameLogger")!=null)
				{
					GameObject.FindGameObjectWithTag("GameLogger").SendMessage("GenerateLog");
				}
				pauseManagerReference.quit = true;
			}
		}

		// In the main view Stealth closes the whole pause, while in the map, objects and options
		// views it steps back to this view.
		if (cInput.GetKeyDown("Cancel")||cInput.GetKeyDown("Stealth") || cInput.GetKeyDown("Menu")) 
		{
			pauseManagerReference.canPause = false;
			pauseManagerReference.SendMessage("Unblock");
			pauseManagerReference.unpause = true;
		}

	}

	/// <summary>
	/// Values outside 0..2 would leave all six objects as they were; CheckMenuKeys never produces
	/// such a value.
	/// </summary>
	void ShowMenuOptions()
	{
		if(currOption==0)
		{
			ResumeOn.gameObject.SetActive(true);
			ResumeOff.gameObject.SetActive(false);
			MapOn.gameObject.SetActive(false);
			MapOff.gameObject.SetActive(true);
			QuitOn.gameObject.SetActive(false);
			QuitOff.gameObject.SetActive(true);
		}
		else if(currOption==1)
		{
			ResumeOn.gameObject.SetActive(false);
			ResumeOff.gameObject.SetActive(true);
			MapOn.gameObject.SetActive(true);
			MapOff.gameObject.SetActive(false);
			QuitOn.gameObject.SetActive(false);
			QuitOff.gameObject.SetActive(true);
		}
		else if(currOption==2)
		{
			ResumeOn.gameObject.SetActive(false);
			ResumeOff.gameObject.SetActive(true);
			MapOn.gameObject.SetActive(false);
			MapOff.gameObject.SetActive(true);
			QuitOn.gameObject.SetActive(true);
			QuitOff.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Refreshes every panel before showing the camera, so the menu opens on current data. The
	/// music target drops to half volume and the first entry is preselected. currentFilming is left
	/// unchanged, so the menu reopens in the view it was closed from.
	/// </summary>
	void Activate() 
	{
		ActualizateData ();

		tutorialGraphics.SetActive (false);

		currOption = 0;
		isActive = true;
		managaAudioListener.targetVolume = 0.5f;

		menuCamera.enabled = true;
	}

	/// <summary>
	/// Does not deactivate the objects or options submenus; the close paths in Update do that
	/// before unpausing.
	/// </summary>
	void Deactivate()
	{
		tutorialGraphics.SetActive (true);
		isActive = false;
		menuCamera.enabled = false;
		managaAudioListener.targetVolume = 1.0f;
	}

	/// <summary>
	/// Reads the kill flags, dirt, visibility, poison, key, held object and level name. It sets
	/// which panels and texts show; panels whose source value matches no case keep their previous
	/// state. The kill flags are checked from third to first, and any value other than "not" counts
	/// as set. For example, with first set to "x" and second and third at "not", target1 and
	/// contract01 show.
	/// </summary>
	void ActualizateData()
	{
		//SetUp Target
		if (overlordReference.thirdAlvoIsDead != "not") 
		{
			// Taken whenever the third flag is set, whatever the other two hold.
			target0.gameObject.SetActive (false);
			target1.gameObject.SetActive (false);
			target2.gameObject.SetActive (false);
			target3.gameObject.SetActive (true);
			//SetUp Contracto
			if (overlordReference.sammyFlag) 
			{
				// On the third stage, sammyFlag picks contract04 over contract03.
				contract00.gameObject.SetActive (false);
				contract01.gameObject.SetActive (false);
				contract02.gameObject.SetActive (false);
				contract03.gameObject.SetActive (false);
				contract04.gameObject.SetActive (true);
			} 
			else 
			{
				contract00.gameObject.SetActive (false);
				contract01.gameObject.SetActive (false);
				contract02.gameObject.SetActive (false);
				contract03.gameObject.SetActive (true);
				contract04.gameObject.SetActive (false);
			}
		} 
		else if (overlordReference.secondAlvoIsDead != "not") 
		{
			target0.gameObject.SetActive (false);
			target1.gameObject.SetActive (false);
			target2.gameObject.SetActive (true);
			target3.gameObject.SetActive (false);
			//SetUp Contracto
			contract00.gameObject.SetActive (false);
			contract01.gameObject.SetActive (false);
			contract02.gameObject.SetActive (true);
			contract03.gameObject.SetActive (false);
			contract04.gameObject.SetActive (false);
		} 
		else if (overlordReference.firstAlvoIsDead != "not") 
		{
			target0.gameObject.SetActive (false);
			target1.gameObject.SetActive (true);
			target2.gameObject.SetActive (false);
			target3.gameObject.SetActive (false);
			//SetUp Contracto
			contract00.gameObject.SetActive (false);
			contract01.gameObject.SetActive (true);
			contract02.gameObject.SetActive (false);
			contract03.gameObject.SetActive (false);
			contract04.gameObject.SetActive (false);
		} 
		else 
		{
			target0.gameObject.SetActive (true);
			target1.gameObject.SetActive (false);
			target2.gameObject.SetActive (false);
			target3.gameObject.SetActive (false);
			//SetUp Contracto
			contract00.gameObject.SetActive (true);
			contract01.gameObject.SetActive (false);
			contract02.gameObject.SetActive (false);
			contract03.gameObject.SetActive (false);
			contract04.gameObject.SetActive (false);
		}
		//dirtpoints
		if (kratReference.currDirt == 0) 
		{
			// Only exact values 0, 25, 50, 75 and 100 are handled. A dirt value of 30, for
			// example, leaves the renderers as they were at the last opening.
			dirt1.GetComponent<MeshRenderer>().enabled=false;
			dirt2.GetComponent<MeshRenderer>().enabled=false;
			dirt3.GetComponent<MeshRenderer>().enabled=false;
			dirt4.GetComponent<MeshRenderer>().enabled=false;
		} 
		else if (kratReference.currDirt == 25) 
		{
			dirt1.GetComponent<MeshRenderer>().enabled=true;
			dirt2.GetComponent<MeshRenderer>().enabled=false;
			dirt3.GetComponent<MeshRenderer>().enabled=false;
			dirt4.GetComponent<MeshRenderer>().enabled=false;
		} 
		else if (kratReference.currDirt == 50) 
		{
			dirt1.GetComponent<MeshRenderer>().enabled=false;
			dirt2.GetComponent<MeshRenderer>().enabled=true;
			dirt3.GetComponent<MeshRenderer>().enabled=false;
			dirt4.GetComponent<MeshRenderer>().enabled=false;
		} 
		else if (kratReference.currDirt == 75) 
		{
			dirt1.GetComponent<MeshRenderer>().enabled=false;
			dirt2.GetComponent<MeshRenderer>().enabled=false;
			dirt3.GetComponent<MeshRenderer>().enabled=true;
			dirt4.GetComponent<MeshRenderer>().enabled=false;
		}
		else if (kratReference.currDirt == 100) 
		{
			dirt1.GetComponent<MeshRenderer>().enabled=false;
			dirt2.GetComponent<MeshRenderer>().enabled=false;
			dirt3.GetComponent<MeshRenderer>().enabled=false;
			dirt4.GetComponent<MeshRenderer>().enabled=true;
		}
		//visible points
		if(kratReference.fullyVisible)
		{
			// The visibility checks below run afterward and can override this. With fullyVisible
			// set and currVisibility 50, for example, vis050 ends on and vis100 off.
			fullVisible.gameObject.SetActive(true);
			noVisible.gameObject.SetActive(false);
			vis000.gameObject.SetActive(false);
			vis025.gameObject.SetActive(false);
			vis050.gameObject.SetActive(false);
			vis075.gameObject.SetActive(false);
			vis100.gameObject.SetActive(true);
		}
		else
		{
			fullVisible.gameObject.SetActive(false);
			noVisible.gameObject.SetActive(true);
		}

		if(kratReference.currVisibility == 0)
		{
			vis000.gameObject.SetActive(true);
			vis025.gameObject.SetActive(false);
			vis050.gameObject.SetActive(false);
			vis075.gameObject.SetActive(false);
			vis100.gameObject.SetActive(false);
		}
		if(kratReference.currVisibility == 25)
		{
			vis000.gameObject.SetActive(false);
			vis025.gameObject.SetActive(true);
			vis050.gameObject.SetActive(false);
			vis075.gameObject.SetActive(false);
			vis100.gameObject.SetActive(false);
		}
		if(kratReference.currVisibility == 50)
		{
			vis000.gameObject.SetActive(false);
			vis025.gameObject.SetActive(false);
			vis050.gameObject.SetActive(true);
			vis075.gameObject.SetActive(false);
			vis100.gameObject.SetActive(false);
		}
		if(kratReference.currVisibility == 75)
		{
			vis000.gameObject.SetActive(false);
			vis025.gameObject.SetActive(false);
			vis050.gameObject.SetActive(false);
			vis075.gameObject.SetActive(true);
			vis100.gameObject.SetActive(false);
		}
		if(kratReference.currVisibility == 100)
		{
			vis000.gameObject.SetActive(false);
			vis025.gameObject.SetActive(false);
			vis050.gameObject.SetActive(false);
			vis075.gameObject.SetActive(false);
			vis100.gameObject.SetActive(true);
		}
		//poisons
		if(kratReference.attack.maxPoisonAttacks==1)
		{
			// Count 0 shows stage 0 of the row. In rows B and C, any count not matched by an
			// earlier branch shows the last stage: a maximum of 2 with a count of 5 shows
			// poisonB2. A maximum outside 1..3 without stunPoison leaves all poison objects
			// unchanged.
			if(kratReference.attack.poisonAttacks==0)
			{
				poisonA0.SetActive(true);
				poisonA1.SetActive(false);
			}
			else
			{
				poisonA0.SetActive(false);
				poisonA1.SetActive(true);
			}

			poisonB0.SetActive(false);
			poisonB1.SetActive(false);
			poisonB2.SetActive(false);
				
			poisonC0.SetActive(false);
			poisonC1.SetActive(false);
			poisonC2.SetActive(false);
			poisonC3.SetActive(false);
				
			poisonD.SetActive(false);

		}
		if(kratReference.attack.maxPoisonAttacks==2)
		{
			if(kratReference.attack.poisonAttacks==0)
			{
				poisonB0.SetActive(true);
				poisonB1.SetActive(false);
				poisonB2.SetActive(false);
			}
			else if(kratReference.attack.poisonAttacks==1)
			{
				poisonB0.SetActive(false);
				poisonB1.SetActive(true);
				poisonB2.SetActive(false);
			}
			else
			{
				poisonB0.SetActive(false);
				poisonB1.SetActive(false);
				poisonB2.SetActive(true);
			}

			poisonA0.SetActive(false);
			poisonA1.SetActive(false);

			poisonC0.SetActive(false);
			poisonC1.SetActive(false);
			poisonC2.SetActive(false);
			poisonC3.SetActive(false);

			poisonD.SetActive(false);
		}
		if(kratReference.attack.maxPoisonAttacks==3)
		{
			if(kratReference.attack.poisonAttacks==0)
			{
				poisonC0.SetActive(true);
				poisonC1.SetActive(false);
				poisonC2.SetActive(false);
				poisonC3.SetActive(false);
			}
			else if(kratReference.attack.poisonAttacks==1)
			{
				poisonC0.SetActive(false);
				poisonC1.SetActive(true);
				poisonC2.SetActive(false);
				poisonC3.SetActive(false);
			}
			else if(kratReference.attack.poisonAttacks==2)
			{
				poisonC0.SetActive(false);
				poisonC1.SetActive(false);
				poisonC2.SetActive(true);
				poisonC3.SetActive(false);
			}
			else
			{
				poisonC0.SetActive(false);
				poisonC1.SetActive(false);
				poisonC2.SetActive(false);
				poisonC3.SetActive(true);
			}

			poisonA0.SetActive(false);
			poisonA1.SetActive(false);
				
			poisonB0.SetActive(false);
			poisonB1.SetActive(false);
			poisonB2.SetActive(false);

			poisonD.SetActive(false);
		}
		// Checked last, so it overrides whichever row was just turned on.
		if(kratReference.attack.stunPoison)
		{
			poisonA0.SetActive(false);
			poisonA1.SetActive(false);
				
			poisonB0.SetActive(false);
			poisonB1.SetActive(false);
			poisonB2.SetActive(false);
				
			poisonC0.SetActive(false);
			poisonC1.SetActive(false);
			poisonC2.SetActive(false);
			poisonC3.SetActive(false);

			poisonD.SetActive(true);
		}

		if(kratAttackAreaReference.isCarringKey)
		{
			// The carried key object must have a DoorKey component. The switch has no default, so
			// a type outside Ag..Sn keeps the previous text.
			meshKey.gameObject.GetComponent<MeshRenderer>().enabled=true;
			textKey.renderer.gameObject.SetActive(true);

			meshKey.type = kratAttackAreaReference.currentKey.GetComponent<DoorKey>().type;

			switch(meshKey.type)
			{
			case DoorKey.Type.Ag:
				textKey.text = Ag.text;
				break;
			case DoorKey.Type.Au:
				textKey.text = Au.text;
				break;
			case DoorKey.Type.Cu:
				textKey.text = Cu.text;
				break;
			case DoorKey.Type.Fe:
				textKey.text = Fe.text;
				break;
			case DoorKey.Type.Hg:
				textKey.text = Hg.text;
				break;
			case DoorKey.Type.Pb:
				textKey.text = Pb.text;
				break;
			case DoorKey.Type.Sn:
				textKey.text = Sn.text;
				break;
			}
		}
		else 
		{
			meshKey.gameObject.GetComponent<MeshRenderer>().enabled=false;
			textKey.renderer.gameObject.SetActive(false);
		}

		// A held value not listed here leaves the mesh, material and text as they were.
		switch(kratReference.objectHolding)
		{
		case MiniObjectHolder.MiniObject.empty:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=false;
			textMiniObject.renderer.gameObject.SetActive(false);
			break;
		case MiniObjectHolder.MiniObject.Alchemic1:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.Alchemic1;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = Alchemic1.text;
			break;
		case MiniObjectHolder.MiniObject.Alchemic2:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.Alchemic2;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = Alchemic2.text;
			break;
		case MiniObjectHolder.MiniObject.Alchemic3:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.Alchemic3;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = Alchemic3.text;
			break;
		case MiniObjectHolder.MiniObject.Artefact:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.Artefact;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = Artefact.text;
			break;
		case MiniObjectHolder.MiniObject.Filter:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.Filter;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = Filter.text;
			break;
		case MiniObjectHolder.MiniObject.Hematite:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.Hematite;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = Hematite.text;
			break;
		case MiniObjectHolder.MiniObject.Bismuth:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.Bismuth;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = Bismuth.text;
			break;
		case MiniObjectHolder.MiniObject.AquaRegis:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.AquaRegis;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = AquaRegis.text;
			break;
		case MiniObjectHolder.MiniObject.Ruby:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.Ruby;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = Ruby.text;
			break;
		case MiniObjectHolder.MiniObject.WineVial:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.WineVial;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = WineVial.text;
			break;
		case MiniObjectHolder.MiniObject.WaterVial:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.WaterVial;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = WaterVial.text;
			break;
		case MiniObjectHolder.MiniObject.MilkVial:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.MilkVial;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = MilkVial.text;
			break;
		case MiniObjectHolder.MiniObject.LesserKey:
			meshMiniObject.GetComponent<MeshRenderer>().enabled=true;
			meshMiniObject.renderer.material = miniObjGraphs.LesserKey;
			textMiniObject.renderer.gameObject.SetActive(true);
			textMiniObject.text = LesserKey.text;
			break;
		}
			
		// Also public, so the pool panel can be refreshed without a full ActualizateData.
		UpdatePoolsInfo ();
		//Notes
		textNotes.text = defaultNote.text;

		// The default is written first and then overwritten by each matching entry, so the last
		// match in the list wins.
		foreach(TextAsset each in progressNotes)
		{
			if(each!=null && each.name == Application.loadedLevelName+"_note")
			{
				textNotes.text = each.text;
			}
		}
	}

	//public for other sources
	public void UpdatePoolsInfo()
	{
		// sammyFlag takes priority over the dry flags. Otherwise each of the eight combinations of
		// the three flags maps to one panel: none dry shows pool1, only one pool12, only two
		// pool13, only three pool14, one and two pool123, one and three pool124, two and three
		// pool134, and all three poolAll.
		if (overlordReference.sammyFlag) 
		{
			pool1.gameObject.SetActive(false);
			pool12.gameObject.SetActive(false);
			pool123.gameObject.SetActive(false);
			pool124.gameObject.SetActive(false);
			pool13.gameObject.SetActive(false);
			pool134.gameObject.SetActive(false);
			pool14.gameObject.SetActive(false);
			poolAll.gameObject.SetActive(false);
			poolSA.gameObject.SetActive(true);
			if(overlordReference.contractIsBroken)
			{
				// Found by name on each call. Nothing here hides it again once shown.
				GameObject.Find("SealSammy").renderer.enabled = true;
			}
		} 
		else if (!overlordReference.isPoolOneDry && !overlordReference.isPoolTwoDry && !overlordReference.isPoolThreeDry) 
		{
			pool1.gameObject.SetActive(true);
			pool12.gameObject.SetActive(false);
			pool123.gameObject.SetActive(false);
			pool124.gameObject.SetActive(false);
			pool13.gameObject.SetActive(false);
			pool134.gameObject.SetActive(false);
			pool14.gameObject.SetActive(false);
			poolAll.gameObject.SetActive(false);
			poolSA.gameObject.SetActive(false);
		} 
		else if (overlordReference.isPoolOneDry && !overlordReference.isPoolTwoDry && !overlordReference.isPoolThreeDry) 
		{
			pool1.gameObject.SetActive(false);
			pool12.gameObject.SetActive(true);
			pool123.gameObject.SetActive(false);
			pool124.gameObject.SetActive(false);
			pool13.gameObject.SetActive(false);
			pool134.gameObject.SetActive(false);
			pool14.gameObject.SetActive(false);
			poolAll.gameObject.SetActive(false);
			poolSA.gameObject.SetActive(false);
		} 
		else if (!overlordReference.isPoolOneDry && overlordReference.isPoolTwoDry && !overlordReference.isPoolThreeDry) 
		{
			pool1.gameObject.SetActive(false);
			pool12.gameObject.SetActive(false);
			pool123.gameObject.SetActive(false);
			pool124.gameObject.SetActive(false);
			pool13.gameObject.SetActive(true);
			pool134.gameObject.SetActive(false);
			pool14.gameObject.SetActive(false);
			poolAll.gameObject.SetActive(false);
			poolSA.gameObject.SetActive(false);
		} 
		else if (!overlordReference.isPoolOneDry && !overlordReference.isPoolTwoDry && overlordReference.isPoolThreeDry) 
		{
			pool1.gameObject.SetActive(false);
			pool12.gameObject.SetActive(false);
			pool123.gameObject.SetActive(false);
			pool124.gameObject.SetActive(false);
			pool13.gameObject.SetActive(false);
			pool134.gameObject.SetActive(false);
			pool14.gameObject.SetActive(true);
			poolAll.gameObject.SetActive(false);
			poolSA.gameObject.SetActive(false);
		} 
		else if (overlordReference.isPoolOneDry && overlordReference.isPoolTwoDry && !overlordReference.isPoolThreeDry) 
		{
			pool1.gameObject.SetActive(false);
			pool12.gameObject.SetActive(false);
			pool123.gameObject.SetActive(true);
			pool124.gameObject.SetActive(false);
			pool13.gameObject.SetActive(false);
			pool134.gameObject.SetActive(false);
			pool14.gameObject.SetActive(false);
			poolAll.gameObject.SetActive(false);
			poolSA.gameObject.SetActive(false);
		} 
		else if (overlordReference.isPoolOneDry && !overlordReference.isPoolTwoDry && overlordReference.isPoolThreeDry) 
		{
			pool1.gameObject.SetActive(false);
			pool12.gameObject.SetActive(false);
			pool123.gameObject.SetActive(false);
			pool124.gameObject.SetActive(true);
			pool13.gameObject.SetActive(false);
			pool134.gameObject.SetActive(false);
			pool14.gameObject.SetActive(false);
			poolAll.gameObject.SetActive(false);
			poolSA.gameObject.SetActive(false);
		} 
		else if (!overlordReference.isPoolOneDry && overlordReference.isPoolTwoDry && overlordReference.isPoolThreeDry) 
		{
			pool1.gameObject.SetActive(false);
			pool12.gameObject.SetActive(false);
			pool123.gameObject.SetActive(false);
			pool124.gameObject.SetActive(false);
			pool13.gameObject.SetActive(false);
			pool134.gameObject.SetActive(true);
			pool14.gameObject.SetActive(false);
			poolAll.gameObject.SetActive(false);
			poolSA.gameObject.SetActive(false);
		} 
		else if (overlordReference.isPoolOneDry && overlordReference.isPoolTwoDry && overlordReference.isPoolThreeDry) 
		{
			pool1.gameObject.SetActive(false);
			pool12.gameObject.SetActive(false);
			pool123.gameObject.SetActive(false);
			pool124.gameObject.SetActive(false);
			pool13.gameObject.SetActive(false);
			pool134.gameObject.SetActive(false);
			pool14.gameObject.SetActive(false);
			poolAll.gameObject.SetActive(true);
			poolSA.gameObject.SetActive(false);
		}
	}

	//Set Up Text
	void SetUpTranslatedTexts(TranslationManager.Languages currLang)
	{
		// Each asset is swapped for the resource named after its current name plus "_" and the
		// language value. For example, an asset named Ruby with language L loads "Ruby_L".
		// Resources.Load returns null for a missing name, which leaves the field null, and reading
		// its name or text later throws. The lookup builds on the current name, so it must run
		// only once. defaultNote and progressNotes are not passed through here.
		if (currLang != TranslationManager.Languages.en_us) 
		{
			Ag = Resources.Load(Ag.name + "_" + currLang.ToString()) as TextAsset;
			Au = Resources.Load(Au.name + "_" + currLang.ToString()) as TextAsset;
			Cu = Resources.Load(Cu.name + "_" + currLang.ToString()) as TextAsset;
			Fe = Resources.Load(Fe.name + "_" + currLang.ToString()) as TextAsset;
			Hg = Resources.Load(Hg.name + "_" + currLang.ToString()) as TextAsset;
			Pb = Resources.Load(Pb.name + "_" + currLang.ToString()) as TextAsset;
			Sn = Resources.Load(Sn.name + "_" + currLang.ToString()) as TextAsset;

			Alchemic1 = Resources.Load(Alchemic1.name + "_" + currLang.ToString()) as TextAsset;
			Alchemic2 = Resources.Load(Alchemic2.name + "_" + currLang.ToString()) as TextAsset;
			Alchemic3 = Resources.Load(Alchemic3.name + "_" + currLang.ToString()) as TextAsset;
			Artefact = Resources.Load(Artefact.name + "_" + currLang.ToString()) as TextAsset;
			Filter = Resources.Load(Filter.name + "_" + currLang.ToString()) as TextAsset;
			Hematite = Resources.Load(Hematite.name + "_" + currLang.ToString()) as TextAsset;
			Bismuth = Resources.Load(Bismuth.name + "_" + currLang.ToString()) as TextAsset;
			AquaRegis = Resources.Load(AquaRegis.name + "_" + currLang.ToString()) as TextAsset;
			Ruby = Resources.Load(Ruby.name + "_" + currLang.ToString()) as TextAsset;

			WaterVial = Resources.Load(WaterVial.name + "_" + currLang.ToString()) as TextAsset;
			WineVial = Resources.Load(WineVial.name + "_" + currLang.ToString()) as TextAsset;
			MilkVial = Resources.Load(MilkVial.name + "_" + currLang.ToString()) as TextAsset;
			LesserKey = Resources.Load(LesserKey.name + "_" + currLang.ToString()) as TextAsset;
		}
	}
}
