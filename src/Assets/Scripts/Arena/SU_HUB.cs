/*
 * Restores the hub on scene load. Awake copies six named progress flags from the investigation
 * manager into the public bools. Start runs after every Awake, so those bools are already set when
 * it reads them along with the overlord's pool-dry flags. It then activates the guardian objects,
 * enables teleporters and switches on pool valves. The teleporter and valve lists are matched by
 * index, so each unlocked flag enables the pair at the same position.
 */
using UnityEngine;
using System.Collections.Generic;
public class SU_HUB : MonoBehaviour {

    private InvestigationManager investigationManagerReference;
    private GameManager2 overlordReference;

    public bool A2R15;
	public bool A3R7;
	public bool SUR10;
	public bool A3R8;
	public bool SUR14;
	public bool SUR19;

	public List<GameObject> theTeleporters;
	public List<GameObject> thePoolValves;

	public GameObject lazarusSouth;
	public GameObject lazarusWest;
	public GameObject lazarusNorth;
	public GameObject lazarusEast;

	void Awake () 
	{
        investigationManagerReference = GameObject.Find("INVESTIGATION MANAGER").GetComponent<InvestigationManager>();
        overlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
        // Names must match exactly. A flag missing from hubFlags leaves its bool as set in the
        // inspector, and a duplicate name takes the last entry's state.
        foreach (InvestigationManager.genericFlag flag in investigationManagerReference.hubFlags)
        {
            if (flag.flagName == "A2R15") { A2R15 = flag.flagState; }
			if (flag.flagName == "A3R7") { A3R7 = flag.flagState; }
			if (flag.flagName == "SUR10") { SUR10 = flag.flagState; }
			if (flag.flagName == "A3R8") { A3R8 = flag.flagState; }
			if (flag.flagName == "SUR14") { SUR14 = flag.flagState; }
			if (flag.flagName == "SUR19") { SUR19 = flag.flagState; }
        }
    }
	// Use this for initialization
	void Start () 
	{
        // The south object is always activated, while each other direction waits for its own pool
        // to be dry.
        lazarusSouth.SendMessage("M_Activate");
        if (overlordReference.isPoolOneDry) { lazarusWest.SendMessage("M_Activate"); }
        if (overlordReference.isPoolTwoDry) { lazarusNorth.SendMessage("M_Activate"); }
        if (overlordReference.isPoolThreeDry) { lazarusEast.SendMessage("M_Activate"); }
		

		// Pair 6 needs no flag. A3R7 unlocks two pairs (1 and 7), so both lists need at least
		// eight entries.
		theTeleporters[6].GetComponentInChildren<Teleporter>().inactive = false;
		GameObjectHelper.SetActiveRecursively(thePoolValves[6], true);
        if (A2R15) { theTeleporters[0].GetComponentInChildren<Teleporter>().inactive = false; GameObjectHelper.SetActiveRecursively(thePoolValves[0], true); }
		if (A3R7)
		{
			theTeleporters[1].GetComponentInChildren<Teleporter>().inactive = false; GameObjectHelper.SetActiveRecursively(thePoolValves[1], true);
			theTeleporters[7].GetComponentInChildren<Teleporter>().inactive = false; GameObjectHelper.SetActiveRecursively(thePoolValves[7], true);
		}
		if (SUR10) { theTeleporters[2].GetComponentInChildren<Teleporter>().inactive = false; GameObjectHelper.SetActiveRecursively(thePoolValves[2], true); }
		if (A3R8) { theTeleporters[5].GetComponentInChildren<Teleporter>().inactive = false; GameObjectHelper.SetActiveRecursively(thePoolValves[5], true); }
		if (SUR19) { GameObjectHelper.SetActiveRecursively(thePoolValves[3], true); theTeleporters[3].GetComponentInChildren<Teleporter>().inactive = false; }
		if (SUR14) { theTeleporters[4].GetComponentInChildren<Teleporter>().inactive = false; GameObjectHelper.SetActiveRecursively(thePoolValves[4], true); }
	}
}
