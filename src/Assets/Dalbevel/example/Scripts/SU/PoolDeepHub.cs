/*
 * Sets up the hub room from the three pool flags on GameManager2: the number of dry pools becomes
 * level, which picks which of waterB, waterC or waterD is shown. Each dry pool also gets its
 * fountain activated and its Oryx text manager restarted with the singing script. Levels 1 and 2
 * enable the Lazarus colliders, a room named SU_HUB in the room list unlocks the SU teleporter,
 * and sammyFlag either triggers the flagger or hides the Sammy text. Awake fetches the game
 * manager so Start can read it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolDeepHub : MonoBehaviour {
	public int level;
	
	public GameObject waterA;
	public GameObject waterB;
	public GameObject waterC;
	public GameObject waterD;
	public GameObject octagram;
	public GameObject colliderRef;
	private GameManager2 overLordReference;
	
	public GameObject fountainOne;
	public GameObject fountainTwo;
	public GameObject fountainThree;
	
	public GameObject externalLight;
	
	public GameObject sammyText;
	public GameObject flagger;
	public GameObject suTeleporterInv;
	
	public Teleporter suTeleporter;
	public Teleporter sammyTeleporter; 
	
	public TextAsset oryxSinging;
	public List<TextManager> oryxTextList;
	public List<GameObject> lazarusTextManagers;
	
	void Awake () {
		overLordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
	}
	
	void Start () {
		
		
		
		// Exactly one dry pool gives 1, exactly two give 2 and all three give 3; with none dry no
		// test matches and level keeps its inspector value. For example pools one and three dry
		// match the last case of the next test, giving 2.
		if ((overLordReference.isPoolOneDry && !overLordReference.isPoolTwoDry && !overLordReference.isPoolThreeDry) ||
			(!overLordReference.isPoolOneDry && overLordReference.isPoolTwoDry && !overLordReference.isPoolThreeDry) ||
			(!overLordReference.isPoolOneDry && !overLordReference.isPoolTwoDry && overLordReference.isPoolThreeDry))
			level = 1;
		
		if ((overLordReference.isPoolOneDry && overLordReference.isPoolTwoDry && !overLordReference.isPoolThreeDry) ||
			(!overLordReference.isPoolOneDry && overLordReference.isPoolTwoDry && overLordReference.isPoolThreeDry) ||
			(overLordReference.isPoolOneDry && !overLordReference.isPoolTwoDry && overLordReference.isPoolThreeDry))
			level = 2;
		
		if (overLordReference.isPoolOneDry && overLordReference.isPoolTwoDry && overLordReference.isPoolThreeDry)
			level = 3;
		
		if(overLordReference.isPoolOneDry) {
			// Entries 0, 1 and 2 belong to pools one, two and three, so the list needs an entry
			// for each dry pool; Start is called again so the manager picks up the new
			// dialogScript.
			oryxTextList[0].dialogScript = oryxSinging;
			oryxTextList[0].Start();
			GameObjectHelper.SetActiveRecursively(fountainOne,true);
		}
		
		if(overLordReference.isPoolTwoDry) {
			oryxTextList[1].dialogScript = oryxSinging;
			oryxTextList[1].Start();
			GameObjectHelper.SetActiveRecursively(fountainTwo,true);
		}
		
		if(overLordReference.isPoolThreeDry) {
			oryxTextList[2].dialogScript = oryxSinging;
			oryxTextList[2].Start();
			GameObjectHelper.SetActiveRecursively(fountainThree,true);
		}
		
		// Colliders are only switched on here, so at level 3 they keep their scene state.
		if (level == 1 || level == 2 ) {
			//colocar colliders nos npcs lazzarus
			foreach (GameObject lazarusTextManager in lazarusTextManagers) {
				lazarusTextManager.collider.enabled = true;
			}
		}
		
		if (level == 1) {
			waterA.SetActive(false);
			waterB.SetActive(true);
			waterC.SetActive(false);
			waterD.SetActive(false);
		}
		
		if (level == 2) {
			waterA.SetActive(false);
			waterB.SetActive(false);
			waterC.SetActive(true);
			waterD.SetActive(false);
		}
		// Level 3 also hides colliderRef, shows the octagram and turns off the external light.
		if (level == 3) {
			waterA.SetActive(false);
			waterB.SetActive(false);
			waterC.SetActive(false);
			waterD.SetActive(true);
			colliderRef.SetActive(false);
			octagram.SetActive(true);
			
			externalLight.SetActive(false);
		}
		
		if (overLordReference.sammyFlag) {
			sammyTeleporter.inactive = true;
			flagger.SendMessage("M_Activate");
		}
		
		else
			sammyText.SetActive(false);
		
		// Any room named SU_HUB in roomList activates the SU teleporter and hides suTeleporterInv;
		// otherwise both keep their scene state.
		foreach (GameManager2.Room room in overLordReference.roomList) {
			if (room.name == "SU_HUB") {
				suTeleporter.inactive = false;
				suTeleporterInv.SetActive(false);
			}
				
		}
		
		
		
		
	}
}
