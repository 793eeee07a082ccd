/*
 * Lets the player rebind three inputs by clicking on-screen entries. A click on a collider named
 * cInput1, cInput2 or cInput3 turns that entry's label red and the group label yellow, sets
 * cInput.getKeyButton, and disables that collider so it cannot be clicked again mid-rebind. Every
 * frame, Update polls the three cInputControl objects. When one reports its key change done, its
 * collider and yellow label are restored, its newInput is refreshed from cInput.GetKey, and the
 * config is saved. Start sets the input file path before any GetKey lookup.
 */
using UnityEngine;

public class cContoller : MonoBehaviour {

    public UILabel lbAction;
    public UILabel lbInteraction;
    public UILabel lbBoring;
    public UILabel lbControlGroup;

    public cInputControl cInput1;
    public cInputControl cInput2;
    public cInputControl cInput3;

    public BoxCollider boxCollider1;
    public BoxCollider boxCollider2;
    public BoxCollider boxCollider3;

    private cInputState boringState;



    // Use this for initialization
    void Start () {

        // Done first, before the three GetKey lookups that fill each control's newInput with its
        // current binding.
        cInput.setInputFilePath("Dlls/input.dat");

        cInput1.newInput = cInput.GetKey(cInput1.inputKeyName);
        cInput2.newInput = cInput.GetKey(cInput2.inputKeyName);
        cInput3.newInput = cInput.GetKey(cInput3.inputKeyName);

	}
	
	// Update is called once per frame
	void Update () {



        // click stuff
        if(Input.GetMouseButtonDown(0))
        {
            // The ray comes from the UI camera at the mouse position. A miss, or a hit on any
            // collider other than the three entries, only resets the labels.
            Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if(Physics.Raycast(ray, out hit))
            {
                if (hit.collider.name == "cInput1")
                {
                    ResetControlKeyLabelColor();
                    lbControlGroup.color = Color.yellow;
                    lbAction.color = Color.red;
                    cInput.getKeyButton = true;
                    // This collider stays off until cInput1 reports its change done, when Update
                    // turns it back on.
                    boxCollider1.enabled = false;
                }
                else if(hit.collider.name == "cInput2")
                {
                    ResetControlKeyLabelColor();
                    lbControlGroup.color = Color.yellow;
                    lbInteraction.color = Color.red;
                    cInput.getKeyButton = true;
                    boxCollider2.enabled = false;
                }
                else if (hit.collider.name == "cInput3")
                {
                    ResetControlKeyLabelColor();
                    lbControlGroup.color = Color.yellow;
                    lbBoring.color = Color.red;
                    cInput.getKeyButton = true;
                    boxCollider3.enabled = false;
                }
                else if (hit.collider.name == "GameControls")
                {
                    ResetControlKeyLabelColor();
                }
                else
                {
                    ResetControlKeyLabelColor();
                }
            }
            else
            {
                ResetControlKeyLabelColor();
            }
        } // end of click stuff


        //cInput action
        if (cInput1.IsKeyChangingDone())
        {
            boxCollider1.enabled = true;
            lbAction.color = Color.yellow;
            cInput1.newInput = cInput.GetKey(cInput1.inputKeyName);
            // Each finished rebind saves on its own, so two rebinds finishing in the same frame
            // save twice.
            cInput.SaveConfig();
        }
        //cInput interact
        if (cInput2.IsKeyChangingDone())
        {
            boxCollider2.enabled = true;
            lbInteraction.color = Color.yellow;
            cInput2.newInput = cInput.GetKey(cInput2.inputKeyName);
            cInput.SaveConfig();
        }
        //cInput boring
        if (cInput3.IsKeyChangingDone())
        {
            boxCollider3.enabled = true;
            lbBoring.color = Color.yellow;
            cInput3.newInput = cInput.GetKey(cInput3.inputKeyName);
            cInput.SaveConfig();
        }



	}

    /// <summary>
    /// Restores the idle scheme: group label white and every action label yellow. It runs before
    /// each new highlight, so at most one action label is red at a time.
    /// </summary>
    private void ResetControlKeyLabelColor()
    {
        lbControlGroup.color = Color.white;

        lbAction.color = Color.yellow;
        lbInteraction.color = Color.yellow;
        lbBoring.color = Color.yellow;
    }
}
