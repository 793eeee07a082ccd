/*
 * Keeps the game state that must survive scene loads: per-room snapshots of doors, levers, text
 * managers, guards, bloodstains and poison chargers, plus run counters and story flags. Awake
 * marks it DontDestroyOnLoad and caches Krat, the guards manager and the achievement component,
 * and Start loads the first scene. On every OnLevelWasLoaded it gathers the scene's tagged
 * objects, then either restores them from the stored Room or registers a new Room, and places Krat
 * at a spawn point. The private M_ methods update currentRoom and the counters as events happen,
 * and several of them award achievements once thresholds are reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

public class GameManager2 : MonoBehaviour
{
    public bool isPoolOneDry;
    public bool isPoolTwoDry;
    public bool isPoolThreeDry;

    public bool a3_R5_polarity;

    public bool alchemicDoorOpen;
    public bool alchemicGlassWallOpen;
    public bool alchemicFireExtinguished;

    /// <summary>
    /// Indexed by GambitGuard.Id. ReviveAllGambitGuards writes indices 0 to 5, so the array needs
    /// at least six entries.
    /// </summary>
    public bool[] a3GambitGuardDead;

    /// <summary>
    /// Set by M_DrinkPotion. While it is true, checkForEnding never loads the ending scene.
    /// </summary>
    public bool sammyFlag = false;
    public bool contractIsBroken = false;

    public bool isCutsceneOver = false;

    public int djiinCutsceneLevel = 0;

    public static bool axisReset = false;
    public int deathCount = 0;
    public int alertCount = 0;
    /// <summary>
    /// startGameTime is Time.time at Start. CheckTotalGameTime derives currentSessionTime from it
    /// and adds previousSessionsTime to get totalGameTime.
    /// </summary>
    public float startGameTime;
    public float currentSessionTime;
    public float previousSessionsTime;
    public float totalGameTime;
    public float debugTotalGameTime;
	
	/// <summary>
	/// M_KillGuard increments this only while Krat's currVisibility is exactly 100, and
	/// M_KratWasCleaned resets it to 0. A value of 5 or more triggers the ACH_FIGHTER check in
	/// Update.
	/// </summary>
	public int killedGuardCounter = 0;
	/// <summary>
	/// Latched after the first fighter check, so Update stops querying achievement status every
	/// frame once the counter has reached 5.
	/// </summary>
	private bool fighterAchievementFlag = false;
	
	public bool killedWithPoison = false;
	public bool killedWithTear = false;
	
	/// <summary>
	/// Counts M_FillPoison calls. At 8 or more, every further call checks ACH_GLUTTON.
	/// </summary>
	public int poisonRechargedCounter = 0;
	
	/// <summary>
	/// Shared by M_OpenAlchemicDoor, M_ExtinguishAlchemicFire and M_DialSolved. From the ninth
	/// solve on, each of them checks ACH_MASTERMIND.
	/// </summary>
	public int puzzleSolvedCounter = 0;
	
	public GameObject Krat;
	
	public GameObject managaAudioListener;

    // Room information
    public int destinationDoorID;
    public string destinationRoom;
    /// <summary>
    /// The InRoom lists are rebuilt from tags on every scene load and hold only objects of the
    /// current scene. roomList persists across loads, with one Room per scene name visited.
    /// </summary>
    public List<GameObject> doorsInRoom = new List<GameObject>();
    public List<GameObject> leversInRoom = new List<GameObject>();
    public List<GameObject> textManagersInRoom = new List<GameObject>();
    public List<GameObject> teleportersInRoom = new List<GameObject>();
    public List<GameObject> humansInRoom = new List<GameObject>();
	public List<GameObject> gambitGuardsInRoom = new List<GameObject>();
    public List<GameObject> poisonsInRoom = new List<GameObject>();
    public List<Room> roomList = new List<Room>();
    /// <summary>
    /// The roomList entry whose name equals the loaded scene's name. ManageRoomList either finds it
    /// or creates it.
    /// </summary>
    public Room currentRoom;
    public string roomToLoad;

    public AudioClip ambientInside;
    public AudioClip ambientOutside;
    public AudioSource audioSource;

    /// <summary>
    /// Snapshot of one scene's state, keyed by scene name. GetObjectData writes each field under
    /// its own name, and the serialization constructor reads the same keys back. The Get lookups
    /// below scan linearly and return the first entry with a matching ID, or null when none
    /// matches.
    /// </summary>
    [System.Serializable]
    public class Room : ISerializable
    {
        public string name;
        public Mudador.Tipo tipo;
        public List<Porta> portas;
        public List<Lever> alavancas;
        public List<TxtMan> txts; // de TextManager * Vacilo *
        public List<Human> humans;
        public List<Bloodstain> bloodstains;
        public List<PsnCharger> psns;

        /// <summary>
        /// Leaves every list null. Only the name constructor allocates them, and the registration
        /// and kill code adds to them directly.
        /// </summary>
        public Room() { }

        public Room(string roomName)
        {
            name = roomName;
            portas = new List<Porta>();
            alavancas = new List<Lever>();
            txts = new List<TxtMan>();
            humans = new List<Human>();
            bloodstains = new List<Bloodstain>();
            psns = new List<PsnCharger>();
        }
        /// <summary>
        /// Reads exactly the keys GetObjectData writes, so renaming a key in one method requires
        /// the same change in the other.
        /// </summary>
        public Room(SerializationInfo info, StreamingContext ctxt)
        {
            name = (string)info.GetValue("name", typeof(string));
            tipo = (Mudador.Tipo)(int)info.GetValue("tipo", typeof(Mudador.Tipo));
            portas = (List<Porta>)info.GetValue("portas", typeof(List<Porta>));
            alavancas = (List<Lever>)info.GetValue("alavancas", typeof(List<Lever>));
            txts = (List<TxtMan>)info.GetValue("txts", typeof(List<TxtMan>));
            humans = (List<Human>)info.GetValue("humans", typeof(List<Human>));
            bloodstains = (List<Bloodstain>)info.GetValue("bloodstains", typeof(List<Bloodstain>));
            psns = (List<PsnCharger>)info.GetValue("psns", typeof(List<PsnCharger>));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {

            info.AddValue("name", name);
            info.AddValue("tipo", tipo);
            info.AddValue("portas", portas);
            info.AddValue("alavancas", alavancas);
            info.AddValue("txts", txts);
            info.AddValue("humans", humans);
            info.AddValue("bloodstains", bloodstains);
            info.AddValue("psns", psns);
        }

        /// <summary>
        /// Duplicate IDs are allowed in the list, but only the first match is ever returned and so
        /// ever updated.
        /// </summary>
        public Porta GetDoorInList(int ID)
        {
            foreach (Porta porta in portas) {
                if (porta.ID == ID) {
                    return porta;
                }
            }
            return null;
        }

        public Lever GetAlavancaInList(int ID)
        {
            foreach (Lever alavanca in alavancas) {
                if (alavanca.ID == ID) {
                    return alavanca;
                }
            }
            return null;
        }

        public TxtMan GetTxtInList(int ID)
        {
            foreach (TxtMan txt in txts) {
                if (txt.ID == ID) {
                    return txt;
                }
            }
            return null;
        }

        /// <summary>
        /// Human IDs are floats compared with ==, so the stored ID must equal Guard.ID exactly.
        /// </summary>
        public Human GetHumansInList(float ID)
        {
            foreach (Human human in humans) {
                if (human.ID == ID) {
                    return human;
                }
            }
            return null;
        }

        public PsnCharger GetPsnsInList(int ID)
        {
            foreach (PsnCharger psn in psns) {
                if (psn.ID == ID) {
                    return psn;
                }
            }
            return null;
        }

        [System.Serializable]
        public class Porta : ISerializable
        {
            public int ID;
            public bool isLocked;
            public bool isOpen;

            public Porta() { }

            public Porta(SerializationInfo info, StreamingContext ctxt)
            {
                ID = (int)info.GetValue("ID", typeof(int));
                isLocked = (bool)info.GetValue("isLocked", typeof(bool));
                isOpen = (bool)info.GetValue("isOpen", typeof(bool));
            }

            public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
            {
                info.AddValue("ID", ID);
                info.AddValue("isLocked", isLocked);
                info.AddValue("isOpen", isOpen);
            }
        }

        [System.Serializable]
        public class Lever : ISerializable
        {
            public int ID;
            public bool active;

            public Lever() { }

            public Lever(SerializationInfo info, StreamingContext ctxt)
            {
                ID = (int)info.GetValue("ID", typeof(int));
                active = (bool)info.GetValue("active", typeof(bool));
            }

            public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
            {
                info.AddValue("ID", ID);
                info.AddValue("active", active);
            }
        }

        [System.Serializable]
        public class TxtMan : ISerializable
        {
            public int ID;
            public bool alive;

            public TxtMan() { }

            public TxtMan(SerializationInfo info, StreamingContext ctxt)
            {
                ID = (int)info.GetValue("ID", typeof(int));
                alive = (bool)info.GetValue("alive", typeof(bool));
            }

            public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
            {
                info.AddValue("ID", ID);
                info.AddValue("alive", alive);
            }
        }

        [System.Serializable]
        public class Human : ISerializable
        {
            public float ID;
            public bool alive;
            /// <summary>
            /// deathX and deathZ record where the guard died. M_PoisonGuard sets showBlood to
            /// false.
            /// </summary>
            public float deathX;
            public float deathZ;
            public bool showBlood;
			public string guardName;

            public Human() { }

            public Human(SerializationInfo info, StreamingContext ctxt)
            {
                ID = (float)info.GetValue("ID", typeof(float));
                alive = (bool)info.GetValue("alive", typeof(bool));
                deathX = (float)info.GetValue("deathX", typeof(float));
                deathZ = (float)info.GetValue("deathZ", typeof(float));
                showBlood = (bool)info.GetValue("showBlood", typeof(bool));
				guardName = (string)info.GetValue("guardName", typeof(string));
            }

            public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
            {
                info.AddValue("ID", ID);
                info.AddValue("alive", alive);
                info.AddValue("deathX", deathX);
                info.AddValue("deathZ", deathZ);
                info.AddValue("showBlood", showBlood);
                info.AddValue("guardName", guardName);
            }
        }

        [System.Serializable]
        public class Bloodstain : ISerializable
        {
            /// <summary>
            /// Only X and Z are kept. ActualizateCurrentRoomObjects re-creates each stain at height
            /// 1.
            /// </summary>
            public float posX;
            public float posZ;

            public Bloodstain() { }

            public Bloodstain(float positionX, float positionZ)
            {
                posX = positionX;
                posZ = positionZ;
            }

            public Bloodstain(SerializationInfo info, StreamingContext ctxt)
            {
                posX = (float)info.GetValue("posX", typeof(float));
                posZ = (float)info.GetValue("posZ", typeof(float));
            }

            public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
            {
                info.AddValue("posX", posX);
                info.AddValue("posZ", posZ);
            }

        }

        [System.Serializable]
        public class PsnCharger : ISerializable
        {

            /// <summary>
            /// ID is the charger's index in poisonsInRoom at registration time, not a value read
            /// from the charger itself.
            /// </summary>
            public int ID;
            public int psnDoses;

            public PsnCharger() { }

            public PsnCharger(SerializationInfo info, StreamingContext ctxt)
            {
                ID = (int)info.GetValue("ID", typeof(int));
                psnDoses = (int)info.GetValue("psnDoses", typeof(int));
            }

            public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
            {
                info.AddValue("ID", ID);
                info.AddValue("psnDoses", psnDoses);
            }

        }
    }

    /// <summary>
    /// Pairs a scene name with a Mudador.Tipo. ChangeRoomType edits it, and ManageABCRooms copies
    /// it into the matching Room on load.
    /// </summary>
    [System.Serializable]
    public class RoomThatChange : ISerializable
    {
        public string name;
        public Mudador.Tipo tipo;

        public RoomThatChange() { }

        public RoomThatChange(SerializationInfo info, StreamingContext ctxt)
        {
            name = (string)info.GetValue("name", typeof(string));
            tipo = (Mudador.Tipo)(int)info.GetValue("tipo", typeof(Mudador.Tipo));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("name", name);
            info.AddValue("tipo", tipo);
        }
    }

    [System.Serializable]
    public class MandalaInOverlord
    {
        public string puzzleNumber;
        public int mandalaCount;
        public bool mandalaBoolean;
        public int mandalaID;

        public MandalaInOverlord(string number, int count, bool boolean, int mandID) {
            puzzleNumber = number;
            mandalaCount = count;
            mandalaBoolean = boolean;
            mandalaID = mandID;
        }
    }


    [System.Serializable]
    public class MiniObjectHolderInOverlord
    {
        public string MOHroomName;
        public MiniObjectHolder.MiniObject miniObject;
        public int MOHID;

        public MiniObjectHolderInOverlord(string roomName, MiniObjectHolder.MiniObject mObject, int ID) {
            MOHroomName = roomName;
            miniObject = mObject;
            MOHID = ID;
        }
    }



    public bool paused = false;

    /// <summary>
    /// Matched by name. A scene with no entry here keeps whatever tipo its Room already has.
    /// </summary>
    public List<RoomThatChange> roomsThatChange = new List<RoomThatChange>();

    public List<MandalaInOverlord> mandalaList = new List<MandalaInOverlord>();	
	
    public List<MiniObjectHolderInOverlord> MOHList = new List<MiniObjectHolderInOverlord>();	
	
	public GameObject guardBloodPrefab;
	
	public GameObject spawnSmokePrefab;
	
	public GameObject renderManagerPrefab;
	
	public GameObject guardNameDebugPrefab;
	
	GuardsManager guardManager;
	
	SteamStats steamworks;
	
	public bool debugDialMode;
	
	/// <summary>
	/// Each of the three fields holds "not" until its M_Alvo handler stores a death type.
	/// checkForEnding treats any other value as a death.
	/// </summary>
	public string firstAlvoIsDead = "not";
	public string secondAlvoIsDead = "not";
	public string thirdAlvoIsDead = "not";
	
    /// <summary>
    /// Records the session start time, hides the cursor, optionally applies the dial debug setup,
    /// and then loads the first scene. The room name "0_0" loads the intro scene instead of a scene
    /// by that name.
    /// </summary>
    void Start()
    {
        startGameTime = Time.time;
        Screen.showCursor = false;
        if (debugDialMode) {
            StartDialMode2();
        }
		
		// Started by its string name, so StopCoroutine can stop it with the same string.
		StartCoroutine("ManagaAudioListener");
		
		if (roomToLoad == "0_0") {
			Application.LoadLevel("0_INTRO_1");
		} else {
			Application.LoadLevel(roomToLoad);
		}
    }

    /// <summary>
    /// DontDestroyOnLoad keeps this object, its roomList and its counters alive across every
    /// Application.LoadLevel call. The three lookups run once here, so every later scene uses these
    /// cached references.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(this);
        Krat = GameObject.FindGameObjectWithTag("Player");
		guardManager = GameObject.Find("GUARDSMANAGER").GetComponent<GuardsManager>();
		steamworks = GameObject.Find("SteamStats").GetComponent<SteamStats>();
    }

    private void Update()
    {
		// Runs at most once: the flag is set whether or not the achievement was already held.
		if (!fighterAchievementFlag && killedGuardCounter >= 5) {
		    if (!steamworks.GetAchievementStatus("ACH_FIGHTER")) {
				steamworks.BestowAchievement("ACH_FIGHTER");
            }
			fighterAchievementFlag = true;
		}
		
        // Refreshed every frame, which also updates currentSessionTime and totalGameTime.
        debugTotalGameTime = CheckTotalGameTime();
    }

    /// <summary>
    /// Runs after every scene load, and the order of steps matters. The tag lists and currentRoom
    /// must be filled before ManageRoomList restores or registers the room. ManageABCRooms needs
    /// currentRoom non-null, which ManageRoomList guarantees. The spawn lookup reads doorsInRoom
    /// and teleportersInRoom.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        // Scenes with no Teleport-tagged object get a bloom threshold of 1 on the object named
        // Effect.
        if (GameObject.FindGameObjectsWithTag("Teleport").Length == 0) {
            GameObject.Find("Effect").GetComponent<BloomAndLensFlares>().bloomThreshhold = 1f;
        }

        if (Application.loadedLevelName == "CREDIT_ROOM") {
            if (!steamworks.GetAchievementStatus("ACH_AWESOME")) {
                steamworks.BestowAchievement("ACH_AWESOME");
            }
        }

        // Krat's collider and PlatformInputController are turned back on after each load.
        Krat.collider.enabled = true;
        Krat.GetComponent<PlatformInputController>().enabled = true;

        // Null for a scene name not seen before. ManageRoomList then creates the Room.
        currentRoom = FindRoomInList(Application.loadedLevelName, roomList);
        doorsInRoom = new List<GameObject>(GameObject.FindGameObjectsWithTag("Door"));
        teleportersInRoom = new List<GameObject>(GameObject.FindGameObjectsWithTag("Teleport"));
        leversInRoom = new List<GameObject>(GameObject.FindGameObjectsWithTag("Lever"));
        textManagersInRoom = new List<GameObject>(GameObject.FindGameObjectsWithTag("txtManager"));
        humansInRoom = new List<GameObject>(GameObject.FindGameObjectsWithTag("Guard"));
		gambitGuardsInRoom = new List<GameObject>(GameObject.FindGameObjectsWithTag("GambitGuard"));
        poisonsInRoom = new List<GameObject>(GameObject.FindGameObjectsWithTag("PoisonCharger"));

        ManageRoomList();
        ManageABCRooms();

        // Localiza a porta indicada e coloca Krat perto dela.
        // Se for o caso de Krat aparecer num teleporte, posiciona no teleporte ao inves da porta.
        if (getSpawnPoint(destinationDoorID) != null) {
            Krat.transform.position = getSpawnPoint(destinationDoorID).position;
        }

        // Undoes the Fly call that M_LoadLevel makes before leaving the previous scene.
        Krat.GetComponent<fixYPosition>().Unfly();
        Krat.GetComponentInChildren<KratDirtFeedback>().SetDirtLevel(Krat.GetComponent<KratSpriteManager>().currDirt);

        if (!steamworks.GetAchievementStatus("ACH_MAKHOR")) {
            if (steamworks.TestForLastAchievement()) {
				steamworks.BestowAchievement("ACH_MAKHOR");
			}
        }
		
		// Releases assets no longer referenced after the scene change.
		Resources.UnloadUnusedAssets();
    }
	
	void OnApplicationQuit(){
	}

    /// <summary>
    /// Returns a specific spawn point.
    /// </summary>
    /// <returns>A specifc spawn position for the room to spawn Krat</returns>
    /// <param name="DoorID">Spawn point ID</param>
    Transform getSpawnPoint(int DoorID)
    {
        // Tries, in order: the CenserSoul spawn when DoorID is -1, a door with that ID, a
        // teleporter with that ID, then door 1. For example, DoorID 7 with no door or teleporter 7
        // spawns at door 1. With no door 1 either, the result is null.
        if (DoorID == -1 && GameObject.FindGameObjectWithTag("CenserSoul") != null) { // a gambiarra do proximo frame
            return GameObject.FindGameObjectWithTag("CenserSoul").GetComponentInChildren<InnerSpawnPoint>().transform;
        } else if (GetDoorInRoom(DoorID) != null) {
            return GetDoorInRoom(DoorID).GetComponentInChildren<InnerSpawnPoint>().transform;
        } else if (GetTeleporterInRoom(DoorID) != null) {
            // A teleporter spawn also marks that teleporter busy and locked. When forceFacing is
            // set, Krat is turned to the teleporter's facing.
            GetTeleporterInRoom(DoorID).isBusy = true;
            GetTeleporterInRoom(DoorID).isLock = true;
            if (GetTeleporterInRoom(DoorID).forceFacing) {
                Krat.GetComponent<KratSpriteManager>().facing = GetTeleporterInRoom(DoorID).facing;
            }
            return GetTeleporterInRoom(DoorID).transform;
        } else if (GetDoorInRoom(1) != null) {
            return GetDoorInRoom(1).GetComponentInChildren<InnerSpawnPoint>().transform;
        } else {
            return null;
        }
    }
	
	/// <summary>
	/// Linear search on myDoorID. It returns the first matching door, or null.
	/// </summary>
	GameObject GetDoorInRoom(int ID){
		
		foreach (var door in doorsInRoom){
			if ( door.GetComponent<Door2>().myDoorID == ID ){
				return door;
			}
		}
		
		return null;
	}
	
	Teleporter GetTeleporterInRoom(int ID){
		foreach (var tele in teleportersInRoom){
			if ( tele.GetComponent<Teleporter>().ID == ID ){
				return tele.GetComponent<Teleporter>();
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// A stored room restores the scene from its snapshot and re-checks guards after a short delay.
	/// An unseen room is snapshotted from the scene as loaded and added to roomList, and guards
	/// already dead by name are hidden at once.
	/// </summary>
	void ManageRoomList()
	{
	  
	    if (currentRoom != null) { // get current room
	        ActualizateCurrentRoomObjects(currentRoom);
			StartCoroutine(ReallyKillGuardsThatShouldBeDead(currentRoom));
	    }
	    else { // create new room
	        currentRoom = new Room(Application.loadedLevelName);
	        RegisterCurrentRoomObjects(currentRoom);
	        roomList.Add(currentRoom);
	
			CheckForDeadGuardsPreemptively(humansInRoom);
	    }
	}
	
	Room FindRoomInList(string nameToFind, List<Room> listToSearch)
	{
		// Returns the first Room whose name exactly matches, or null when there is none.
		return listToSearch.Find(r => r.name == nameToFind);
	}
	
	/// <summary>
	/// Guards with an empty name are only logged. Named guards that GuardsManager reports dead are
	/// deactivated with SetActive(false).
	/// </summary>
	void CheckForDeadGuardsPreemptively(List<GameObject> guardsInRoom)
	{
		int auxCount = 0;
		foreach(GameObject human in guardsInRoom)
		{
			if (human != null) {
				if (human.GetComponent<Guard>().guardName == string.Empty) {
					Debug.LogWarning(human.name+" has not been assigned a name.");
				} else {
					if (guardManager.IsNamedGuardDead(human.GetComponent<Guard>().guardName)) {
                        human.gameObject.SetActive(false);
                        print(human.GetComponent<Guard>().guardName + " is dead! Destroying GameObject...");
                    }
				}
			}
			auxCount++;
		}
	}
	
	/// <summary>
	/// After a 0.05 second delay, repeats the guard pass of ActualizateCurrentRoomObjects. Empty
	/// names are filled from the stored Human entry, dead named guards are deactivated, and a name
	/// tag is attached.
	/// </summary>
	IEnumerator ReallyKillGuardsThatShouldBeDead(Room roomInList) {
		
		yield return new WaitForSeconds(0.05f);
		
		int auxCount = 0;
        foreach (GameObject human in humansInRoom)
        {
            Room.Human hum = roomInList.GetHumansInList(human.GetComponent<Guard>().ID);
            if (human != null)
            {
                if (human.GetComponent<Guard>().guardName == string.Empty) {
                    human.GetComponent<Guard>().guardName = hum.guardName;
                }
                
                if (guardManager.IsNamedGuardDead(human.GetComponent<Guard>().guardName)) {
                    human.gameObject.SetActive(false);
                    print(human.GetComponent<Guard>().guardName + " is dead! Destroying GameObject...");
                }
                
                GameObject nameTagDebug = Instantiate(guardNameDebugPrefab) as GameObject;
                nameTagDebug.transform.parent = human.transform;
                nameTagDebug.GetComponent<GuardNameDebug>().nameToDisplay = human.GetComponent<Guard>().guardName;
            }
            auxCount++;
        }
	}

    /// <summary>
    /// Pushes the stored snapshot back onto the freshly loaded scene objects. Doors, levers and
    /// poison chargers are looked up without null checks, so each one needs a stored entry with a
    /// matching ID or list position.
    /// </summary>
    void ActualizateCurrentRoomObjects(Room roomInList)
    {
        // Change the doors in the current room
        foreach (GameObject door in doorsInRoom)
        {
            door.GetComponent<Door2>().isLocked = roomInList.GetDoorInList(door.GetComponent<Door2>().myDoorID).isLocked;
            door.GetComponent<Door2>().isOpen = roomInList.GetDoorInList(door.GetComponent<Door2>().myDoorID).isOpen;
        }
		
		foreach (GameObject lever in leversInRoom)
        {
                lever.GetComponent<Alavanca>().isActive = roomInList.GetAlavancaInList(lever.GetComponent<Alavanca>().ID).active;
        }
		
		foreach (GameObject txt in textManagersInRoom)
        {
			Room.TxtMan txtMan = roomInList.GetTxtInList(txt.GetComponent<TextManager>().ID);
            if (txtMan != null){
                if (!txtMan.alive){
                    // A dead text manager is removed only when globalRunOnce is set. Only the
                    // TextManager component is destroyed; its GameObject stays.
                    if (txt.GetComponent<TextManager>().globalRunOnce)
                        Destroy(txt.GetComponent<TextManager>());
                }
            }
        }
		
		// If the room has bloodstains, create them again
		if (roomInList.bloodstains.Count > 0) {
			foreach (Room.Bloodstain bloodstain in roomInList.bloodstains) {
			     Instantiate(guardBloodPrefab, 
	                             new Vector3(bloodstain.posX, 1f, 
	                                         bloodstain.posZ), Quaternion.identity);
			}
		}
		
		int auxCount = 0;
        foreach (GameObject human in humansInRoom)
        {
            Room.Human hum = roomInList.GetHumansInList(human.GetComponent<Guard>().ID);
            if (human != null)
            {
                if (human.GetComponent<Guard>().guardName == string.Empty) {
                    human.GetComponent<Guard>().guardName = hum.guardName;
                }
                
                if (guardManager.IsNamedGuardDead(human.GetComponent<Guard>().guardName)) {
                    human.gameObject.SetActive(false);
                    print(human.GetComponent<Guard>().guardName + " is dead! Destroying GameObject...");
                }
                GameObject nameTagDebug = Instantiate(guardNameDebugPrefab) as GameObject;
                nameTagDebug.transform.parent = human.transform;
                nameTagDebug.GetComponent<GuardNameDebug>().nameToDisplay = human.GetComponent<Guard>().guardName;
            }
            auxCount++;
        }
		
		// GambitGuard sempre sai desligado
		foreach (GameObject gambitGuard in gambitGuardsInRoom) {
			// Each scene GambitGuard is kept as an inactive template. createGambitGuard
			// instantiates a live copy from it unless its Id is marked dead in a3GambitGuardDead.
			gambitGuard.SetActive(false);
			if (!a3GambitGuardDead[gambitGuard.GetComponent<GambitGuard>().Id]) {
				StartCoroutine(createGambitGuard(gambitGuard));
			}
		}
		
        // PoisonChargers
        auxCount = 0;
        foreach (GameObject poison in poisonsInRoom)
        {
            // Chargers are matched by their order in poisonsInRoom, the same index stored as ID at
            // registration. This relies on FindGameObjectsWithTag returning them in the same order
            // on every load.
            Room.PsnCharger psn = roomInList.GetPsnsInList(auxCount);
            poison.GetComponent<PoisonCharger>().poisonDoses = psn.psnDoses;
            auxCount++;
        }

    }

    /// <summary>
    /// Builds a fresh snapshot from the scene as it is right now. Every guard is stored as alive. A
    /// guard with an empty name first gets one from GuardsManager.AssignNameToAGuard, then gets a
    /// name tag.
    /// </summary>
    void RegisterCurrentRoomObjects(Room roomToRegister)
    {
        foreach (GameObject door in doorsInRoom)
        {
            Room.Porta porta = new Room.Porta();
            porta.ID = door.GetComponent<Door2>().myDoorID;
            porta.isLocked = door.GetComponent<Door2>().isLocked;
            porta.isOpen = door.GetComponent<Door2>().isOpen;
            roomToRegister.portas.Add(porta);
        }
        foreach (GameObject lever in leversInRoom)
        {
            Room.Lever alav = new Room.Lever();
            alav.ID = lever.GetComponent<Alavanca>().ID;
            alav.active = lever.GetComponent<Alavanca>().isActive;
            roomToRegister.alavancas.Add(alav);
        }
        foreach (GameObject txtManager in textManagersInRoom)
        {
            Room.TxtMan txtMan = new Room.TxtMan();
            txtMan.ID = txtManager.GetComponent<TextManager>().ID;
            txtMan.alive = txtManager.GetComponent<TextManager>().alive;
            roomToRegister.txts.Add(txtMan);
        }
        foreach (GameObject human in humansInRoom)
        {
            Room.Human hum = new Room.Human();
            hum.ID = human.GetComponent<Guard>().ID;
            hum.alive = true;
            if (human.GetComponent<Guard>().guardName == string.Empty) {
                human.GetComponent<Guard>().guardName = guardManager.AssignNameToAGuard(human.GetComponent<Guard>());
            }
            hum.guardName = human.GetComponent<Guard>().guardName;
            
            GameObject nameTagDebug = Instantiate(guardNameDebugPrefab) as GameObject;
            nameTagDebug.transform.parent = human.transform;
            nameTagDebug.GetComponent<GuardNameDebug>().nameToDisplay = human.GetComponent<Guard>().guardName;
            
            roomToRegister.humans.Add(hum);
        }
		
		// GambitGuard sempre sai desligado
		foreach (GameObject gambitGuard in gambitGuardsInRoom) {
			gambitGuard.SetActive(false);
			if (!a3GambitGuardDead[gambitGuard.GetComponent<GambitGuard>().Id]) {
				StartCoroutine(createGambitGuard(gambitGuard));
			}
		}
		
        int auxCount = 0;
        foreach (GameObject poison in poisonsInRoom)
        {
            Room.PsnCharger psn = new Room.PsnCharger();
            psn.ID = auxCount;
            psn.psnDoses = poison.GetComponent<PoisonCharger>().poisonDoses;
            roomToRegister.psns.Add(psn);
            auxCount++;
        }
    }

    // bota na lista de salas o valor do tipo de sala atual
    void ManageABCRooms()
    {
        // For the current scene's entry, copies its tipo into currentRoom and sends Execute to
        // each Mudador-tagged object whose tipoDaSala matches. For example, after ChangeRoomType
        // sets a room's tipo, only mudadores of that tipo run on the next load of that room.
        foreach (RoomThatChange roomThatChange in roomsThatChange) {
            if (roomThatChange.name == currentRoom.name) {
                currentRoom.tipo = roomThatChange.tipo;

                // MUDADOR WORK
                GameObject[] mudadores = GameObject.FindGameObjectsWithTag("Mudador");
                if (mudadores.Length > 0) {
                    foreach (GameObject mudador in mudadores) {
                        if (mudador.GetComponent<Mudador>().tipoDaSala == currentRoom.tipo) {
                            mudador.SendMessage("Execute");
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only edits entries that already exist: a name not in roomsThatChange is ignored, and
    /// duplicate names are all updated. The change takes effect through ManageABCRooms the next
    /// time that room loads.
    /// </summary>
    public void ChangeRoomType(string roomName, Mudador.Tipo typeToBecome) {
        foreach (RoomThatChange roomThatChange in roomsThatChange) {
            if (roomThatChange.name == roomName) {
                roomThatChange.tipo = typeToBecome;
            }
        }
    }

    /// <summary>
    /// These handlers are private, so outside code reaches them only by name, for example through
    /// Unity's SendMessage. The door, lever and text handlers change only the stored snapshot, not
    /// the scene objects, and they need currentRoom to hold an entry with the given ID.
    /// </summary>
    void M_UnlockDoor(int id)
    {
        currentRoom.GetDoorInList(id).isLocked = false;
    }
    void M_LockDoor(int id)
    {
        currentRoom.GetDoorInList(id).isLocked = true;
    }
    void M_OpenGate(int id)
    {
        currentRoom.GetDoorInList(id).isOpen = true;
    }
    void M_CloseGate(int id)
    {
        currentRoom.GetDoorInList(id).isOpen = false;
    }
    void M_TurnOffLever(int id)
    {
        currentRoom.GetAlavancaInList(id).active = false;
    }
    void M_TurnOnLever(int id)
    {
        currentRoom.GetAlavancaInList(id).active = true;
    }
    void M_TurnTxtDead(int id){
        currentRoom.GetTxtInList(id).alive = false;
    }
    /// <summary>
    /// Records a guard spawned after the room loaded, in both the snapshot and humansInRoom, so
    /// that the kill handlers can find it later.
    /// </summary>
    void M_AddGuard(GameObject guardToAdd) {
        Room.Human human = new Room.Human();
        human.ID = guardToAdd.GetComponent<Guard>().ID;
        human.guardName = guardToAdd.GetComponent<Guard>().guardName;
        
        GameObject nameTagDebug = Instantiate(guardNameDebugPrefab) as GameObject;
        nameTagDebug.transform.parent = guardToAdd.transform;
        nameTagDebug.GetComponent<GuardNameDebug>().nameToDisplay = guardToAdd.GetComponent<Guard>().guardName;
        
        currentRoom.humans.Add(human);
        humansInRoom.Add(guardToAdd);
    }
    /// <summary>
    /// Marks the matching stored guard dead at its current X and Z. It adds a bloodstain unless the
    /// guard is a GambitGuard, reports the name to GuardsManager, then checks both kill
    /// achievements. Nothing is recorded for a guard missing from humansInRoom.
    /// </summary>
    void M_KillGuard(GameObject killedGuard)
    {
		// Set for any tag except GambitGuard, before the lookup, so it is set even when the guard
		// is not found.
		if (killedGuard.tag != "GambitGuard") {
            killedWithTear = true;
        }
		
		// A kill counts toward ACH_FIGHTER only at currVisibility exactly 100.
		if (Krat.GetComponent<KratSpriteManager>().currVisibility == 100) {
            killedGuardCounter++;
        }
		
        foreach (GameObject human in humansInRoom)
        {
            if (human == killedGuard)
            {
                currentRoom.GetHumansInList(human.GetComponent<Guard>().ID).alive = false;
                currentRoom.GetHumansInList(human.GetComponent<Guard>().ID).deathX = killedGuard.transform.position.x;
                currentRoom.GetHumansInList(human.GetComponent<Guard>().ID).deathZ = killedGuard.transform.position.z;
                
				if (human.tag != "GambitGuard") {
					currentRoom.bloodstains.Add(new Room.Bloodstain(human.transform.position.x, human.transform.position.z));
				}
                
                if (human.GetComponent<Guard>().guardName != string.Empty) {
                    guardManager.KillNamedGuard(human.GetComponent<Guard>().guardName);
                } else if (human.tag != "Alvo") {
                    Debug.LogError(human.name+" WASN'T GIVEN A NAME, FUCKING FIX THIS ASAP!");
                    Debug.Break();
                }
				
				if (guardManager.TestForKillAchievement("ACH_REAPER"))
				{
					if (!steamworks.GetAchievementStatus("ACH_REAPER")) {
						steamworks.BestowAchievement("ACH_REAPER");
					}
				}
				
				if (guardManager.TestForKillAchievement("ACH_SLAYER"))
				{
					if (!steamworks.GetAchievementStatus("ACH_SLAYER")) {
						steamworks.BestowAchievement("ACH_SLAYER");
					}
				}
				
            }
        }
    }
	 /// <summary>
	 /// Records the same death as M_KillGuard, but adds no bloodstain, clears showBlood, and leaves
	 /// killedGuardCounter and killedWithTear untouched.
	 /// </summary>
	 void M_PoisonGuard(GameObject killedGuard)
    {
		if (killedGuard.tag != "GambitGuard") {
		    killedWithPoison = true;
		}
		
        foreach (GameObject human in humansInRoom)
        {
            if (human == killedGuard)
            {
                currentRoom.GetHumansInList(human.GetComponent<Guard>().ID).alive = false;
                currentRoom.GetHumansInList(human.GetComponent<Guard>().ID).deathX = killedGuard.transform.position.x;
                currentRoom.GetHumansInList(human.GetComponent<Guard>().ID).deathZ = killedGuard.transform.position.z;

                currentRoom.GetHumansInList(human.GetComponent<Guard>().ID).showBlood = false;
                
                if (human.GetComponent<Guard>().guardName != string.Empty) {
                    guardManager.KillNamedGuard(human.GetComponent<Guard>().guardName);
                } else if (human.tag != "Alvo") {
                    Debug.LogError(human.name+" WASN'T GIVEN A NAME, FUCKING FIX THIS ASAP!");
                    Debug.Break();
                }
				
				if (guardManager.TestForKillAchievement("ACH_REAPER"))
				{
					if (!steamworks.GetAchievementStatus("ACH_REAPER")) {
						steamworks.BestowAchievement("ACH_REAPER");
					}
				}
				
				if (guardManager.TestForKillAchievement("ACH_SLAYER"))
				{
					if (!steamworks.GetAchievementStatus("ACH_SLAYER")) {
						steamworks.BestowAchievement("ACH_SLAYER");
					}
				}
				
				
            }
        }
    }
	/// <summary>
	/// Copies the current doses of every charger in the room into the snapshot by list order,
	/// matching the index IDs given at registration.
	/// </summary>
	void M_FillPoison(GameObject poisonCharger)
    {
		poisonRechargedCounter++;
		
		// For example, the eighth call reaches 8 and checks ACH_GLUTTON, and every later call
		// checks it again.
		if (poisonRechargedCounter >= 8) {
			if (!steamworks.GetAchievementStatus("ACH_GLUTTON")) {
				steamworks.BestowAchievement("ACH_GLUTTON");
			}
		}
		
        int auxCount = 0;
        foreach (GameObject poison in poisonsInRoom)
        {
            currentRoom.GetPsnsInList(auxCount).psnDoses = poison.GetComponent<PoisonCharger>().poisonDoses;
        auxCount++;
        }
    }
	
	
	/// <summary>
	/// Each target handler stores its death type and sets the matching flag for "tear" or "poison".
	/// Any other string except "not" still counts as a death in checkForEnding.
	/// </summary>
	void M_AlvoIsDead(string deathType)
    {
		firstAlvoIsDead = deathType;
		
		if (deathType == "tear") {
            killedWithTear = true;
        }
		
		if (deathType == "poison") {
		    killedWithPoison = true;
		}
    }
	
	void M_Alvo2IsDead(string deathType)
    {
        secondAlvoIsDead = deathType;
		
		if (deathType == "tear") {
            killedWithTear = true;
        }
		
		if (deathType == "poison") {
		    killedWithPoison = true;
		}	
    }
	
	void M_Alvo3IsDead(string deathType)
    {
		thirdAlvoIsDead = deathType;

		if (deathType == "tear") {
            killedWithTear = true;
        }
		
		if (deathType == "poison") {
		    killedWithPoison = true;
		}
    }
	
    void PapiPausa()
    {
        paused = true;
    }
    void PapiDespausa()
    {
        paused = false;
    }
    /// <summary>
    /// Puts Krat in fly mode before loading, and OnLevelWasLoaded calls Unfly. Going to the menu
    /// first destroys this manager and the objects named RENDER MANAGER and GA, so the room history
    /// does not carry into the menu.
    /// </summary>
    void M_LoadLevel()
    {
        Krat.GetComponent<fixYPosition>().Fly();

        if (destinationRoom == "MENU_SCREEN_REBUILD")
        {
            Destroy(this.gameObject);
            Destroy(GameObject.Find("RENDER MANAGER").gameObject);
            Destroy(GameObject.Find("GA").gameObject);
            Application.LoadLevel(destinationRoom);
        }
        else
        {
            Application.LoadLevel(destinationRoom);
        }
    }
	
	/// <summary>
	/// Loads FINAL_ROLHA only when all three targets hold a death type and the potion has not been
	/// drunk.
	/// </summary>
	public void checkForEnding() {
		if ( firstAlvoIsDead != "not" && secondAlvoIsDead != "not" && thirdAlvoIsDead != "not" && !sammyFlag ) {
			Application.LoadLevel("FINAL_ROLHA");
		}
	}

    /// <summary>
    /// Maps west, north and east to pools one, two and three. Any other string logs an error and
    /// calls Debug.Break.
    /// </summary>
    void M_DryPool(string direction)
    {
        if (direction == "west")
        {
            isPoolOneDry = true;
        }
        else if (direction == "north")
        {
            isPoolTwoDry = true;
        }
        else if (direction == "east")
        {
            isPoolThreeDry = true;
        }
        else
        {
            Debug.LogError("OVERLORD: OPA OPA OPA, PASSARAM UMA DIREï¿½ï¿½O DE PISCINA ERRADA PRA MIM!");
            Debug.Break();
        }
    }

    /// <summary>
    /// Alchemic1 opens the door and Alchemic3 the glass wall. Any object passed in still counts as
    /// a solved puzzle.
    /// </summary>
    void M_OpenAlchemicDoor(MiniObjectHolder.MiniObject obj)
    {
        if (obj == MiniObjectHolder.MiniObject.Alchemic1)
        {
            alchemicDoorOpen = true;
        }
        else if (obj == MiniObjectHolder.MiniObject.Alchemic3)
        {
            alchemicGlassWallOpen = true;
        }
		
		puzzleSolvedCounter++;
        if (puzzleSolvedCounter >= 9) {
            if (!steamworks.GetAchievementStatus("ACH_MASTERMIND")) {
                steamworks.BestowAchievement("ACH_MASTERMIND");
            }
        }
    }

    void M_ExtinguishAlchemicFire()
    {
        alchemicFireExtinguished = true;
		
		puzzleSolvedCounter++;
        if (puzzleSolvedCounter >= 9) {
            if (!steamworks.GetAchievementStatus("ACH_MASTERMIND")) {
                steamworks.BestowAchievement("ACH_MASTERMIND");
            }
        }
    }
	
	void M_DialSolved()
    {
        puzzleSolvedCounter++;
        if (puzzleSolvedCounter >= 9) {
            if (!steamworks.GetAchievementStatus("ACH_MASTERMIND")) {
                steamworks.BestowAchievement("ACH_MASTERMIND");
            }
        }
    }

    void M_DrinkPotion()
    {
    	sammyFlag = true;
    }

    //          A3 PUZZLE 1 - R5

    void A3_R5()
    {
        // Toggles a3_R5_polarity on every call.
        if (a3_R5_polarity)
        {
            a3_R5_polarity = false;
        }
        else
        {
            a3_R5_polarity = true;
        }
    }
    //          A3 PUZZLE 1 - R5

    void BreakContract()
    {
        contractIsBroken = true;
    }

    void Abrakadabra()
    {
        // Forwards the request by calling M_Activate by name on the object named SameRoomChanger.
        GameObject.Find("SameRoomChanger").SendMessage("M_Activate");
    }

    /// <summary>
    /// Fades in every Leaf, then waits until ClearDeadGambitGuards has finished before checking the
    /// flags. Each template still flagged dead respawns after 3 seconds with a random talk clip.
    /// The closing assignments then clear flags 0 to 5 regardless.
    /// </summary>
    IEnumerator ReviveAllGambitGuards()
    {
        // Limpando os guardas de A3 de dentro da Overlord
		foreach (Leaf leaf in FindObjectsOfType(typeof(Leaf)) as Leaf[]) {
			leaf.FadeIn();
		}
        
        yield return StartCoroutine (ClearDeadGambitGuards());
        
        foreach (GameObject guard in gambitGuardsInRoom) {
            if (a3GambitGuardDead[guard.GetComponent<GambitGuard>().Id]) {
				a3GambitGuardDead[guard.GetComponent<GambitGuard>().Id] = false;

                // With int bounds, Random.Range excludes the upper bound, so any index of talk can
                // be chosen.
                StartCoroutine(createGambitGuard(guard,3.0f,guard.GetComponent<GuardSoundManager>().talk[Random.Range(0,guard.GetComponent<GuardSoundManager>().talk.Count)]));
			}
		}

        // Deixando o que tava invisivel mostrar de novo
		a3GambitGuardDead[0] = false; a3GambitGuardDead[1] = false; a3GambitGuardDead[2] = false;
		a3GambitGuardDead[3] = false; a3GambitGuardDead[4] = false; a3GambitGuardDead[5] = false;
    }
    
    /// <summary>
    /// Each dead copy clears its flag, spawns vanish smoke at its first child's position, and is
    /// destroyed 0.7 seconds later. Copies are handled one after another, so three copies take
    /// about 2.1 seconds.
    /// </summary>
    IEnumerator ClearDeadGambitGuards() {
        foreach (GameObject guard in GameObject.FindGameObjectsWithTag("DeadGambitGuard")) {
            a3GambitGuardDead[guard.GetComponent<GambitGuard>().Id] = false;
            Instantiate (guard.GetComponent<GambitGuard>().vanishSmokePrefab, guard.transform.GetChild(0).position, Quaternion.identity);
            yield return new WaitForSeconds(0.7f);
            Destroy(guard);
        }
    }
    
    /// <summary>
    /// After a 0.2 second delay, instantiates an active copy of the inactive template. It then
    /// copies patrol, the three speeds, and the deaf, blind and alert flags from the template's
    /// Guard.
    /// </summary>
    IEnumerator createGambitGuard(GameObject gambitGuardToten) {
	    yield return new WaitForSeconds(0.2f);
	
	   GameObject gambitGuard = Instantiate(gambitGuardToten, gambitGuardToten.transform.position, Quaternion.identity) as GameObject;
       gambitGuard.SetActive(true);
        
        // Copying guard settings over
        Guard currGuardScript = gambitGuard.GetComponent<Guard>();
        Guard referenceGuardScript = gambitGuardToten.GetComponent<Guard>();
        currGuardScript.patrol = referenceGuardScript.patrol;
        currGuardScript.walkSpeed = referenceGuardScript.walkSpeed;
        currGuardScript.searchSpeed = referenceGuardScript.searchSpeed;
        currGuardScript.pursuitSpeed = referenceGuardScript.pursuitSpeed;
        currGuardScript.hearing.deaf = referenceGuardScript.hearing.deaf;
        currGuardScript.vision.blind = referenceGuardScript.vision.blind;
        currGuardScript.patrol.isAlertGuard = referenceGuardScript.patrol.isAlertGuard;
    }
    
	// Overloaded createGambitGuard for determined fuckened timing and sound
	IEnumerator createGambitGuard(GameObject gambitGuardToten, float delay, AudioClip instantiationSound) {
	    // The copy stays inactive while the smoke plays the given clip, then activates 0.5 seconds
	    // later. It therefore appears delay plus 0.5 seconds after the call, which is 3.5 seconds
	    // from ReviveAllGambitGuards.
	    yield return new WaitForSeconds(delay);
	    
		GameObject gambitGuard = Instantiate(gambitGuardToten, gambitGuardToten.transform.position, Quaternion.identity) as GameObject;
        gambitGuard.SetActive(false);
        GuardSoundManager currGuardSound = gambitGuard.GetComponent<GuardSoundManager>();
        GameObject spawnSmoke = Instantiate(spawnSmokePrefab, gambitGuardToten.transform.position, Quaternion.identity) as GameObject;
        spawnSmoke.audio.PlayOneShot(instantiationSound);
        
        yield return new WaitForSeconds(0.5f);
        
        gambitGuard.SetActive(true);
        
        // Copying guard settings over
        Guard currGuardScript = gambitGuard.GetComponent<Guard>();
        Guard referenceGuardScript = gambitGuardToten.GetComponent<Guard>();
        currGuardScript.patrol = referenceGuardScript.patrol;
        currGuardScript.walkSpeed = referenceGuardScript.walkSpeed;
        currGuardScript.searchSpeed = referenceGuardScript.searchSpeed;
        currGuardScript.pursuitSpeed = referenceGuardScript.pursuitSpeed;
        currGuardScript.hearing.deaf = referenceGuardScript.hearing.deaf;
        currGuardScript.vision.blind = referenceGuardScript.vision.blind;
        currGuardScript.patrol.isAlertGuard = referenceGuardScript.patrol.isAlertGuard;
    }

    /// <summary>
    /// Disables the ManagaAudioListener component for 0.5 seconds after Start, then re-enables it
    /// and sets its targetVolume to 1.
    /// </summary>
    IEnumerator ManagaAudioListener()
	{
		managaAudioListener.GetComponent<ManagaAudioListener>().enabled = false;
		yield return new WaitForSeconds(0.5f);
		managaAudioListener.GetComponent<ManagaAudioListener>().enabled = true;

		managaAudioListener.GetComponent<ManagaAudioListener>().targetVolume = 1f; // just to be sure
	}
    
    void M_EndCutscene()
    {
        isCutsceneOver = true;
    }
	
	
	/// <summary>
	/// Debug setup applied to every PuzzlePopUp. Dial N rotates only its own unit DN by 1, and the
	/// second select and unselect colours of all four dial graphics become fully transparent.
	/// </summary>
	void StartDialMode2()
	{
		GameObject[] popup = GameObject.FindGameObjectsWithTag("PuzzlePopUp");	
		
		foreach (GameObject p in popup) {
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial1.rotationUnitsD1 = 1;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial1.rotationUnitsD2 = 0;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial1.rotationUnitsD3 = 0;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial1.rotationUnitsD4 = 0;
			
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial2.rotationUnitsD1 = 0;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial2.rotationUnitsD2 = 1;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial2.rotationUnitsD3 = 0;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial2.rotationUnitsD4 = 0;
			
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial3.rotationUnitsD1 = 0;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial3.rotationUnitsD2 = 0;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial3.rotationUnitsD3 = 1;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial3.rotationUnitsD4 = 0;
			
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial4.rotationUnitsD1 = 0;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial4.rotationUnitsD2 = 0;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial4.rotationUnitsD3 = 0;
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial4.rotationUnitsD4 = 1;
			
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial1Graphics.selectMat2 = new Color(0,0,0,0);
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial1Graphics.unselectMat2 = new Color(0,0,0,0);
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial2Graphics.selectMat2 = new Color(0,0,0,0);
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial2Graphics.unselectMat2 = new Color(0,0,0,0);
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial3Graphics.selectMat2 = new Color(0,0,0,0);
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial3Graphics.unselectMat2 = new Color(0,0,0,0);
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial4Graphics.selectMat2 = new Color(0,0,0,0);
			p.GetComponent<PuzzlePopUp>().puzzleSetting.dial4Graphics.unselectMat2 = new Color(0,0,0,0);
		}
	}
	
	void M_CheckTwin()
	{
		// BroadcastMessage reaches only this GameObject and its children.
		gameObject.BroadcastMessage("CheckTwinRiddles");
	}
	
	/// <summary>
	/// Example: started at Time.time 10, now 70, with 300 from earlier sessions, gives a session
	/// time of 60 and a total of 360.
	/// </summary>
	public float CheckTotalGameTime() {
		currentSessionTime = Time.time - startGameTime;
		totalGameTime = previousSessionsTime + currentSessionTime;
		return totalGameTime;
	}
	
	void M_GuardSawKrat()
	{
		// Counts sightings of Krat for the whole run. Nothing in this file resets it.
		alertCount++;
	}
	
	void M_KratWasCleaned()
	{
		// Cleaning Krat restarts the kill count toward ACH_FIGHTER.
		killedGuardCounter = 0;
	}
}
