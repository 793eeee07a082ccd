/*
 * Saves and restores one game session as a single binary file per save slot. Awake picks the start
 * state: it loads the slot file, loads a file named "Alpha.game", or resets the in-memory data to
 * new-game values. ApplyChanges pushes the snapshot out to the scene's managers, and
 * LoadCurrentWorldState pulls their current values back in before Save writes them. Died and Quit
 * reload the slot file but keep the live death count and play time. The nested SaveData class
 * lists every value stored under a string key, and VersionDeserializationBinder limits which types
 * a file may name when it is read back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System;

public class SaveManager : MonoBehaviour
{
	/// <summary>
	/// None of these references is assigned here, so each must be set before Awake runs. Awake may
	/// call mObjectsInGameReference, and ApplyChanges writes into every one of these managers.
	/// </summary>
	public GameManager2 overLordReference;
	public KeyManager keyManagerReference;
	public InvestigationManager investigationManagerReference;
	public ChangeMan changeManReference;
	public KratSpriteManager kratReference;
	public KratDirtFeedback kratDirtfeedback;
	public KratBalloonSpriteThought kratBallonThoughtReference;
	public MapInGame mapInGameReference;
	public MObjectsInGame mObjectsInGameReference;
	/// <summary>
	/// Only the active flag of each of the four cameras is saved and restored, through
	/// SaveData.CameraSet.
	/// </summary>
	public Camera caps;
	public Camera floor;
	public Camera wall;
	public Camera intro;
	/// <summary>
	/// Receives the "Spin" message at the start of every Save call.
	/// </summary>
	public GameObject saveIcon;
	/// <summary>
	/// The one in-memory snapshot that every load, save and apply step in this class reads and
	/// overwrites.
	/// </summary>
	public SaveData saveData1;
	/// <summary>
	/// Picks the slot file name, so slot 2 reads and writes "save2.data".
	/// </summary>
	public int currentSlotNumber;
	
	void Awake()
	{
		// The slot is read first because every branch below either loads from the slot file or
		// deletes it.
		currentSlotNumber = GameObject.Find("RENDER MANAGER").GetComponent<SaveSlotManager>().currentSaveSlot;
		// With no RESETER object present, the slot file must exist, because File.Open in
		// FileMode.Open throws when the file is missing.
		if (GameObject.Find("RESETER") == null)
		{
			Load("save" + currentSlotNumber + ".data");
			ApplyChanges ();
		}
		else
		{
			// The RESETER object picks between loading the fixed "Alpha.game" file and starting a
			// fresh game.
			if (GameObject.Find("RESETER").GetComponent<Reseter>().alphaReseter)
			{
				Load("Alpha.game");
				ApplyChanges ();
			}
			else
			{
				// Fresh-game branch: saveData1 is filled with start values but ApplyChanges is not
				// called, so the scene managers keep their own starting state. Only a later save
				// writes these values out.
				saveData1.roomToLoad = "0_INTRO_1";
				saveData1.cameraSet.caps = false;
				saveData1.cameraSet.intro = true;
				saveData1.cameraSet.floor = false;
				saveData1.cameraSet.wall = false;
				saveData1.doorID = 1;
			
				saveData1.roomList = new List<GameManager2.Room> ();
			
				// These two stay null here. Load replaces a null roomsThatChange or keyList with
				// defaults when a file holding them is read back.
				saveData1.roomsThatChange = null;
			
				saveData1.keyList = null;
			
				saveData1.changeManList = new List<Changer.Messages>();
			
				saveData1.mandalaList = new List<GameManager2.MandalaInOverlord>();
			
				saveData1.mohList = new List<GameManager2.MiniObjectHolderInOverlord>();
			
				saveData1.thoughtListEnables = new List<bool>();
			
				saveData1.hubFlagList = new List<InvestigationManager.genericFlag>();
			
				saveData1.trapInfos = new List<InvestigationManager.genericFlag>();
			
				saveData1.mapInfos = new List<InvestigationManager.genericFlag>();
			
				saveData1.a2r15GambitInfos = new List<InvestigationManager.genericFlag> ();
			
				saveData1.faridInfos = new List<InvestigationManager.genericFlag> ();
			
				saveData1.sammyInfos = new List<InvestigationManager.genericFlag> ();
			
				saveData1.mandalaInfos = new List<InvestigationManager.genericFlag> ();
			
				saveData1.djinnInfos = new List<InvestigationManager.genericFlag> ();
			
				saveData1.puzzleList = new List<InvestigationManager.puzzleInfo> ();
			
				saveData1.alchemicFlags = new List<InvestigationManager.AlchemicFlag> ();
			
				saveData1.guardList = new GuardsManager.GuardList ();
			
				saveData1.mapRoomList = new List<MapInGame.MapRoom> ();
			
				saveData1.warpZonesList = new List<MapInGame.WarpZone> ();
			
				// The menu object list comes from the live component rather than an empty list.
				saveData1.menuObjectList = mObjectsInGameReference.GetBlankList ();

				saveData1.twinRiddleSawAll = false;
				saveData1.twinRiddleSawNorth = false;
				saveData1.twinRiddleSawSouth = false;
				saveData1.isPoolOneDry = false;
				saveData1.isPoolTwoDry = false;
				saveData1.isPoolThreeDry = false;
				saveData1.A3_R5_polarity = false;
				saveData1.SU_R11_flag2 = false;
				saveData1.alchemicDoorOpen = false;
				saveData1.alchemicGlassWallOpen = false;
				saveData1.alchemicFireExtinguished = false;
				saveData1.a3GambitGuardDead1 = false;
				saveData1.a3GambitGuardDead2 = false;
				saveData1.a3GambitGuardDead3 = false;
				saveData1.a3GambitGuardDead4 = false;
				saveData1.a3GambitGuardDead5 = false;
				saveData1.a3GambitGuardDead6 = false;
				saveData1.firstAlvoIsDead = "not";
				saveData1.secondAlvoIsDead = "not";
				saveData1.thirdAlvoIsDead = "not";
				saveData1.sammyFlag = false;
				saveData1.isCutsceneOver = false;
				saveData1.djiinCutsceneLevel = 0;
				saveData1.alertCount = 0;
				saveData1.deathCount = 0;
				saveData1.previousSessionsTime = 0;
				saveData1.killedWithPoison = false;
				saveData1.killedWithTear = false;
				saveData1.poisonRechargedCounter = 0;
				saveData1.puzzleSolvedCounter = 0;
				saveData1.dirtyLevel = 0;
				// One poison charge with a maximum of one, matching the field initializers in
				// SaveData.
				saveData1.poisonCounter = 1;
				saveData1.maxPoison = 1;
				saveData1.stunPoison = false;
				saveData1.objectHolding = MiniObjectHolder.MiniObject.empty;
			
				// Removes the old slot file so the fresh game cannot reload it. File.Delete does
				// not throw when the file is absent.
				File.Delete("save" + currentSlotNumber + ".data");
			}
		
			// Both RESETER branches destroy the object, so the next Awake in this scene takes the
			// plain slot-load path.
			Destroy(GameObject.Find("RESETER"));
		}
		
	}
	
	/// <summary>
	/// Writes saveData1 to the given file. FileMode.Create replaces any existing file, so the
	/// previous save in that slot is overwritten.
	/// </summary>
	void Save(string saveName)
	{
		saveIcon.SendMessage ("Spin");
		Stream stream = File.Open(saveName, FileMode.Create);
		var serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter ();
		// Set for both directions so the same formatter settings are used when writing and
		// reading.
		serializer.Binder = new VersionDeserializationBinder (); 
		serializer.Serialize(stream, saveData1);
		stream.Close();
	}
	
	/// <summary>
	/// Reads a SaveData from the file and only then replaces saveData1. If opening or deserializing
	/// throws, saveData1 is left unchanged.
	/// </summary>
	void Load(string saveName)
	{
		SaveData loadedSave = new SaveData();
		using (Stream stream = File.Open(saveName, FileMode.Open))
		{
			var serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter ();
			serializer.Binder = new VersionDeserializationBinder (); 
			// Deserialize goes through SaveData's serialization constructor, so every key it asks
			// for must be present in the file.
			loadedSave = (SaveData) serializer.Deserialize(stream);
		}
		
		
		if(loadedSave.roomsThatChange == null)
		{
			// Falls back to the live list held by overLordReference. The two then share the same
			// list object.
			loadedSave.roomsThatChange = overLordReference.roomsThatChange;
		}
		if(loadedSave.keyList == null)
		{
			// Builds the default seven-entry key array, one per DoorKey.Type. ApplyChanges needs
			// exactly these seven indexes to exist.
			loadedSave.keyList = new KeyManager.KeyInMyVision[7];
			loadedSave.keyList[0] = new KeyManager.KeyInMyVision(DoorKey.Type.Ag);
			loadedSave.keyList[1] = new KeyManager.KeyInMyVision(DoorKey.Type.Au);
			loadedSave.keyList[2] = new KeyManager.KeyInMyVision(DoorKey.Type.Cu);
			loadedSave.keyList[3] = new KeyManager.KeyInMyVision(DoorKey.Type.Fe);
			loadedSave.keyList[4] = new KeyManager.KeyInMyVision(DoorKey.Type.Hg);
			loadedSave.keyList[5] = new KeyManager.KeyInMyVision(DoorKey.Type.Pb);
			loadedSave.keyList[6] = new KeyManager.KeyInMyVision(DoorKey.Type.Sn);
		}
		
		saveData1 = loadedSave;
	}
	
	/// <summary>
	/// Copies saveData1 into the scene. Lists are assigned by reference, so afterwards the managers
	/// and saveData1 share the same list objects until saveData1 is replaced by the next Load.
	/// </summary>
	void ApplyChanges()
	{
		//GameManager load stuff
		overLordReference.roomToLoad = saveData1.roomToLoad;
		// Receives -1 for any file written by SaveGameState or Quit, and 1 after the fresh-game
		// reset.
		overLordReference.destinationDoorID = saveData1.doorID;
		
		//cameras load stuff
		caps.gameObject.SetActive(saveData1.cameraSet.caps);
		intro.gameObject.SetActive(saveData1.cameraSet.intro);
		floor.gameObject.SetActive(saveData1.cameraSet.floor);
		wall.gameObject.SetActive(saveData1.cameraSet.wall);

		//GameManager load stuff
		overLordReference.roomList = saveData1.roomList;
		overLordReference.roomsThatChange = saveData1.roomsThatChange;
		
		mapInGameReference.mapRoomList = saveData1.mapRoomList;
		mapInGameReference.warpZonesList = saveData1.warpZonesList;
		
		mObjectsInGameReference.SetSavedReferences (saveData1.menuObjectList);
		mObjectsInGameReference.twinRiddleSawAll = saveData1.twinRiddleSawAll;
		mObjectsInGameReference.twinRiddleSawNorth = saveData1.twinRiddleSawNorth;
		mObjectsInGameReference.twinRiddleSawSouth = saveData1.twinRiddleSawSouth;
		
		// A new array is built and filled entry by entry, so replacing an entry in one array does
		// not show in the other. saveData1.keyList needs at least seven entries.
		keyManagerReference.keyList = new KeyManager.KeyInMyVision[7];
		keyManagerReference.keyList[0] = saveData1.keyList[0];
		keyManagerReference.keyList[1] = saveData1.keyList[1];
		keyManagerReference.keyList[2] = saveData1.keyList[2];
		keyManagerReference.keyList[3] = saveData1.keyList[3];
		keyManagerReference.keyList[4] = saveData1.keyList[4];
		keyManagerReference.keyList[5] = saveData1.keyList[5];
		keyManagerReference.keyList[6] = saveData1.keyList[6];
		
		changeManReference.messagesToEachRoom = saveData1.changeManList;
		
		overLordReference.mandalaList = saveData1.mandalaList;
		
		overLordReference.MOHList = saveData1.mohList;
		
		kratBallonThoughtReference.SetThoughtEnablers(saveData1.thoughtListEnables);
		
		//GameManager
		overLordReference.isPoolOneDry  = saveData1.isPoolOneDry;
		overLordReference.isPoolTwoDry  = saveData1.isPoolTwoDry;
		overLordReference.isPoolThreeDry = saveData1.isPoolThreeDry;
		overLordReference.a3_R5_polarity  = saveData1.A3_R5_polarity;
		// The stored key and the live field have different names. This value is also what the
		// final check in this method reads.
		overLordReference.contractIsBroken = saveData1.SU_R11_flag2;
		overLordReference.alchemicDoorOpen = saveData1.alchemicDoorOpen;
		overLordReference.alchemicGlassWallOpen = saveData1.alchemicGlassWallOpen;
		overLordReference.alchemicFireExtinguished = saveData1.alchemicFireExtinguished;
		// overLordReference.a3GambitGuardDead must already hold at least six entries, because only
		// entries are written and the array is not created here.
		overLordReference.a3GambitGuardDead[0] = saveData1.a3GambitGuardDead1;
		overLordReference.a3GambitGuardDead[1] = saveData1.a3GambitGuardDead2;
		overLordReference.a3GambitGuardDead[2] = saveData1.a3GambitGuardDead3;
		overLordReference.a3GambitGuardDead[3] = saveData1.a3GambitGuardDead4;
		overLordReference.a3GambitGuardDead[4] = saveData1.a3GambitGuardDead5;
		overLordReference.a3GambitGuardDead[5] = saveData1.a3GambitGuardDead6;
		overLordReference.firstAlvoIsDead = saveData1.firstAlvoIsDead;
		overLordReference.secondAlvoIsDead = saveData1.secondAlvoIsDead;
		overLordReference.thirdAlvoIsDead = saveData1.thirdAlvoIsDead;
		overLordReference.sammyFlag = saveData1.sammyFlag;
		overLordReference.isCutsceneOver = saveData1.isCutsceneOver;
		overLordReference.djiinCutsceneLevel = saveData1.djiinCutsceneLevel;
		overLordReference.alertCount = saveData1.alertCount;
		overLordReference.deathCount = saveData1.deathCount;
		overLordReference.previousSessionsTime = saveData1.previousSessionsTime;
		overLordReference.killedWithPoison = saveData1.killedWithPoison;
		overLordReference.killedWithTear = saveData1.killedWithTear;
		overLordReference.poisonRechargedCounter = saveData1.poisonRechargedCounter;
		overLordReference.puzzleSolvedCounter = saveData1.puzzleSolvedCounter;
		
		kratReference.currDirt = saveData1.dirtyLevel;
		kratReference.attack.poisonAttacks = saveData1.poisonCounter;
		kratReference.attack.maxPoisonAttacks = saveData1.maxPoison;
		kratReference.attack.stunPoison = saveData1.stunPoison;
		kratReference.objectHolding = saveData1.objectHolding;
		
		investigationManagerReference.hubFlags = saveData1.hubFlagList;
		investigationManagerReference.puzzleList = saveData1.puzzleList;
		investigationManagerReference.trapInfos = saveData1.trapInfos;
		investigationManagerReference.mapInfos = saveData1.mapInfos;
		investigationManagerReference.a2r15GambitInfos = saveData1.a2r15GambitInfos;
		investigationManagerReference.faridInfos = saveData1.faridInfos;
		investigationManagerReference.djinnInfos = saveData1.djinnInfos;
		investigationManagerReference.sammyGiftInfo = saveData1.sammyInfos;
		investigationManagerReference.mandalaInfo = saveData1.mandalaInfos;
		investigationManagerReference.alchemicFlags = saveData1.alchemicFlags;
		
		// The guard manager is looked up by object name on every call instead of through a
		// serialized reference.
		GameObject.Find ("GUARDSMANAGER").GetComponent<GuardsManager> ().guardList = saveData1.guardList;
		// Runs after the flag has been copied, so it reflects the loaded value. Moving it above
		// that assignment would test the old value.
		if(overLordReference.contractIsBroken)
		{
			kratReference.SendMessage("SetChoronEffects");
		}
		
	}
	
	/// <summary>
	/// Despite its name, this fills saveData1 from the live scene, which is the opposite of
	/// ApplyChanges. It writes nothing to disk.
	/// </summary>
	void LoadCurrentWorldState()
	{
		//GameManager save stuff
		saveData1.roomToLoad = Application.loadedLevelName;
		
		//cameras save stuff
		saveData1.cameraSet.caps = caps.gameObject.activeSelf;
		saveData1.cameraSet.intro = intro.gameObject.activeSelf;
		saveData1.cameraSet.floor = floor.gameObject.activeSelf;
		saveData1.cameraSet.wall = wall.gameObject.activeSelf;
		
		//GameManager save stuff
		saveData1.roomList = overLordReference.roomList;
		saveData1.roomsThatChange = overLordReference.roomsThatChange;
		
		saveData1.mapRoomList = mapInGameReference.mapRoomList;
		saveData1.warpZonesList = mapInGameReference.warpZonesList;
		
		saveData1.menuObjectList = mObjectsInGameReference.menuObjectList;
		
		saveData1.twinRiddleSawAll = mObjectsInGameReference.twinRiddleSawAll;
		saveData1.twinRiddleSawNorth = mObjectsInGameReference.twinRiddleSawNorth;
		saveData1.twinRiddleSawSouth = mObjectsInGameReference.twinRiddleSawSouth;
		
		// Copied into a fresh array so the saved array is separate from the key manager's array.
		// keyManagerReference.keyList needs at least seven entries.
		saveData1.keyList = new KeyManager.KeyInMyVision[7];
		saveData1.keyList[0] = keyManagerReference.keyList[0];
		saveData1.keyList[1] = keyManagerReference.keyList[1];
		saveData1.keyList[2] = keyManagerReference.keyList[2];
		saveData1.keyList[3] = keyManagerReference.keyList[3];
		saveData1.keyList[4] = keyManagerReference.keyList[4];
		saveData1.keyList[5] = keyManagerReference.keyList[5];
		saveData1.keyList[6] = keyManagerReference.keyList[6];
		
		saveData1.changeManList = changeManReference.messagesToEachRoom;
		
		saveData1.mandalaList = overLordReference.mandalaList;
		
		saveData1.mohList = overLordReference.MOHList;
		
		saveData1.thoughtListEnables = kratBallonThoughtReference.GetEnablersList();
		
		//GameManager save stuff
		saveData1.isPoolOneDry = overLordReference.isPoolOneDry;
		saveData1.isPoolTwoDry = overLordReference.isPoolTwoDry;
		saveData1.isPoolThreeDry = overLordReference.isPoolThreeDry;
		saveData1.A3_R5_polarity = overLordReference.a3_R5_polarity;
		saveData1.SU_R11_flag2 = overLordReference.contractIsBroken;
		saveData1.alchemicDoorOpen = overLordReference.alchemicDoorOpen;
		saveData1.alchemicGlassWallOpen = overLordReference.alchemicGlassWallOpen;
		saveData1.alchemicFireExtinguished = overLordReference.alchemicFireExtinguished;
		saveData1.a3GambitGuardDead1 = overLordReference.a3GambitGuardDead [0];
		saveData1.a3GambitGuardDead2 = overLordReference.a3GambitGuardDead [1];
		saveData1.a3GambitGuardDead3 = overLordReference.a3GambitGuardDead [2];
		saveData1.a3GambitGuardDead4 = overLordReference.a3GambitGuardDead [3];
		saveData1.a3GambitGuardDead5 = overLordReference.a3GambitGuardDead [4];
		saveData1.a3GambitGuardDead6 = overLordReference.a3GambitGuardDead [5];
		saveData1.firstAlvoIsDead = overLordReference.firstAlvoIsDead;
		saveData1.secondAlvoIsDead = overLordReference.secondAlvoIsDead;
		saveData1.thirdAlvoIsDead = overLordReference.thirdAlvoIsDead;
		saveData1.sammyFlag = overLordReference.sammyFlag;
		saveData1.isCutsceneOver = overLordReference.isCutsceneOver;
		saveData1.djiinCutsceneLevel = overLordReference.djiinCutsceneLevel;
		saveData1.alertCount = overLordReference.alertCount;
		saveData1.deathCount = overLordReference.deathCount;
		// Stores the result of CheckTotalGameTime rather than the raw previousSessionsTime field.
		saveData1.previousSessionsTime = overLordReference.CheckTotalGameTime ();
		saveData1.killedWithPoison = overLordReference.killedWithPoison;
		saveData1.killedWithTear = overLordReference.killedWithTear;
		saveData1.poisonRechargedCounter = overLordReference.poisonRechargedCounter;
		saveData1.puzzleSolvedCounter = overLordReference.puzzleSolvedCounter;
		
		saveData1.dirtyLevel = kratReference.currDirt;
		saveData1.poisonCounter = kratReference.attack.poisonAttacks;
		saveData1.maxPoison = kratReference.attack.maxPoisonAttacks;
		saveData1.stunPoison = kratReference.attack.stunPoison;
		saveData1.objectHolding = kratReference.objectHolding;
		
		saveData1.hubFlagList = investigationManagerReference.hubFlags;
		saveData1.puzzleList = investigationManagerReference.puzzleList;
		saveData1.trapInfos = investigationManagerReference.trapInfos;
		saveData1.mapInfos = investigationManagerReference.mapInfos;
		saveData1.a2r15GambitInfos = investigationManagerReference.a2r15GambitInfos;

		saveData1.faridInfos = investigationManagerReference.faridInfos;
		saveData1.djinnInfos = investigationManagerReference.djinnInfos;
		saveData1.sammyInfos = investigationManagerReference.sammyGiftInfo;
		saveData1.mandalaInfos = investigationManagerReference.mandalaInfo;
		saveData1.alchemicFlags = investigationManagerReference.alchemicFlags;
		
		saveData1.guardList = GameObject.Find ("GUARDSMANAGER").GetComponent<GuardsManager> ().guardList;
	}

	/// <summary>
	/// Capture must come before the doorID override. Otherwise LoadCurrentWorldState would leave
	/// doorID alone and Save would write whatever it held.
	/// </summary>
	public void SaveGameState()
	{
		LoadCurrentWorldState();
		saveData1.doorID = -1;
		Save("save" + currentSlotNumber + ".data");
	}

	/// <summary>
	/// Returns to the last saved state for this slot. Progress made since that save is dropped, but
	/// the live death count and total time are kept. Runs in one frame, then yields once.
	/// </summary>
	public IEnumerator Died()
	{
		Load ("save" + currentSlotNumber + ".data");
		// Load has just replaced saveData1, so these two fields are overwritten after loading to
		// keep the live values rather than the stored ones.
		saveData1.deathCount = overLordReference.deathCount;
		saveData1.previousSessionsTime = overLordReference.CheckTotalGameTime ();
		// The start mark is reset only after the total has been captured into saveData1, and
		// ApplyChanges then puts that total into previousSessionsTime.
		overLordReference.startGameTime = Time.time;
		ApplyChanges ();

		yield return null;
	}
	
	/// <summary>
	/// Like Died, but it also writes the result back to the slot file. In the file, only the death
	/// count and total time change, and doorID becomes -1. The start time is not reset here.
	/// </summary>
	public void Quit()
	{
		Load ("save" + currentSlotNumber + ".data");
		saveData1.deathCount = overLordReference.deathCount;
		saveData1.previousSessionsTime = overLordReference.CheckTotalGameTime ();
		ApplyChanges ();

		saveData1.doorID = -1;
		Save ("save" + currentSlotNumber + ".data");
	}
	
	/// <summary>
	/// Serialized under explicit string keys. A field added here needs a matching GetValue and
	/// AddValue, and existing files without the new key make GetValue throw a
	/// SerializationException.
	/// </summary>
	[Serializable()]
	public class SaveData : ISerializable
	{
		public string roomToLoad;
		public int doorID;
		public CameraSet cameraSet;
		public List<GameManager2.Room> roomList;
		public List<GameManager2.RoomThatChange> roomsThatChange;
		public KeyManager.KeyInMyVision[] keyList;
		public List<Changer.Messages> changeManList;
		public List<GameManager2.MandalaInOverlord> mandalaList;
		public List<GameManager2.MiniObjectHolderInOverlord> mohList;
		public List<bool> thoughtListEnables;
		public List<InvestigationManager.genericFlag> hubFlagList;
		public List<InvestigationManager.genericFlag> trapInfos;
		public List<InvestigationManager.genericFlag> mapInfos;
		public List<InvestigationManager.genericFlag> a2r15GambitInfos;
		public List<InvestigationManager.genericFlag> faridInfos;
		public List<InvestigationManager.genericFlag> sammyInfos;
		public List<InvestigationManager.genericFlag> djinnInfos;
		public List<InvestigationManager.genericFlag> mandalaInfos;
		public List<InvestigationManager.AlchemicFlag> alchemicFlags;
		public List<InvestigationManager.puzzleInfo> puzzleList;
		public GuardsManager.GuardList guardList;
		public List<MapInGame.MapRoom> mapRoomList;
		public List<MapInGame.WarpZone> warpZonesList;
		public List<MObjectsInGame.MenuObject> menuObjectList;
		public bool twinRiddleSawSouth;
		public bool twinRiddleSawNorth;
		public bool twinRiddleSawAll;
		public bool isPoolOneDry;
		public bool isPoolTwoDry;
		public bool isPoolThreeDry;
		public bool A3_R5_polarity;
		public bool SU_R11_flag2;
		public bool alchemicDoorOpen;
		public bool alchemicGlassWallOpen;
		public bool alchemicFireExtinguished;
		public bool a3GambitGuardDead1;
		public bool a3GambitGuardDead2;
		public bool a3GambitGuardDead3;
		public bool a3GambitGuardDead4;
		public bool a3GambitGuardDead5;
		public bool a3GambitGuardDead6;
		/// <summary>
		/// Field initializers only take effect through the parameterless constructor. The
		/// serialization constructor overwrites them with stored values.
		/// </summary>
		public string firstAlvoIsDead = "not";
		public string secondAlvoIsDead = "not";
		public string thirdAlvoIsDead = "not";
		public bool sammyFlag;
		public bool isCutsceneOver;
		public int djiinCutsceneLevel;
		public int alertCount;
		public int deathCount;
		public float previousSessionsTime;
		public bool killedWithPoison;
		public bool killedWithTear;
		public int poisonRechargedCounter;
		public int puzzleSolvedCounter;
		public int dirtyLevel;
		public int poisonCounter = 1;
		public int maxPoison = 1;
		public bool stunPoison;
		public MiniObjectHolder.MiniObject objectHolding;
		
		public SaveData()
		{}
		
		/// <summary>
		/// Called by the formatter on deserialize. Each key must match the one used in
		/// GetObjectData exactly, including case.
		/// </summary>
		public SaveData(SerializationInfo info, StreamingContext ctxt)
		{
			//Deserialize
			roomToLoad = (string)info.GetValue("roomToLoad", typeof(string));
			cameraSet = (CameraSet)info.GetValue("cameraSet", typeof(CameraSet));
			doorID = (int)info.GetValue("doorID", typeof(int));
			roomList = (List<GameManager2.Room>)info.GetValue("roomList", typeof(List<GameManager2.Room>));
			roomsThatChange = (List<GameManager2.RoomThatChange>)info.GetValue("roomsThatChange", typeof(List<GameManager2.RoomThatChange>));
			keyList = (KeyManager.KeyInMyVision[])info.GetValue("keyList", typeof(KeyManager.KeyInMyVision[]));
			changeManList = (List<Changer.Messages>)info.GetValue("changeManList", typeof(List<Changer.Messages>));
			mandalaList = (List<GameManager2.MandalaInOverlord>)info.GetValue("mandalaList", typeof(List<GameManager2.MandalaInOverlord>));
			mohList = (List<GameManager2.MiniObjectHolderInOverlord>)info.GetValue("mohList", typeof(List<GameManager2.MiniObjectHolderInOverlord>));
			thoughtListEnables = (List<bool>)info.GetValue("thoughtListEnables", typeof(List<bool>));
			hubFlagList = (List<InvestigationManager.genericFlag>)info.GetValue("hubFlagList", typeof(List<InvestigationManager.genericFlag>));
			trapInfos = (List<InvestigationManager.genericFlag>)info.GetValue("trapInfos", typeof(List<InvestigationManager.genericFlag>));
			mapInfos = (List<InvestigationManager.genericFlag>)info.GetValue("mapInfos", typeof(List<InvestigationManager.genericFlag>));
			a2r15GambitInfos = (List<InvestigationManager.genericFlag>)info.GetValue("a2r15GambitInfos", typeof(List<InvestigationManager.genericFlag>));
			faridInfos = (List<InvestigationManager.genericFlag>)info.GetValue("faridInfos", typeof(List<InvestigationManager.genericFlag>));
			sammyInfos = (List<InvestigationManager.genericFlag>)info.GetValue("sammyInfos", typeof(List<InvestigationManager.genericFlag>));
			djinnInfos = (List<InvestigationManager.genericFlag>)info.GetValue("djinnInfos", typeof(List<InvestigationManager.genericFlag>));
			mandalaInfos = (List<InvestigationManager.genericFlag>)info.GetValue("mandalaInfos", typeof(List<InvestigationManager.genericFlag>));
			puzzleList = (List<InvestigationManager.puzzleInfo>)info.GetValue("puzzleList", typeof(List<InvestigationManager.puzzleInfo>));
			alchemicFlags = (List<InvestigationManager.AlchemicFlag>)info.GetValue("alchemicFlags", typeof(List<InvestigationManager.AlchemicFlag>));
			guardList = (GuardsManager.GuardList)info.GetValue("guardList", typeof(GuardsManager.GuardList));
			mapRoomList = (List<MapInGame.MapRoom>) info.GetValue("mapRoomList", typeof(List<MapInGame.MapRoom>));
			warpZonesList = (List<MapInGame.WarpZone>) info.GetValue("warpZonesList", typeof(List<MapInGame.WarpZone>));
			menuObjectList = (List<MObjectsInGame.MenuObject>) info.GetValue("menuObjectList", typeof(List<MObjectsInGame.MenuObject>));
			twinRiddleSawAll = (bool)info.GetValue("twinRiddleSawAll", typeof(bool));
			twinRiddleSawNorth = (bool)info.GetValue("twinRiddleSawNorth", typeof(bool));
			twinRiddleSawSouth = (bool)info.GetValue("twinRiddleSawSouth", typeof(bool));
			isPoolOneDry = (bool)info.GetValue("isPoolOneDry", typeof(bool));
			isPoolTwoDry = (bool)info.GetValue("isPoolTwoDry", typeof(bool));
			isPoolThreeDry = (bool)info.GetValue("isPoolThreeDry", typeof(bool));
			A3_R5_polarity = (bool)info.GetValue("A3_R5_polarity", typeof(bool));
			SU_R11_flag2 = (bool)info.GetValue("SU_R11_flag2", typeof(bool));
			alchemicDoorOpen = (bool)info.GetValue("alchemicDoorOpen", typeof(bool));
			alchemicGlassWallOpen = (bool)info.GetValue("alchemicGlassWallOpen", typeof(bool));
			alchemicFireExtinguished = (bool)info.GetValue("alchemicFireExtinguished", typeof(bool));
			a3GambitGuardDead1 = (bool)info.GetValue("a3GambitGuardDead1", typeof(bool));
			a3GambitGuardDead2 = (bool)info.GetValue("a3GambitGuardDead2", typeof(bool));
			a3GambitGuardDead3 = (bool)info.GetValue("a3GambitGuardDead3", typeof(bool));
			a3GambitGuardDead4 = (bool)info.GetValue("a3GambitGuardDead4", typeof(bool));
			a3GambitGuardDead5 = (bool)info.GetValue("a3GambitGuardDead5", typeof(bool));
			a3GambitGuardDead6 = (bool)info.GetValue("a3GambitGuardDead6", typeof(bool));
			firstAlvoIsDead = (string)info.GetValue("firstAlvoIsDead", typeof(string));
			secondAlvoIsDead = (string)info.GetValue("secondAlvoIsDead", typeof(string));
			thirdAlvoIsDead = (string)info.GetValue("thirdAlvoIsDead", typeof(string));
			sammyFlag = (bool)info.GetValue("sammyFlag", typeof(bool));
			isCutsceneOver = (bool)info.GetValue("isCutsceneOver", typeof(bool));
			djiinCutsceneLevel = (int)info.GetValue("djiinCutsceneLevel", typeof(int));
			alertCount = (int)info.GetValue("alertCount", typeof(int));
			deathCount = (int)info.GetValue("deathCount", typeof(int));
			previousSessionsTime = (float)info.GetValue("previousSessionsTime", typeof(float));
			killedWithPoison = (bool)info.GetValue("killedWithPoison", typeof(bool));
			killedWithTear = (bool)info.GetValue("killedWithTear", typeof(bool));
			poisonRechargedCounter = (int)info.GetValue("poisonRechargedCounter", typeof(int));
			puzzleSolvedCounter = (int)info.GetValue("puzzleSolvedCounter", typeof(int));
			dirtyLevel = (int)info.GetValue("dirtyLevel", typeof(int));
			poisonCounter = (int)info.GetValue("poisonCounter", typeof(int));
			maxPoison = (int)info.GetValue("maxPoison", typeof(int));
			stunPoison = (bool)info.GetValue("stunPoison", typeof(bool));
			// The value is read as the enum type, then cast through int back to
			// MiniObjectHolder.MiniObject.
			objectHolding = (MiniObjectHolder.MiniObject)(int)info.GetValue("objectHolding", typeof(MiniObjectHolder.MiniObject));
		}
		
		/// <summary>
		/// Called by the formatter on serialize. Keys here are the contract for reading back, so
		/// renaming one breaks every existing save.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			//Serialize
			info.AddValue("roomToLoad", roomToLoad);
			info.AddValue("cameraSet", cameraSet);
			info.AddValue("doorID", doorID);
			info.AddValue("roomList", roomList);
			info.AddValue("roomsThatChange", roomsThatChange);
			info.AddValue("keyList", keyList);
			info.AddValue("changeManList", changeManList);
			info.AddValue("mandalaList", mandalaList);
			info.AddValue("mohList", mohList);
			info.AddValue("thoughtListEnables", thoughtListEnables);
			info.AddValue("hubFlagList", hubFlagList);
			info.AddValue("trapInfos", trapInfos);
			info.AddValue("mapInfos", mapInfos);
			info.AddValue("a2r15GambitInfos", a2r15GambitInfos);
			info.AddValue("faridInfos", faridInfos);
			info.AddValue("sammyInfos", sammyInfos);
			info.AddValue("djinnInfos", djinnInfos);
			info.AddValue("mandalaInfos", mandalaInfos);
			info.AddValue("puzzleList", puzzleList);
			info.AddValue("alchemicFlags", alchemicFlags);
			info.AddValue("guardList", guardList);
			info.AddValue("mapRoomList", mapRoomList);
			info.AddValue("warpZonesList", warpZonesList);
			info.AddValue("menuObjectList", menuObjectList);
			info.AddValue("twinRiddleSawAll", twinRiddleSawAll);
			info.AddValue("twinRiddleSawNorth", twinRiddleSawNorth);
			info.AddValue("twinRiddleSawSouth", twinRiddleSawSouth);
			info.AddValue("isPoolOneDry", isPoolOneDry);
			info.AddValue("isPoolTwoDry", isPoolTwoDry);
			info.AddValue("isPoolThreeDry", isPoolThreeDry);
			info.AddValue("A3_R5_polarity", A3_R5_polarity);
			info.AddValue("SU_R11_flag2", SU_R11_flag2);
			info.AddValue("alchemicDoorOpen", alchemicDoorOpen);
			info.AddValue("alchemicGlassWallOpen", alchemicGlassWallOpen);
			info.AddValue("alchemicFireExtinguished", alchemicFireExtinguished);
			info.AddValue("a3GambitGuardDead1", a3GambitGuardDead1);
			info.AddValue("a3GambitGuardDead2", a3GambitGuardDead2);
			info.AddValue("a3GambitGuardDead3", a3GambitGuardDead3);
			info.AddValue("a3GambitGuardDead4", a3GambitGuardDead4);
			info.AddValue("a3GambitGuardDead5", a3GambitGuardDead5);
			info.AddValue("a3GambitGuardDead6", a3GambitGuardDead6);
			info.AddValue("firstAlvoIsDead", firstAlvoIsDead);
			info.AddValue("secondAlvoIsDead", secondAlvoIsDead);
			info.AddValue("thirdAlvoIsDead", thirdAlvoIsDead);
			info.AddValue("sammyFlag", sammyFlag);
			info.AddValue("isCutsceneOver", isCutsceneOver);
			info.AddValue("djiinCutsceneLevel", djiinCutsceneLevel);
			info.AddValue("alertCount", alertCount);
			info.AddValue("deathCount", deathCount);
			info.AddValue("previousSessionsTime", previousSessionsTime);
			info.AddValue("killedWithPoison", killedWithPoison);
			info.AddValue("killedWithTear", killedWithTear);
			info.AddValue("poisonRechargedCounter", poisonRechargedCounter);
			info.AddValue("puzzleSolvedCounter", puzzleSolvedCounter);
			info.AddValue("dirtyLevel", dirtyLevel);
			info.AddValue("poisonCounter", poisonCounter);
			info.AddValue("maxPoison", maxPoison);
			info.AddValue("stunPoison", stunPoison);
			info.AddValue("objectHolding", objectHolding);
		}
		
		/// <summary>
		/// Holds one active flag per camera. The keys are capitalized ("Caps", "Intro", "Floor",
		/// "Wall") and differ from the field names, so both methods must keep using these exact
		/// spellings.
		/// </summary>
		[Serializable()]
		public class CameraSet : ISerializable
		{
			
			public bool caps;
			public bool intro;
			public bool floor;
			public bool wall;
			
			public CameraSet()
			{}
			
			public CameraSet(SerializationInfo info, StreamingContext ctxt)
			{
				//Deserialize
				caps = (bool)info.GetValue("Caps", typeof(bool));
				intro = (bool)info.GetValue("Intro", typeof(bool));
				floor = (bool)info.GetValue("Floor", typeof(bool));
				wall = (bool)info.GetValue("Wall", typeof(bool));
				
			}
			public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
			{
				//Serialize
				info.AddValue("Caps", caps);
				info.AddValue("Intro", intro);
				info.AddValue("Floor", floor);
				info.AddValue("Wall", wall);
			}
		}
		
	}
	
	/// <summary>
	/// Holds the three Vector3 components as plain floats so they can be written by the formatter.
	/// toVec3 rebuilds the vector, for example x=1, y=2, z=3 becomes new Vector3(1,2,3).
	/// </summary>
	[Serializable()]
	public class SerVector3 : ISerializable
	{
		public float x;
		public float y;
		public float z;
		
		public SerVector3()
		{}
		
		public SerVector3(Vector3 vec)
		{
			x = vec.x;
			y = vec.y;
			z = vec.z;
		}
		
		public SerVector3(SerializationInfo info, StreamingContext ctxt)
		{
			//Deserialize
			x = (float)info.GetValue("x", typeof(float));
			y = (float)info.GetValue("y", typeof(float));
			z = (float)info.GetValue("z", typeof(float));
		}
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			//Serialize
			info.AddValue("x", x);
			info.AddValue("y", y);
			info.AddValue("z", z);
		}
		
		public Vector3 toVec3()
		{
			return new Vector3(x,y,z);
		}
	}

	/// <summary>
	/// Holds the four Quaternion components in x, y, z, w order. toQuat passes them back to the
	/// constructor in that same order.
	/// </summary>
	[Serializable()]
	public class SerQuaternion : ISerializable
	{
		public float x;
		public float y;
		public float z;
		public float w;
		
		public SerQuaternion()
		{}
		
		public SerQuaternion(Quaternion quat)
		{
			x = quat.x;
			y = quat.y;
			z = quat.z;
			w = quat.w;
		}
		
		public SerQuaternion(SerializationInfo info, StreamingContext ctxt)
		{
			//Deserialize
			x = (float)info.GetValue("x", typeof(float));
			y = (float)info.GetValue("y", typeof(float));
			z = (float)info.GetValue("z", typeof(float));
			w = (float)info.GetValue("w", typeof(float));
		}
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			//Serialize
			info.AddValue("x", x);
			info.AddValue("y", y);
			info.AddValue("z", z);
			info.AddValue("w", w);
		}
		
		public Quaternion toQuat()
		{
			return new Quaternion(x,y,z,w);
		}
	}

	/// <summary>
	/// Resolves the type names recorded in a save file while it is read, and throws a
	/// SerializationException for any type outside the set that IsAllowedType accepts.
	/// </summary>
	public sealed class VersionDeserializationBinder : SerializationBinder
	{
		
		/// <summary>
		/// First tries the type name against the executing assembly's full name, so files that
		/// recorded another assembly name still resolve to the game's types. Only if that fails
		/// does it try the assembly name stored in the file.
		/// </summary>
		public override System.Type BindToType(string assemblyName, string typeName)
		{
			if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
			{
				System.Type typeToDeserialize = null;
				string gameAssemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
				typeToDeserialize = System.Type.GetType(string.Format("{0}, {1}", typeName, gameAssemblyName));
				if (typeToDeserialize == null)
				{
					typeToDeserialize = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
				}
				if (typeToDeserialize == null || !IsAllowedType(typeToDeserialize))
				{
					throw new SerializationException("Unexpected type in save data: " + typeName);
				}
				return typeToDeserialize;
			}
			else
			{
				// For an empty assembly or type name it returns null without resolving.
				return null;
			}
		}

		/// <summary>
		/// Allows primitives, enums, string, any type from the executing assembly, and arrays of
		/// these. Generics pass only when their definition is from that assembly or in the
		/// System.Collections.Generic namespace and every type argument also passes. Example:
		/// List&lt;bool&gt; passes, since List`1 is in that namespace and bool is primitive.
		/// </summary>
		private static bool IsAllowedType(System.Type type)
		{
			if (type.IsArray)
			{
				// Arrays are judged by their element type, so KeyManager.KeyInMyVision[] passes
				// exactly when KeyManager.KeyInMyVision does.
				return IsAllowedType(type.GetElementType());
			}
			System.Reflection.Assembly gameAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			if (type.IsGenericType)
			{
				System.Type definition = type.GetGenericTypeDefinition();
				if (definition.Assembly != gameAssembly && definition.Namespace != "System.Collections.Generic")
				{
					return false;
				}
				// Checks type arguments recursively, so a nested generic such as a list of lists
				// is judged at every level.
				foreach (System.Type argument in type.GetGenericArguments())
				{
					if (!IsAllowedType(argument))
					{
						return false;
					}
				}
				return true;
			}
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type.Assembly == gameAssembly;
		}
		
	}
}
