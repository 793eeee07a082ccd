/*
 * Shows or hides a puzzle help panel by firing Animator triggers, driven from Update by a key
 * toggle and by puzzle state that other components push in through SetIsInPuzzle, ShowHelp(bool)
 * and LockHelp. showHelp holds the wanted state and helpIsShown the last trigger sent, so a
 * trigger fires only when the two differ. The help canvas is hidden while the in-game menu is
 * active.
 */
using UnityEngine;

public class DialHelp : MonoBehaviour
{
    [SerializeField]
    Animator puzzleHelpAnimator;
    MapInGame mapInGame;
    MenuInGame menuInGame;
    [SerializeField]
    Canvas helpCanvas;

    bool isInPuzzle;
    string currentPuzzleType;
    int currentPuzzleNumber;
    bool lockHelp;
    bool showHelp;
    bool helpIsShown;


    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns null if no object has this exact name, and GetComponent would
        // then throw.
        mapInGame = GameObject.Find("MapInGame").GetComponent<MapInGame>();
        menuInGame = GameObject.Find("MenuInGame").GetComponent<MenuInGame>();
        helpIsShown = false;
        showHelp = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (cInput.GetKeyDown("Map") && isInPuzzle == true && lockHelp == false)
        {
            showHelp = !showHelp;
        }
        // While the menu is open only the canvas is switched off. showHelp is kept, so the panel
        // returns to its former state when the menu closes.
        if (menuInGame.isActive == false)
        {
            if (helpCanvas.enabled == false)
            {
                helpCanvas.enabled = true;
            }
            if (showHelp == true && helpIsShown == false)
            {
                ShowHelp(currentPuzzleType, currentPuzzleNumber);
            }
            else if (showHelp == false && helpIsShown == true)
            {
                HideHelp(currentPuzzleType, currentPuzzleNumber);
            }
        }
        else
        {
            helpCanvas.enabled = false;
        }
        // Runs even while the menu is open, so leaving a puzzle always hides a shown panel and
        // clears the toggle.
        if (isInPuzzle == false && helpIsShown == true)
        {
            showHelp = false;
            HideHelp(currentPuzzleType, currentPuzzleNumber);
        }
    }
    public void ShowHelp(string puzzleType, int puzzleNumber)
    {
        helpIsShown = true;
        // The trigger name is type + "Appear" + number, so "Pipe" and 2 give "PipeAppear2". The
        // Animator needs a trigger with that exact name.
        puzzleHelpAnimator.SetTrigger(puzzleType + "Appear" + puzzleNumber);
    }
    public void HideHelp(string puzzleType, int puzzleNumber)
    {
        helpIsShown = false;
        puzzleHelpAnimator.SetTrigger(puzzleType + "Hide" + puzzleNumber);
    }
    public void SetIsInPuzzle(bool set, string puzzleType, int puzzleNumber)
    {
        isInPuzzle = set;
        currentPuzzleType = puzzleType;
        currentPuzzleNumber = puzzleNumber;
        mapInGame.inPuzzleDial = set;
    }
    /// <summary>
    /// Keeps the last puzzle type and number, so a later hide still fires that puzzle's Hide
    /// trigger.
    /// </summary>
    public void SetIsInPuzzle(bool set)
    {
        isInPuzzle = set;
        mapInGame.inPuzzleDial = set;
    }
    public void ShowHelp(bool set)
    {
        showHelp = set;
    }
    /// <summary>
    /// Blocks only the key toggle. ShowHelp(bool) still sets the wanted state.
    /// </summary>
    public void LockHelp(bool set)
    {
        lockHelp = set;
    }
}
