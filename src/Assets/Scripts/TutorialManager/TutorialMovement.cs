/*
 * Once the sibling TextManager reports isDone, registers the assigned PopUpTrigger and asks the
 * TutorialManager to start the movement tutorial, once per instance through sendMessages.
 */
using UnityEngine;

public class TutorialMovement : MonoBehaviour {

    private TextManager textManager;

    [SerializeField]
    PopUpTrigger popUpTrigger;

    private TutorialManager tutMan;

    private bool sendMessages = false;

	// Use this for initialization
	void Start () {
        textManager = GetComponent<TextManager>();
        // This script does not check isNewGame itself; outside a new game the TutorialManager's
        // shown flags are all true, so nothing is shown.
        tutMan = GameObject.Find("InstructionPuzzles").GetComponent<TutorialManager>();
	}
	
	// Update is called once per frame
	void Update () {
        if (!sendMessages && textManager.isDone())
        {
            sendMessages = true;
            popUpTrigger.M_RegisterPopUp();
            print("registering pop up");
            tutMan.InitialMovement();
        }
	}
}
