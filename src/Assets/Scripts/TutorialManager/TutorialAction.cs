/*
 * Triggers the action tutorial when a collider tagged KratAttackArea enters this trigger. This
 * happens only in a new game where an InstructionPuzzles object with a TutorialManager exists;
 * otherwise Start disables the component.
 */
using UnityEngine;

public class TutorialAction : MonoBehaviour {

    private SaveSlotManager saveSlotMan;
    private TutorialManager tutMan;

    private bool sendMessages = false;

	// Use this for initialization
	void Start ()
    {
        saveSlotMan = GameObject.Find("RENDER MANAGER").GetComponent<SaveSlotManager>();
        if (saveSlotMan.isNewGame && GameObject.Find("InstructionPuzzles").GetComponent<TutorialManager>() != null)
        {
            tutMan = GameObject.Find("InstructionPuzzles").GetComponent<TutorialManager>();
        }
        else
        {
            enabled = false;
        }
	}
	
	void OnTriggerEnter(Collider other)
    {
        // The enabled check matters because trigger callbacks still reach disabled components;
        // there is no once-only flag, so every entry calls InitialAction again.
        if (other.tag == "KratAttackArea" && enabled)
        {
            tutMan.InitialAction();
        }
    }
}
