/*
 * Forwards the first M_Activate message to TutorialManager.InitialStealth; sendMessages makes
 * later messages do nothing.
 */
using UnityEngine;

public class TutorialStealth : MonoBehaviour {
    private TutorialManager tutMan;
    private bool sendMessages = false;

	// Use this for initialization
	void Start ()
    {
        tutMan = GameObject.Find("InstructionPuzzles").GetComponent<TutorialManager>();
	}
	
	void M_Activate()
    {
        if (!sendMessages)
        {
            sendMessages = true;
            tutMan.InitialStealth();
        }
    }
}
