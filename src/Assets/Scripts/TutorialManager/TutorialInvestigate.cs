/*
 * Starts the investigation tutorial once the sibling InvestigationArea's CurrentAlpha reaches 100,
 * and only in a new game.
 */
using UnityEngine;

public class TutorialInvestigate : MonoBehaviour {

    private SaveSlotManager saveSlotMan;
    private TutorialManager tutMan;
    private InvestigationArea investigationArea;

    private bool sendMessages = false;
    
	// Use this for initialization
	void Start ()
    {
        investigationArea = GetComponent<InvestigationArea>();
        saveSlotMan = GameObject.Find("RENDER MANAGER").GetComponent<SaveSlotManager>();
        if (saveSlotMan.isNewGame)
        {
            tutMan = GameObject.Find("InstructionPuzzles").GetComponent<TutorialManager>();
        }
        else
        {
            // Disabling stops Update, so tutMan is never dereferenced when it was not looked up.
            enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Exact float equality: the call happens only if CurrentAlpha returns precisely 100, and
        // sendMessages makes it happen once.
        if (investigationArea.CurrentAlpha() == 100f && !sendMessages)
        {
            sendMessages = true;
            tutMan.InitialInvestigation();
        }
	}
}
