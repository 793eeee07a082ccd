/*
 * Drives an in-game debug overlay. While DebugMode is on, each frame shows or hides six dropdown
 * objects, the level-name label and the cursor according to hideHUD, writes the scene name into
 * the label and copies godMode into the player's KratSpriteManager.IMORTAL flag; with DebugMode
 * off it only hides them. When releaseMode is false, hotkeys toggle DebugMode, flip godMode, send
 * dirt changes, step the poison count and hide the player, HUD camera or text camera. Every hotkey
 * except debugKey acts only while DebugMode is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class Debugger : MonoBehaviour
{
    /// <summary>
    /// When true, Update skips all hotkey polling, so DebugMode keeps whatever value it already has
    /// and no key can change it.
    /// </summary>
    public bool releaseMode = false;
   
    public GameObject Dropdow1;
    public GameObject Dropdow1b;
    public GameObject Dropdow2;
    public GameObject Dropdow3;
    public GameObject Dropdow4;
    public GameObject Dropdow5;
    public GameObject levelName;



    public GameObject KratReference;

	/// <summary>
	/// Toggled by debugKey; gates both the overlay block at the top of Update and every other
	/// hotkey.
	/// </summary>
	public bool DebugMode = false;
	/// <summary>
	/// Copied into IMORTAL on every frame while DebugMode is on, so a value set on IMORTAL
	/// elsewhere is overwritten in debug mode.
	/// </summary>
	public bool godMode = false;

	public bool hideKrat = false;
    public bool hideHUD = false;
    public bool hideText = false;

    public KeyCode debugKey;
    public KeyCode godKey;
    public KeyCode dirtKey;
    public KeyCode cleanKey;

    public KeyCode poisonKeyAdd;
    public KeyCode poisonKeyRem;

    public KeyCode hideKratKey;
    public KeyCode hideHUDKey;
    public KeyCode hideTextKey;


    public GameObject overlordReference;

    public Camera menuCameraReference;
    public Camera hudCameraReference;
    public Camera textCameraReference;

    public MenuInGame menuInGameReference;

    bool isCapsOn;

	// Use this for initialization
	void Start () {

        // Both lookups match the exact object name, so objects named "OverLord" and "Level Name"
        // must exist when Start runs; Update uses levelName on every frame, in debug mode or not.
        overlordReference = GameObject.Find("OverLord");
        levelName = GameObject.Find("Level Name");
      
	}
	
	// Update is called once per frame
	void Update () {

	
        // The overlay state is applied before the hotkeys are read further down, so a toggle made
        // by a key press shows up on the next frame.
        if (DebugMode == true )
        {
            levelName.GetComponent<GUIText>().text = Application.loadedLevelName;
            KratReference.GetComponent<KratSpriteManager>().IMORTAL = godMode;

            if(hideHUD == false)
            {

                // In debug mode hideHUD also drives the cursor and the debug dropdowns here,
                // separately from the HUD camera that HideHUD switches.
                Screen.showCursor = true;
                //HUD
                Dropdow1.SetActive(true);
                Dropdow1b.SetActive(true);
                Dropdow2.SetActive(true);
                Dropdow3.SetActive(true);
                Dropdow4.SetActive(true);
                Dropdow5.SetActive(true);
                levelName.SetActive(true);
            }
            else
            {
                Screen.showCursor = false;
                //HUD
                Dropdow1.SetActive(false);
                Dropdow1b.SetActive(false);
                Dropdow2.SetActive(false);
                Dropdow3.SetActive(false);
                Dropdow4.SetActive(false);
                Dropdow5.SetActive(false);
                levelName.SetActive(false);
            }

            // Backspace is fixed rather than a configurable key, and it only acts in debug mode.
            if(Input.GetKeyDown(KeyCode.Backspace))
            {
                overlordReference.SendMessage("DoFade");
            }

        }
        else if(DebugMode == false)
        {
            //HUD
            Dropdow1.SetActive(false);
            Dropdow1b.SetActive(false);
            Dropdow2.SetActive(false);
            Dropdow3.SetActive(false);
            Dropdow4.SetActive(false);
            Dropdow5.SetActive(false);
            levelName.SetActive(false);
        }

        // enableDebug runs first, so on the frame debugKey turns debug mode on, the other keys
        // pressed in that same frame are already accepted.
        if (releaseMode == false)
        {
            enableDebug();
            enableGodMode();
            refreshDirt();
            refreshPoison();
            SetHiding();
        }



}

    /// <summary>
    /// Flips DebugMode on each press of debugKey; the only hotkey that works outside debug mode.
    /// </summary>
    private void enableDebug()
    {
        if(Input.GetKeyDown(debugKey))
        {
            if(DebugMode == true)
            {
                DebugMode = false;
            }
            else
            {
                DebugMode = true;
            }
        }
    }

    /// <summary>
    /// Puts the player object and its descendants on layer 1 when hideKrat is true and back on
    /// layer 13 when false. The nested loops reach only three levels below the root (children,
    /// grandchildren, great-grandchildren), so deeper objects keep their layer. In the scene
    /// "0_INTRO_1" it also messages an object named "KratDummy", which must exist there.
    /// </summary>
    private void HideKrat()
    {
        
        //Hide
        if(hideKrat == true)
        {
            //Krat
            KratReference.layer = 1;
           foreach(Transform child in KratReference.transform)
           {
                foreach(Transform grandchild in child.transform)
                {
                    foreach(Transform greatGrandchild in grandchild.transform)
                    {
                        greatGrandchild.gameObject.layer = 1;
                    }
                    grandchild.gameObject.layer = 1;
                }
                child.gameObject.layer = 1;
            }

            //Krat Dummy
            if(Application.loadedLevelName == "0_INTRO_1")
            {
               GameObject.Find("KratDummy").SendMessage("M_Activate");
            }

        }
        else if(hideKrat ==false) //Show
        {
            //Krat
            KratReference.layer = 13;
           foreach(Transform child in KratReference.transform)
             {
                foreach(Transform grandchild in child.transform)
                {
                    foreach(Transform greatGrandchild in grandchild.transform)
                    {
                         greatGrandchild.gameObject.layer = 13;
                    }
                         grandchild.gameObject.layer = 13;
                }
                child.gameObject.layer = 13;
             }

          //  Krat Dummy
            if(Application.loadedLevelName == "0_INTRO_1")
            {
                 GameObject.Find("KratDummy").SendMessage("M_Deactivate");
            }
        }

    }



    /// <summary>
    /// The HUD camera is enabled exactly when hideHUD is false.
    /// </summary>
    private void HideHUD()
    {
        hudCameraReference.enabled = !hideHUD;      
    }

    private void HideText()
    {
        textCameraReference.enabled = !hideText;
    }

    /// <summary>
    /// Each key flips its flag and applies it at once; hideKrat and hideText are applied only here,
    /// so changing them in the inspector does nothing until the next key press.
    /// </summary>
    private void SetHiding()
    {
        if(Input.GetKeyDown(hideKratKey) && DebugMode == true)
        {
            hideKrat = !hideKrat;
            HideKrat();
        }

        if (Input.GetKeyDown(hideHUDKey) && DebugMode == true)
        {
            hideHUD = !hideHUD;
            HideHUD();
        }

        if (Input.GetKeyDown(hideTextKey) && DebugMode == true)
        {
            hideText = !hideText;
            HideText();
        }


    }

    /// <summary>
    /// Since Update has just copied godMode into IMORTAL in debug mode, testing IMORTAL here
    /// amounts to flipping godMode; the new value reaches IMORTAL on the next frame.
    /// </summary>
    private void enableGodMode()
    {
        if (Input.GetKeyDown(godKey) && KratReference.GetComponent<KratSpriteManager>().IMORTAL == false && DebugMode == true)
        {
            godMode = true;
        }
        else if (Input.GetKeyDown(godKey) && KratReference.GetComponent<KratSpriteManager>().IMORTAL == true && DebugMode == true)
        {
            godMode = false;
        }
    }

    /// <summary>
    /// Sends "Suje" to the player with +25 for dirtKey and -25 for cleanKey; if both are pressed in
    /// one frame both messages are sent.
    /// </summary>
    private void refreshDirt()
    {
        if(Input.GetKeyDown(dirtKey) && DebugMode == true)
        {
            KratReference.SendMessage("Suje", 25);
        }
        if (Input.GetKeyDown(cleanKey) && DebugMode == true)
        {
            KratReference.SendMessage("Suje", -25);
        }
    }

    /// <summary>
    /// Steps attack.poisonAttacks by one and clamps it to 0..7: at 7, pressing poisonKeyAdd gives
    /// 8, which is set back to 7; at 0, pressing poisonKeyRem gives -1, which is set back to 0.
    /// </summary>
    private void refreshPoison()
    {

        if(Input.GetKeyDown(poisonKeyAdd) && DebugMode == true)
        {
            KratReference.GetComponent<KratSpriteManager>().attack.poisonAttacks++;
            
            if(KratReference.GetComponent<KratSpriteManager>().attack.poisonAttacks >7)
            {
                KratReference.GetComponent<KratSpriteManager>().attack.poisonAttacks = 7;
            }
        }

        if (Input.GetKeyDown(poisonKeyRem) && DebugMode == true)
        {
            KratReference.GetComponent<KratSpriteManager>().attack.poisonAttacks--;
            if (KratReference.GetComponent<KratSpriteManager>().attack.poisonAttacks < 0)
            {
                KratReference.GetComponent<KratSpriteManager>().attack.poisonAttacks = 0;
            }
        }

    }


    void OnGUI()
    {
    }
}
