using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

// The world: the game's objects that last through every level load, as the game joins them. The title menu leaves the
// InputController (and a RESETER for a new game); the OverLord (GameManager2) holds Krat and the managers. It is built
// inactive, then switched on (Awake reads the Inspector's values), and GameManager2 loads the first room. What the
// tests only pass through is there but off: GuardsManager, SaveSlotManager, CameraController, MObjectsInGame, SaveIcon,
// and the pause menu (PauseManager, MenuInGame) unless asked for.
public static class World
{
	// What the title menu makes first and keeps: the InputController (the key bindings).
	public const string Menu = "object InputController\nadd InputController InputController\n";

	// A new game that starts in ROOM; with PAUSE, the pause menu and its map work.
	public static string NewGame(string room, bool pause = false)
	{
		// On must come last: the OverLord and the pause menu are built and set while inactive, and
		// Awake reads their values only when On switches them on.
		return Menu + "object RESETER\nadd RESETER Reseter\n" + OverLord + (pause ? PauseMenu : "") + $"set OverLord.GameManager2.roomToLoad \"{room}\"\n" + On;
	}

	// The OverLord again when the title menu continues the saved game: SaveManager reads the room from the save.
	public static string Continue() { return OverLord + On; }

	const string On = "call OverLord.GameObject.SetActive true\n";

	/// <summary>
	/// Each of the seven keys, indexed 0 to 6, starts with roomName "null" and guardId -1.
	/// </summary>
	static readonly string OverLord = Scene("""
OverLord
call OverLord.GameObject.SetActive false
add OverLord GameManager2 CrossFade
	GA
	"RENDER MANAGER" TranslationManager SaveSlotManager
	SteamStats SteamStats
	Effect BloomAndLensFlares
	AudioListener ManagaAudioListener
	VOLUMEMANAGER VolumeManager
	GUARDSMANAGER GuardsManager
	CameraSet CameraController
		GameOver Camera
		Intro Camera
		Caps Camera
	Krat CharacterController CharacterMotor PlatformInputController fixYPosition PackedSprite AudioSource KratEmittedSound KratSpriteManager KratAttackScript
		KratPureSound SphereCollider EmittedSound
		Area BoxCollider MeshRenderer AudioSource KratAttackArea
		Feedback PackedSprite MeshRenderer
		Thought AudioSource PackedSprite TextMesh MeshRenderer KratBalloonSpriteThought
			ThoughtDot MeshRenderer dotScript
		KratTalk PackedSprite TextMesh MeshRenderer KratBalloonSpriteTalk
			TalkDot MeshRenderer dotScript
		Dirt KratDirtFeedback
			One MeshRenderer PackedSprite
			Two MeshRenderer PackedSprite
			Three MeshRenderer PackedSprite
			Four MeshRenderer PackedSprite
			Visible MeshRenderer PackedSprite
			Choron MeshRenderer
			KratKeyCarrier MeshRenderer PackedSprite KratKeyCarrier
	PAUSEMANAGER PauseManager
	Fader GUITexture FadeTexture
	KEYMANAGER KeyManager
	SAVEMANAGER SaveManager
	"INVESTIGATION MANAGER" InvestigationManager
	ChangeMan ChangeMan
	MapInGame MapInGame
	MenuInGame MenuInGame
	MObjectsInGame MObjectsInGame
	SaveIcon SaveIcon
	DeathScreen MeshRenderer
	Prefabs
		KeyPrefab BoxCollider MeshRenderer DoorKey
			KeyGlow MeshRenderer
		BloodPrefab
		NameTagPrefab TextMesh GuardNameDebug
call Prefabs.GameObject.SetActive false
call Choron.GameObject.SetActive false
call Caps.GameObject.SetActive false
"RENDER MANAGER".SaveSlotManager: enabled=false
GUARDSMANAGER.GuardsManager: enabled=false
CameraSet.CameraController: enabled=false
MenuInGame.MenuInGame: enabled=false
MObjectsInGame.MObjectsInGame: enabled=false
SaveIcon.SaveIcon: enabled=false
VOLUMEMANAGER.GameObject: tag="VolumeManager"
CameraSet.GameObject: tag="Camera Set"
Krat.GameObject: tag="Player"
Area.GameObject: tag="KratAttackArea"
Thought.GameObject: tag="KratBalloon"
ChangeMan.GameObject: tag="ChangeMan"
KeyPrefab.GameObject: tag="DoorKey"
KratPureSound.SphereCollider: isTrigger=true
KeyPrefab.BoxCollider: isTrigger=true
Area.BoxCollider: isTrigger=true size=(4,4,4)
Area.MeshRenderer: material.name="AttackArea"
OverLord.GameManager2: managaAudioListener=@AudioListener guardBloodPrefab=@BloodPrefab guardNameDebugPrefab=@NameTagPrefab
OverLord.GameManager2: a3GambitGuardDead=[false,false,false,false,false,false]
Krat.KratEmittedSound: audioSource=@Krat.AudioSource
Krat.KratAttackScript: cubeAttackArea=@Area
Krat.KratSpriteManager: kratAttackFeedback=@Feedback makeSound.soundCollider=@KratPureSound
Krat.KratSpriteManager.deathConfigs: pauseManager=@PAUSEMANAGER textCamera=@Caps capsCamera=@Caps wallCamera=@Caps wallInutilCamera=@Caps
Krat.KratSpriteManager.deathConfigs: bgNormal=@DeathScreen bgSammy=@DeathScreen txt1Normal=@DeathScreen txt2Normal=@DeathScreen
Krat.KratSpriteManager.deathConfigs: txt1Sammy=@DeathScreen txt2Sammy=@DeathScreen
Thought.KratBalloonSpriteThought: managaAudioListener=@AudioListener
KratTalk.KratBalloonSpriteTalk: referenceName="Krat"
Dirt.KratDirtFeedback: One=@One Two=@Two Three=@Three Four=@Four Visible=@Visible Choron=@Choron
KratKeyCarrier.KratKeyCarrier: kratSpriteManagerReference=@Krat AgAnim=@KratKeyCarrier AuAnim=@KratKeyCarrier CuAnim=@KratKeyCarrier
KratKeyCarrier.KratKeyCarrier: FeAnim=@KratKeyCarrier HgAnim=@KratKeyCarrier PbAnim=@KratKeyCarrier SnAnim=@KratKeyCarrier
KratKeyCarrier.KratKeyCarrier: KiwiAnim=@KratKeyCarrier LesserAnim=@KratKeyCarrier
PAUSEMANAGER.PauseManager: enabled=false Krat=@Krat kratThinkReference=@Thought kratDirtyFeedBack=@Dirt kratKeyFeedBack=@KratKeyCarrier
Fader.FadeTexture: theTexture=@Fader.GUITexture pauseManagerReference=@PAUSEMANAGER fadeSpeed=1
KEYMANAGER.KeyManager: keyPrefab=@KeyPrefab kratAttackAreaReference=@Area kratKeyCarrierReference=@KratKeyCarrier
SAVEMANAGER.SaveManager: overLordReference=@OverLord keyManagerReference=@KEYMANAGER investigationManagerReference=@"INVESTIGATION MANAGER"
SAVEMANAGER.SaveManager: changeManReference=@ChangeMan kratReference=@Krat kratDirtfeedback=@Dirt kratBallonThoughtReference=@Thought
SAVEMANAGER.SaveManager: mapInGameReference=@MapInGame mObjectsInGameReference=@MObjectsInGame saveIcon=@SaveIcon
SAVEMANAGER.SaveManager: caps=@Caps floor=@Caps wall=@Caps intro=@Intro
OverLord.CrossFade: steps=[@Intro,@Caps]
""") + Scene(Each("0=Ag 1=Au 2=Cu 3=Fe 4=Hg 5=Pb 6=Sn", "KEYMANAGER.KeyManager.keyList[{0}]: type={1} roomName=\"null\" guardId=-1\n"));

	// The pause menu on: MenuInGame with the parts of its pages, the SealSammy it hides, the map's parents of rooms and
	// warps and its arrow. The test gives the note (MenuInGame.defaultNote) and the map's rooms.
	static readonly string PauseMenu = Scene("""
Tutorial
SealSammy MeshRenderer
Rooms
Warps
Arrow
PAUSEMANAGER.PauseManager: enabled=true
MenuInGame.MenuInGame: enabled=true menuCamera=@Caps tutorialGraphics=@Tutorial pauseManagerReference=@PAUSEMANAGER MObjectsInGameReference=@MObjectsInGame
MapInGame.MapInGame: roomsParent=@Rooms warpsParent=@Warps arrow=@Arrow
""", "OverLord") + Each("ResumeOn ResumeOff MapOn MapOff QuitOn QuitOff target0 target1 target2 target3 fullVisible noVisible vis000 vis025 vis050 vis075 "
		+ "vis100 poisonA0 poisonA1 poisonB0 poisonB1 poisonB2 poisonC0 poisonC1 poisonC2 poisonC3 poisonD pool1 pool12 pool123 poolAll pool124 pool13 pool134 "
		+ "pool14 poolSA contract00 contract01 contract02 contract03 contract04 dirt1 dirt2 dirt3 dirt4 meshMiniObject meshKey=DoorKey textKey=TextMesh "
		+ "textMiniObject=TextMesh textNotes=TextMesh", "object m{0} MenuInGame\nadd m{0} MeshRenderer {1}\nset MenuInGame.MenuInGame.{0} @m{0}\n");

	// Player lines for a SCENE written as the Editor shows it: a line NAME TYPE... is an object with those components, a
	// tab deeper than its parent (ROOT for the lines not indented, when given); a line NAME.TYPE: MEMBER=VALUE... sets
	// those fields; lines of object, add, set and call pass as they are.
	public static string Scene(string scene, string root = null)
	{
		// path[d] holds the last object seen at depth d. path[0] is ROOT, or null, which gives the
		// object no parent.
		var path = new List<string> { root };
		var lines = new StringBuilder();
		foreach (string line in scene.Split('\n'))
		{
			// A quoted run stays inside one word, so "RENDER MANAGER" is one name and text="The
			// shop opens." is one setting.
			string[] w = Regex.Matches(line, "(\"[^\"]*\"|\\S)+").Select(m => m.Value).ToArray();
			// A line with no tabs has depth 1, so its parent is path[0].
			int depth = line.Length - line.TrimStart('\t').Length + 1;
			if (w.Length == 0) continue;
			// Each MEMBER=VALUE becomes its own set line, split at the first '=' only. For
			// example, "Area.BoxCollider: isTrigger=true size=(4,4,4)" gives "set
			// Area.BoxCollider.isTrigger true" and "set Area.BoxCollider.size (4,4,4)". Every word
			// after the colon needs an '='.
			if (w[0].EndsWith(':'))
				foreach (string[] set in w.Skip(1).Select(s => s.Split('=', 2))) lines.Append($"set {w[0].TrimEnd(':')}.{set[0]} {set[1]}\n");
			else if (w[0] is "object" or "add" or "set" or "call") lines.Append(line.Trim() + "\n");
			else
			{
				// This drops the deeper objects of earlier lines. A line may be at most one tab
				// deeper than the object line above it, or RemoveRange throws.
				path.RemoveRange(depth, path.Count - depth);
				// TrimEnd removes the space left by a null parent. A line that is only a name
				// makes an object with no add line.
				lines.Append($"object {w[0]} {path[depth - 1]}".TrimEnd() + "\n" + (w.Length > 1 ? $"add {w[0]} {string.Join(" ", w.Skip(1))}\n" : ""));
				// After RemoveRange, path.Count equals depth, so the new object lands at
				// path[depth] and becomes the parent of lines one tab deeper.
				path.Add(w[0]);
			}
		}
		return lines.ToString();
	}

	// LINES for each ITEM of the space-separated list, with the item's parts (split at '=') in {0}, {1}...
	public static string Each(string items, string lines)
	{
		// Appending '=' makes sure {1} always exists. "ResumeOn" gives ["ResumeOn", ""], and
		// "meshKey=DoorKey" gives ["meshKey", "DoorKey", ""]. Items are split at single spaces.
		return string.Concat(items.Split(' ').Select(i => string.Format(lines, (i + "=").Split('='))));
	}

	// What the game shows when a new game (with PAUSE, the pause menu) starts in ROOM, its scene ROOMSCENE, with FILES
	// beside it, and INPUT is played.
	public static string Play(string roomScene, string input, Dictionary<string, string> files = null, string room = "ROOM", bool pause = false)
	{
		// Copying the files leaves the caller's dictionary unchanged. ROOMSCENE replaces any file
		// of that room's name.
		files = new Dictionary<string, string>(files ?? new()) { [room + ".scene"] = roomScene };
		return Game.Play(NewGame(room, pause) + input, null, files);
	}

	// The HUD beside Krat (HUDPoison, "PoisonHud") of his poison doses and of the object he holds, one of ITEMS (MiniObject
	// names): what poison chargers and object holders show.
	public static string PoisonHud(string items)
	{
		// Each dose gets its own GUITexture, set into the HUDPoison field of the same name.
		string doses = "poison0101 poison0201 poison0202 poison0301 poison0302 poison0303 poisonLvl01 poisonLvl02 poisonLvl03 poisonLvl04";
		// mObjects keeps the order of ITEMS: "A B" gives [@MiniObjectA,@MiniObjectB].
		return "object PoisonHud OverLord\nadd PoisonHud HUDPoison\n" + Each(doses, "object {0} PoisonHud\nadd {0} GUITexture\nset PoisonHud.HUDPoison.{0} @{0}\n")
			+ Each(items, "object MiniObject{0} PoisonHud\nadd MiniObject{0} GUITexture\n") + $"set PoisonHud.HUDPoison.mObjects [{string.Join(",", items.Split(' ').Select(i => "@MiniObject" + i))}]\n";
	}

	// Takes Krat to ROOM as a door does once the Fader is done.
	public static string GoTo(string room) { return $"set OverLord.GameManager2.destinationRoom \"{room}\"\ncall OverLord.GameManager2.M_LoadLevel\n"; }

	// NAME at AT with a trigger BoxCollider and TYPES (and TAG).
	public static string Trigger(string name, string at, string types, string tag = "Untagged")
	{
		return $"object {name}\nset {name}.GameObject.tag \"{tag}\"\nset {name}.Transform.position {at}\nadd {name} BoxCollider {types}\nset {name}.BoxCollider.isTrigger true\n";
	}

	// The alchemic door D at AT whose reagent opens the door VANILA (its InnerDoor), with its chalk drawing and particles.
	public static string AlchemicDoor(string d, string at, string vanila)
	{
		// The door's single ParticleEmitter serves as boom, debris and fade, with five intervals.
		return Trigger(d, at, "AudioSource PackedSprite ParticleEmitter AlchemicDoor", "AlchemicDoor") + Scene($"{d}.AlchemicDoor: DoorVanila=@{vanila} "
			+ $"chalkDoor=@{d}.PackedSprite boom=@{d}.ParticleEmitter debris=@{d}.ParticleEmitter fade=@{d}.ParticleEmitter intervals=[0.1,0.1,0.1,0.1,0.1]");
	}

	// Door D, number ID, at AT, leading to door TOID of room TO; Krat comes out of it at its InnerSpawnPoint, SPAWN from the door.
	public static string Door(string d, int id, string at, string spawn, string to, int toId, string types = "Door2")
	{
		// The Door2 field line is always written, so TYPES must include Door2. The spawn point is
		// made a child of D, so SPAWN is relative to the door.
		return Trigger(d, at, types, "Door") + Scene($"{d}.Door2: myDoorID={id} destinationRoom=\"{to}\" destinationDoorID={toId}\n{d}In InnerSpawnPoint\n"
			+ $"{d}In.Transform: localPosition={spawn}", d);
	}
}
