/*
 * Drives the tutorial pop-up Animator and records which of the Movement, Stealth, Action and
 * Investigate tutorials have been shown. Helper scripts call the Initial methods, and most of them
 * start a short coroutine that arms a start flag before calling ShowTutorial. ShowTutorial fires
 * the Animator trigger named after the tutorial only while its shown flag is false, then sets that
 * flag. Update dismisses the current pop-up with an exit trigger when the player gives the taught
 * input. In level 0_INTRO_1 it also marks tutorials as learned once performed after arming.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour {
    [SerializeField]
    private Animator tutorialAnimator;
    private AnimatorStateInfo animState;

    /// <summary>
    /// Shown flags: once true, ShowTutorial never fires that pop-up again.
    /// </summary>
    private bool shownMovement = false;
    private bool shownStealth = false;
    private bool shownAction = false;
    private bool shownInvestigate = false;

    private SaveSlotManager saveSlotMan;

    [SerializeField]
    private KratSpriteManager krat;

    /// <summary>
    /// Start flags, armed by the coroutines; in 0_INTRO_1 they let Update count a performed action
    /// as already learned.
    /// </summary>
    private bool movementStart = false;
    private bool investigateStart = false;
    private bool actionStart = false;
    private bool stealthStart = false;

    [SerializeField]
    private Camera menuCamera;

	// Use this for initialization
	void Start ()
    {
        saveSlotMan = GameObject.Find("RENDER MANAGER").GetComponent<SaveSlotManager>();

        // Disabling stops Update only; public methods still run, but with every shown flag true
        // ShowTutorial does nothing.
        if (!saveSlotMan.isNewGame)
        {
            shownMovement = true;
            shownStealth = true;
            shownAction = true;
            shownInvestigate = true;

            enabled = false;
        }
        else
        {
            shownMovement = false;
            shownStealth = false;
            shownAction = false;
            shownInvestigate = false;
        }
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Reads layer 0's current state each frame; exit triggers fire only while that state is
        // the matching pop-up.
        animState = tutorialAnimator.GetCurrentAnimatorStateInfo(0);

        if (Application.loadedLevelName == "0_INTRO_1")
        {
            // Moving after movementStart is armed but before the 2 s wait ends sets shownMovement,
            // so the Movement pop-up is never shown.
            if (!shownMovement && movementStart)
            {
                if (cInput.GetAxisRaw("Horizontal") != 0 || cInput.GetAxisRaw("Vertical") != 0)
                {
                    shownMovement = true;
                }
            }

            // Stealth counts as learned only when Krat is in stealth and moving; stealthStart is
            // armed together with movementStart.
            if (!shownStealth && stealthStart && krat.isStealth == true)
            {
                if (cInput.GetAxisRaw("Horizontal") != 0 || cInput.GetAxisRaw("Vertical") != 0)
                {
                    shownStealth = true;
                }
            }

            // GetButtonDown is true only on the press frame; pressing Action during the 0.2 s wait
            // skips the Action pop-up.
            if (!shownAction && actionStart && cInput.GetButtonDown("Action"))
            {
                shownAction = true;
            }

            if (!shownInvestigate && investigateStart && cInput.GetButtonDown("Investigate"))
            {
                shownInvestigate = true;
            }
        }
        

        // Any nonzero raw axis closes the movement pop-up.
        if (animState.IsName("TutMovement"))
        {
            if (cInput.GetAxisRaw("Horizontal") != 0 || cInput.GetAxisRaw("Vertical") != 0)
            {
                tutorialAnimator.SetTrigger("ExitMove");
            }
        }

        if (animState.IsName("TutAction") && cInput.GetButtonDown("Action"))
        {
            tutorialAnimator.SetTrigger("ExitAction");
        }

        if (animState.IsName("TutInvestigate") && cInput.GetButtonDown("Investigate"))
        {
            tutorialAnimator.SetTrigger("ExitInvestigate");
        }
	}

    /// <summary>
    /// Unknown names return false, so ShowTutorial would fire that trigger and SetShown would
    /// record nothing, letting it fire again on every call.
    /// </summary>
    private bool CheckMessage(string message)
    {
        switch (message)
        {
            case "Movement":
                {
                    return shownMovement;
                }

            case "Stealth":
                {
                    return shownStealth;
                }

            case "Action":
                {
                    return shownAction;
                }

            case "Investigate":
                {
                    return shownInvestigate;
                }
        }
        return false;
    }

    public void SetShown(string message)
    {
        switch (message)
        {
            case "Movement":
                {
                    shownMovement = true;
                    break;
                }
            case "Stealth":
                {
                    shownStealth = true;
                    break;
                }
            case "Action":
                {
                    shownAction = true;
                    break;
                }
            case "Investigate":
                {
                    shownInvestigate = true;
                    break;
                }
        }
    }

    /// <summary>
    /// type must match both an Animator trigger and a case in CheckMessage and SetShown; a first
    /// ShowTutorial("Action") fires trigger Action and sets shownAction, and a second call does
    /// nothing.
    /// </summary>
    public void ShowTutorial(string type)
    {
        if (!CheckMessage(type))
        {
            tutorialAnimator.SetTrigger(type);
            SetShown(type);
            print("Showing this animation: " + type);
        }
    }

    /// <summary>
    /// Also arms stealthStart, so stealth can be marked learned before InitialStealth is ever
    /// called.
    /// </summary>
    IEnumerator CheckForInitialMovement()
    {
        movementStart = true;
        stealthStart = true;
        
        yield return new WaitForSeconds(2f);

        ShowTutorial("Movement");
    }

    IEnumerator CheckForInitialAction()
    {
        actionStart = true;
        yield return new WaitForSeconds(0.2f);
        ShowTutorial("Action");
        yield break;
    }

    IEnumerator CheckForInitialInvestigation()
    {
        investigateStart = true;

        yield return new WaitForSeconds(0.2f);

        ShowTutorial("Investigate");

        yield break;
        
    }

    /// <summary>
    /// Each call starts a new coroutine; repeats are harmless because ShowTutorial checks the shown
    /// flag.
    /// </summary>
    public void InitialMovement()
    {
        StartCoroutine("CheckForInitialMovement");
    }

    /// <summary>
    /// Shows at once, with no wait and no start flag.
    /// </summary>
    public void InitialStealth()
    {
        ShowTutorial("Stealth");
    }

    public void InitialInvestigation()
    {
        StartCoroutine("CheckForInitialInvestigation");
    }

    public void InitialAction()
    {
        StartCoroutine("CheckForInitialAction");
    }

}
