/*
 * Drives a teleporter's destination from the mandala's state. count selects an entry in
 * naturalList, or in supernaturalList when naturalReverse is set, and that entry's room name and
 * ID become the destination. M_Activate steps count up or down with wraparound, or toggles
 * naturalReverse, depending on which switch is active. The state persists in
 * GameManager2.mandalaList under the puzzle name and ID: InitMandala loads or registers it, and
 * ChangeOverlordRegister writes it back. Update derives the visual orientation from count every
 * frame.
 */
using UnityEngine;

public class Mandala : MonoBehaviour {
	public mandalaPuzzle puzzleNumber;
	private string puzzleName;
	public int count;
	public Alavanca switchA;
	public Alavanca switchB;
	public Alavanca switchC;
	public bool naturalReverse;
	public int ID;
	
	public Teleporter targetTeleport;
	
	public int countLimit = 3;
	
	private GameManager2 OverlordReference;
	private float originalScale;
	private float zScale;
	private float yRotation;
	public roomListInMyVision[] naturalList;
	public roomListInMyVision[] supernaturalList;

	// Use this for initialization
	void Start () {
		OverlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
		
		// This overrides the inspector value. Four natural entries give a limit of 3, so count
		// runs 0..3, and supernaturalList must be at least as long.
		countLimit = naturalList.Length - 1;
		originalScale = transform.localScale.x;
		zScale = transform.localScale.z;
		yRotation = 0;
		puzzleName = puzzleNumber.ToString ();
		
		InitMandala();
		ChangeTeleport();
	}
	
	// Update is called once per frame
	void Update () {
		// Even counts keep z positive and odd counts mirror along z.
		if(count % 2 == 0) {		
			zScale = 1;
		}
		else {
			zScale = -1;
		}
		// Odd counts above 1, such as 3, also turn 90° about y. Count 1 is only mirrored.
		if(count > 1 && count % 2 != 0) {
			transform.rotation = Quaternion.AngleAxis(yRotation + 90, Vector3.up);
		}
		else
			transform.rotation = new Quaternion(0, yRotation , 0, 1);
		if(naturalReverse) {
			// naturalReverse additionally mirrors x.
			transform.localScale = new Vector3(originalScale * -1, originalScale, zScale);
		}
		else {
			transform.localScale = new Vector3(originalScale, originalScale, zScale);
		}
	}
	
	void M_Activate() {
		// Switches are checked in order A, B, C, and only the first active one acts. With
		// countLimit 3, incrementing from 3 gives 0, and decrementing from 0 gives 3.
		if(switchA.isActive) {
			count++;
			if(count > countLimit)
				count = 0;
		}
		else if(switchB.isActive) {
			count--;
			if(count < 0) 
				count = countLimit;
		}
		else if(switchC.isActive) {
			naturalReverse = !naturalReverse;
		}
		ChangeTeleport();
	}
	
	void M_Deactivate() {

	}
	
	void ChangeTeleport() {
		// The stored state is only written when both lists have an entry at count.
		if(supernaturalList[count] != null && naturalList[count] != null)
			ChangeOverlordRegister();
		if(naturalReverse) {
			targetTeleport.destinationRoom = supernaturalList[count].roomName;
			targetTeleport.destinationID = supernaturalList[count].ID;
		}
		else {
			targetTeleport.destinationRoom = naturalList[count].roomName;
			targetTeleport.destinationID = naturalList[count].ID;
		}		    
	}
	
	void InitMandala() {
		bool registered = false;
		// A matching puzzle name and ID loads the saved count and flag over the inspector values.
		// With no match, the current values are registered so that later changes have an entry to
		// update.
		foreach(GameManager2.MandalaInOverlord m in OverlordReference.mandalaList) {
			if(m.puzzleNumber == puzzleName && m.mandalaID == ID) {
				count = m.mandalaCount;
				naturalReverse = m.mandalaBoolean;
				ID = m.mandalaID;
				registered = true;
			}
		}
		if(!registered)
			OverlordReference.mandalaList.Add(new GameManager2.MandalaInOverlord(puzzleName, count, naturalReverse, ID));
	}
	
	void ChangeOverlordRegister () {
		foreach(GameManager2.MandalaInOverlord m in OverlordReference.mandalaList) {
			if(m.puzzleNumber == puzzleName && m.mandalaID == ID) {
				// The entry is modified through the foreach variable, so the object in the list
				// itself changes.
				m.mandalaCount = count;
				m.mandalaBoolean = naturalReverse;
			}
		}
	}

	public enum mandalaPuzzle {puzzle1, puzzle2, puzzle3};

	[System.Serializable]
	public class roomListInMyVision {
		/// <summary>
		/// These two values are copied into the teleporter's destinationRoom and destinationID.
		/// </summary>
		public string roomName;
		public int ID = 1;
	}
}
