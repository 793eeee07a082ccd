/*
 * Drives the title menu as a small state machine held in menuState: 0 waits for any key or
 * joystick press, 1 is the main list, 2 the save slots, and 3 to 5 the options tabs.
 * OptionsTabManager sets states 3 to 5 through ChangeMenuState as tab index plus three. Update
 * branches on the state each frame, while public methods called from UI buttons play panel
 * animations, change the state and reselect a control after a short delay. Quit, restore-defaults
 * and delete requests share one confirmation screen: a Confirm method records the request type and
 * shows a localized message, and ConfirmYes acts on that recorded type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    [SerializeField]
    private StandalonecInputModule standaloneInput;

    [SerializeField]
    private GameObject renderManagerPrefab;

    [SerializeField]
    private GameObject inputControllerPrefab;

    /// <summary>
    /// Current screen: 0 press-any-key, 1 main menu, 2 save slots, 3 to 5 options tabs. Other
    /// values make Update do nothing and make RevertDefaults log an error.
    /// </summary>
    [SerializeField]
    private int menuState;

    [SerializeField]
    private List<AudioClip> menuSounds;

    [SerializeField]
    private EventSystem eventSystem;

    [SerializeField]
    private Animator faderAnimator;

    [SerializeField]
    private Animator menuAnimator;

    [SerializeField]
    private Animator pressAnyButtonAnimator;

    [SerializeField]
    private Animator confirmationScreenAnimator;

    [SerializeField]
    private GameObject continueButton;

    [SerializeField]
    private GameObject menuFirstSelected;

    [SerializeField]
    private GameObject optionsFirstSelected;

    [SerializeField]
    private GameObject keyboardFirstSelected;

    [SerializeField]
    private GameObject gamepadFirstSelected;

    [SerializeField]
    private GameObject loadGameFirstSelected;

    /// <summary>
    /// Each dialog list holds the en_us text at index 0 and the other languages from index 1 on, as
    /// read by GetTranslatedMessage.
    /// </summary>
    [SerializeField]
    private List<string> quitConfirmationDialogs;

    [SerializeField]
    private List<string> defaultConfirmationDialogs;

    [SerializeField]
    private List<string> deleteConfirmationDialogs;

    /// <summary>
    /// Each GameObject's name doubles as the cInput action that presses it (see
    /// CheckForOptionsInputs).
    /// </summary>
    [SerializeField]
    private List<GameObject> optionsLowbarButtons;

    [SerializeField]
    private List<GameObject> saveLowbarButtons;

    private PointerEventData pointer = new PointerEventData(EventSystem.current);

    private bool onConfirmationScreen;

    /// <summary>
    /// Makes CheckIfContinueIsEnabled run once per visit to state 1. States 2 to 5 clear it, so
    /// returning to the main menu checks again.
    /// </summary>
    private bool mainMenuCheck;

    private TranslationManager transManRef;

    private SaveSlotManager saveSlotManager;

    /// <summary>
    /// Set by ConfirmQuit, ConfirmDefaults or ConfirmDelete and read by ConfirmYes.
    /// HideConfirmScreen overwrites it with a value that matches none of those, so a further
    /// ConfirmYes does nothing.
    /// </summary>
    private string confirmScreenType;

    /// <summary>
    /// Slot index 0 to 2 chosen in DeleteSelectedSaveSlot, used to build the object name SaveSlot0
    /// to SaveSlot2 when deletion is confirmed.
    /// </summary>
    private int saveSlotToDelete = -1;

    private AudioSource audioSource;

    /// <summary>
    /// True while the confirmation screen is up; the lowbar shortcut checks ignore key presses
    /// during that time.
    /// </summary>
    private bool onConfirmScreen;

    private void Awake()
    {
        // WaitForSeconds runs on scaled time, so the delays in this class only elapse with a
        // non-zero time scale; this sets it to 1.
        Time.timeScale = 1f;

        // Creates each shared manager only when no object of that name exists. The instance is
        // renamed so that GameObject.Find in Start and elsewhere resolves it.
        if (GameObject.Find("RENDER MANAGER") == null)
        {
            Instantiate(renderManagerPrefab).name = "RENDER MANAGER";

        }

        if (GameObject.Find("InputController") == null)
        {
            Instantiate(inputControllerPrefab).name = "InputController";
        }

        faderAnimator.gameObject.SetActive(true);
        confirmationScreenAnimator.gameObject.SetActive(true);

        audioSource = GetComponent<AudioSource>();
    }

    private void Start ()
    {
        // Runs after Awake, so RENDER MANAGER exists here whether it was found or just created.
        // The translation and save slot managers are both taken from it.
        transManRef = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();

        saveSlotManager = transManRef.GetComponent<SaveSlotManager>();

        faderAnimator.Play("FadeIn");

        confirmationScreenAnimator.gameObject.SetActive(false);

        mainMenuCheck = false;
    }

    private void Update ()
    {
        // The cursor is shown only while the input module reports mouse mode.
        if (standaloneInput.inputMode == StandalonecInputModule.InputMode.Mouse)
        {
            Screen.showCursor = true;
        }
        else
        {
            Screen.showCursor = false;
        }

        if (menuState == 0)
        {
            // Leaving the press-any-key screen plays the title animation and fades the prompt and
            // its first child. The first menu entry is then selected after 0.75 seconds.
            if (Input.anyKeyDown || InputReader.AnyJoystickDown())
            {
                menuState = 1;

                menuAnimator.Play("TitleFirstLayer");
                pressAnyButtonAnimator.SetTrigger("fadeIt");
                pressAnyButtonAnimator.transform.GetChild(0).GetComponent<Animator>().SetTrigger("fadeIt");
                faderAnimator.gameObject.SetActive(false);

                StartCoroutine(SelectGameObject(menuFirstSelected, 0.75f));
            }
        }
        else if (menuState == 1)
        {
            if (!mainMenuCheck)
            {
                CheckIfContinueIsEnabled();
                mainMenuCheck = true;
            }
        }
        else if (menuState == 2)
        {
            // States 2 to 5 clear the flag so state 1 re-checks the Continue button next time.
            // Each of these states then polls its lowbar shortcuts every frame.
            if (mainMenuCheck)
            {
                mainMenuCheck = false;
            }

            CheckForSaveInputs();
        }
        else if (menuState == 3)
        {
            if (mainMenuCheck)
            {
                mainMenuCheck = false;
            }

            CheckForOptionsInputs();
        }
        else if (menuState == 4)
        {
            if (mainMenuCheck)
            {
                mainMenuCheck = false;
            }

            CheckForOptionsInputs();
        }
        else if (menuState == 5)
        {
            if (mainMenuCheck)
            {
                mainMenuCheck = false;
            }

            CheckForOptionsInputs();
        }
    }

    public void StartGame()
    {
        StartCoroutine("StartGameCoroutine");
    }

    private IEnumerator StartGameCoroutine()
    {
        faderAnimator.gameObject.SetActive(true);
        faderAnimator.Play("FadeOut");

        GameObject.Find("BGM").GetComponent<Animator>().Play("JukeboxFadeOut");

        // Disabling the event system stops further menu input during the one-second fade before
        // scene 0_0 loads.
        eventSystem.enabled = false;

        yield return new WaitForSeconds(1.0f);

        Application.LoadLevel("0_0");
    }

    public void ShowSaveSlots()
    {
        menuAnimator.Play("SaveIn");

        StartCoroutine(SelectGameObject(loadGameFirstSelected, 0.5f));

        menuState = 2;
    }

    public void HideSave()
    {
        menuAnimator.Play("SaveOut");

        StartCoroutine(SelectGameObject(menuFirstSelected, 0.5f));

        menuState = 1;
    }

    public void ShowOptions()
    {
        menuAnimator.Play("OptionsIn");

        StartCoroutine(SelectGameObject(optionsFirstSelected, 0.5f));

        menuState = 3;
    } 

    public void HideOptions()
    {
        menuAnimator.Play("OptionsOut");
        // Options data is saved here, each time the options panel closes.
        GameObject.Find("RENDER MANAGER").GetComponent<OptionsManager>().SaveOptionsData();

        StartCoroutine(SelectGameObject(menuFirstSelected, 0.5f));
        
        menuState = 1;
    }

    public void CallConfirmScreen(string message)
    {
        onConfirmScreen = true;
        print("doing shit");
        confirmationScreenAnimator.gameObject.SetActive(true);
        // The confirmation screen is read by child order: child 1 holds the message Text and child
        // 2 is the control selected by default.
        confirmationScreenAnimator.transform.GetChild(1).GetComponent<Text>().text = message;
        confirmationScreenAnimator.Play("Appear");
        eventSystem.SetSelectedGameObject(confirmationScreenAnimator.transform.GetChild(2).gameObject);
    }

    private IEnumerator HideConfirmScreen()
    {
        // Cleared at once, before the first yield, so ConfirmYes cannot repeat the action while
        // the screen fades out.
        confirmScreenType = "LEL";

        confirmationScreenAnimator.Play("Disappear");

        // Waits half a second for the Disappear animation. The screen is then deactivated and
        // selection returns to the first control of whatever state is current.
        yield return new WaitForSeconds(0.5f);

        confirmationScreenAnimator.gameObject.SetActive(false);

        if (menuState == 1)
        {
            eventSystem.SetSelectedGameObject(menuFirstSelected);
        }
        else if (menuState == 2)
        {
            eventSystem.SetSelectedGameObject(loadGameFirstSelected);
        }
        else if (menuState == 3)
        {
            eventSystem.SetSelectedGameObject(optionsFirstSelected);
        }
        else if (menuState == 4)
        {
            eventSystem.SetSelectedGameObject(keyboardFirstSelected);
        }
        else if (menuState == 5)
        {
            eventSystem.SetSelectedGameObject(gamepadFirstSelected);
        }

        onConfirmScreen = false;
    }

    public void ConfirmQuit()
    {
        confirmScreenType = "Quit";

        CallConfirmScreen(GetTranslatedMessage(transManRef.currentLanguage, confirmScreenType));
    }

    public void ConfirmDefaults()
    {
        confirmScreenType = "Defaults";

        CallConfirmScreen(GetTranslatedMessage(transManRef.currentLanguage, confirmScreenType));
    }

    public void ConfirmDelete()
    {
        confirmScreenType = "Delete";

        CallConfirmScreen(GetTranslatedMessage(transManRef.currentLanguage, confirmScreenType));
    }

    public void ConfirmYes()
    {
        if (confirmScreenType == "Quit")
        {
            print("Opa, saindo aqui.");

            faderAnimator.gameObject.SetActive(true);
            faderAnimator.Play("FadeOut");
            
            GameObject.Find("BGM").GetComponent<Animator>().Play("JukeboxFadeOut");

            StartCoroutine(QuitApplication());

            Destroy(GameObject.Find("SteamManager").gameObject);
        }

        if (confirmScreenType == "Defaults")
        {
            RevertDefaults(menuState);
            StartCoroutine("HideConfirmScreen");
        }

        if (confirmScreenType == "Delete")
        {
            GameObject.Find("SaveSlot" + saveSlotToDelete).GetComponent<SaveSlot>().DeleteSaveData();
            StartCoroutine("HideConfirmScreen");
            saveSlotManager.Start();
        }
    }

    private IEnumerator QuitApplication()
    {
        // Input is disabled first, so no menu action can run during the one-second wait before
        // quitting.
        standaloneInput.enabled = false;
        yield return new WaitForSeconds(1.0f);
        Application.Quit();
    }

    public void UpdateSaveSlotToDelete(int index)
    {
        saveSlotToDelete = index;
    }

    private string GetTranslatedMessage(TranslationManager.Languages languageToTranslate, string messageType)
    {
        if (messageType == "Quit")
        {
            if (languageToTranslate == TranslationManager.Languages.en_us)
            {
                return quitConfirmationDialogs[0];
            }
            else
            {
                // Non-English text sits one slot after ReturnLanguage(); a return value of 2, for
                // example, reads index 3. The languageToTranslate argument is used only for the
                // en_us check.
                return quitConfirmationDialogs[transManRef.ReturnLanguage() + 1];
            }
        }
        else if (messageType == "Defaults")
        {
            if (languageToTranslate == TranslationManager.Languages.en_us)
            {
                return defaultConfirmationDialogs[0];
            }
            else
            {
                return defaultConfirmationDialogs[transManRef.ReturnLanguage() + 1];
            }
        }
        else if (messageType == "Delete")
        {
            if (languageToTranslate == TranslationManager.Languages.en_us)
            {
                return deleteConfirmationDialogs[0];
            }
            else
            {
                return deleteConfirmationDialogs[transManRef.ReturnLanguage() + 1];
            }
        }

        // Returned for any message type other than Quit, Defaults or Delete.
        return "ERROR";
    }

    public void PlaySound(int soundIndex)
    {
        audioSource.clip = menuSounds[soundIndex];

        // Index 0 plays at 60% of master volume, e.g. 0.42 when masterVolume is 0.7. Indexes 1 to
        // 3 play at full master volume, and any other index keeps the previous pitch and volume.
        if (soundIndex == 0)
        {
            audioSource.pitch = 1.0f;
            audioSource.volume = 0.6f * Menu.masterVolume;
        }
        else if (soundIndex == 1)
        {
            audioSource.pitch = 1.0f;
            audioSource.volume = 1.0f * Menu.masterVolume;
        }
        else if (soundIndex == 2)
        {
            audioSource.pitch = 1.0f;
            audioSource.volume = 1.0f * Menu.masterVolume;
        }
        else if (soundIndex == 3)
        {
            audioSource.pitch = 1.0f;
            audioSource.volume = 1.0f * Menu.masterVolume;
        }

        audioSource.Play();
    }

    private void RevertDefaults(int state)
    {
        // State 3 restores quality level 0, the last entry of Screen.resolutions in fullscreen,
        // light setting 0, the default language and 0.7 master volume. It then broadcasts
        // DefaultSettings to this object and its children, so child widgets with that method, such
        // as QualitySettingsSelector, refresh.
        if (state == 3)
        {
            Resolution[] rs = Screen.resolutions;
            QualitySettings.SetQualityLevel(0);
            Screen.SetResolution(rs[rs.Length - 1].width, rs[rs.Length - 1].height, true);
            GameObject.Find("RENDER MANAGER").GetComponent<RenderSettingsManager>().M_ChangeLight(0);
            GameObject.Find("RENDER MANAGER").SendMessage("SetDefaultLanguage");
            Menu.masterVolume = 0.7f;
            gameObject.BroadcastMessage("DefaultSettings");
        }
        else if (state == 4 || state == 5)
        {
            // States 4 and 5 hand the reset to the InputController object by message.
            GameObject.Find("InputController").SendMessage("RevertDefaults");
        }
        else
        {
            Debug.LogError("Game state not compatible with returning to defaults, something is amiss!");
            // Debug.Break pauses the editor at this unexpected state.
            Debug.Break();
        }
    }

    private void CheckForOptionsInputs()
    {
        foreach (GameObject go in optionsLowbarButtons)
        {
            // A shortcut sends a submit event to its button, the same path as pressing it, and is
            // ignored while the confirmation screen is up.
            if (cInput.GetKeyDown(go.name) && !onConfirmScreen)
            {
                ExecuteEvents.Execute(go, pointer, ExecuteEvents.submitHandler);
            }
        }
    }

    private void CheckForSaveInputs()
    {
        foreach (GameObject go in saveLowbarButtons)
        {
            if (cInput.GetKeyDown(go.name) && !onConfirmScreen)
            {
                ExecuteEvents.Execute(go, pointer, ExecuteEvents.submitHandler);
            }
        }
    }

    public void DeleteSelectedSaveSlot()
    {
        // Only SaveSlot0 to SaveSlot2 can be deleted. With any other selection the method returns
        // without opening the confirmation screen.
        string selected = eventSystem.currentSelectedGameObject.name;

        if (selected == "SaveSlot0")
        {
            UpdateSaveSlotToDelete(0);
        }
        else if (selected == "SaveSlot1")
        {
            UpdateSaveSlotToDelete(1);
        }
        else if (selected == "SaveSlot2")
        {
            UpdateSaveSlotToDelete(2);
        }
        else
        {
            return;
        }

        ConfirmDelete();
    }

    public void ChangeMenuState(int stateToChange)
    {
        menuState = stateToChange;
    }

    private IEnumerator SelectGameObject(GameObject objectToSelect, float seconds)
    {
        // Delayed selection used by the panel transitions; callers pass 0.5 or 0.75 seconds.
        yield return new WaitForSeconds(seconds);
        eventSystem.SetSelectedGameObject(objectToSelect);
    }

    private void CheckIfContinueIsEnabled()
    {
        // Continue can be pressed only when the save slot manager reports saves.
        continueButton.GetComponent<Button>().interactable = saveSlotManager.hasSaves;
    }
}
