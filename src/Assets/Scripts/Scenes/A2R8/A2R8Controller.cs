/*
 * Switches which dialog trigger is live in a room of dancing guards: default, startled, one dead
 * or all dead. Each frame Update scans the guard list and asks SetText for a transition, and
 * SetText's three latch flags make each transition happen once and in a fixed order. If the
 * overlord's secondAlvoIsDead is anything but "not", the default text is disabled and this
 * component destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class A2R8Controller : MonoBehaviour {
    private GameManager2 overlord;

    public TextManager defaultText;

    public TextManager killedOneText;

    public TextManager killedAllText;

    public TextManager startledText;

    public List<Guard> mocinhasDancerers;

    /// <summary>
    /// Recounted from zero every frame, so it holds only the number of guards found dead during the
    /// current scan.
    /// </summary>
    private int deadCount = 0;

    private bool startledSet = false;

    private bool oneDeadSet = false;

    private bool allDeadSet = false;

    void Start()
    {
        this.overlord = GameObject.Find("OverLord").GetComponent<GameManager2>();
        if (this.overlord.secondAlvoIsDead != "not")
        {
            this.defaultText.collider.enabled = false;
            Object.Destroy(this);
        }
    }

    void Update()
    {
        foreach (Guard current in this.mocinhasDancerers)
        {
            if (current.currentState == Guard.States.Die)
            {
                this.deadCount++;
                this.SetText("onedead");
            }
            else if (current.currentState == Guard.States.Pursuit || current.currentState == Guard.States.Afraid)
            {
                this.SetText("startled");
            }
        }
        // With 3 guards and 2 dead this compares 2 with 3 and nothing happens; an empty list
        // compares 0 with 0 and counts as all dead.
        if (this.deadCount == this.mocinhasDancerers.Count)
        {
            this.SetText("alldead");
        }
        this.deadCount = 0;
    }

    /// <summary>
    /// Startled applies only while no other state is set; one dead takes over from either default
    /// or startled; all dead takes over from the one-dead text, which for a non-empty list has
    /// already been set, because each dead guard requests it earlier in the same frame.
    /// </summary>
    private void SetText(string type)
    {
        // Set Startled
        if (type == "startled" && !this.startledSet && !this.oneDeadSet && !this.allDeadSet)
        {
            this.startledSet = true;
            this.defaultText.collider.enabled = false;
            this.defaultText.done = true;
            this.defaultText.SendMessage("M_Deactivate");
            this.startledText.collider.enabled = true;
        }

        // Set OneDead 
        if (type == "onedead" && !this.oneDeadSet)
        {
            if (!this.startledSet)
            {
                this.oneDeadSet = true;
                this.defaultText.collider.enabled = false;
                this.defaultText.done = true;
                this.defaultText.SendMessage("M_Deactivate");
                this.killedOneText.collider.enabled = true;
            }
            else
            {
                this.oneDeadSet = true;
                this.startledText.collider.enabled = false;
                this.killedOneText.collider.enabled = true;
            }
        }

        //Set AllDead
        if (type == "alldead" && !this.allDeadSet)
        {
            this.allDeadSet = true;
            this.killedOneText.collider.enabled = false;
            this.killedAllText.collider.enabled = true;
        }
    }
}
