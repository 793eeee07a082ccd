using System.Collections.Generic;
using System.Linq;
using Xunit;

// Doors between rooms (Door2) and the seven keys (DoorKey), played on the persistent OverLord as the game builds it
// (Krat, the Fader, the KEYMANAGER, the SAVEMANAGER under it), in rooms of doors, keys, a lever, a censer and a guard.
public class DoorTests
{
	static string Each(string format, string items) { return string.Concat(items.Split(' ').Select(i => string.Format(format, i.Split('|')))); }

	// Built inactive, then switched on (Awake reads the Inspector's references); the managers that these jobs only pass
	// through are off; the prefabs wait in an inactive holder.
	static readonly string Rig = @"object Input
		add Input InputController
		object OverLord
		call OverLord.GameObject.SetActive false"
		+ Each("\nobject {0} OverLord", "SteamStats Effect AudioListener GA GUARDSMANAGER VolumeManager CameraSet KratBalloon PAUSEMANAGER Fader Krat P KEYMANAGER SAVEMANAGER M MapInGame MObjectsInGame SaveIcon Cam")
		+ Each("\nobject {0} Krat", "KratPureSound AttackArea S KratDirt KratKeyCarrier") + @"
		object ""RENDER MANAGER"" OverLord
		object GameOver CameraSet
		object Dot KratBalloon
		call P.GameObject.SetActive false
		object KeyPrefab P
		object Glow KeyPrefab
		object Blood P
		object NameTag P
		add Krat CharacterController CharacterMotor PlatformInputController fixYPosition PackedSprite KratEmittedSound KratSpriteManager KratAttackScript
		add KratBalloon PackedSprite MeshRenderer TextMesh AudioSource KratBalloonSpriteThought
		add ""RENDER MANAGER"" TranslationManager SaveSlotManager
		set ""RENDER MANAGER"".SaveSlotManager.enabled false
		add KratPureSound SphereCollider EmittedSound
		add AttackArea BoxCollider MeshRenderer AudioSource KratAttackArea
		add KeyPrefab BoxCollider MeshRenderer DoorKey
		add Fader GUITexture FadeTexture
		add M InvestigationManager ChangeMan
		set AttackArea.BoxCollider.size (4,4,4)
		set AttackArea.MeshRenderer.material.name ""spell"""
		+ Each("\nadd {0} {1}", "SteamStats|SteamStats Effect|BloomAndLensFlares AudioListener|ManagaAudioListener VolumeManager|VolumeManager GameOver|Camera Cam|Camera "
			+ "Dot|MeshRenderer Dot|dotScript S|PackedSprite S|MeshRenderer KratDirt|KratDirtFeedback KratKeyCarrier|KratKeyCarrier Glow|MeshRenderer NameTag|TextMesh "
			+ "NameTag|GuardNameDebug KEYMANAGER|KeyManager OverLord|GameManager2 SAVEMANAGER|SaveManager")
		+ Each("\nadd {0} {1}\nset {0}.{1}.enabled false", "CameraSet|CameraController PAUSEMANAGER|PauseManager GUARDSMANAGER|GuardsManager MapInGame|MapInGame MObjectsInGame|MObjectsInGame SaveIcon|SaveIcon")
		+ Each("\nset {0}.GameObject.tag \"{1}\"", "VolumeManager|VolumeManager CameraSet|Camera_Set KratBalloon|KratBalloon Krat|Player KeyPrefab|DoorKey").Replace('_', ' ')
		+ Each("\nset {0}.isTrigger true", "KratPureSound.SphereCollider AttackArea.BoxCollider KeyPrefab.BoxCollider")
		+ Each("\nset KratDirt.KratDirtFeedback.{0} @S", "One Two Three Four Visible")
		+ Each("\nset KratKeyCarrier.KratKeyCarrier.{0}Anim @S", "Ag Au Cu Fe Hg Pb Sn Kiwi Lesser")
		+ string.Concat("Ag Au Cu Fe Hg Pb Sn".Split(' ').Select((t, i) => "\nset KEYMANAGER.KeyManager.keyList[" + i + "].type " + t))
		+ Each("\nset {0} {1}", "Fader.FadeTexture.theTexture|@Fader.GUITexture Fader.FadeTexture.pauseManagerReference|@PAUSEMANAGER Fader.FadeTexture.fadeSpeed|1 "
			+ "KratBalloon.KratBalloonSpriteThought.managaAudioListener|@AudioListener OverLord.GameManager2.managaAudioListener|@AudioListener "
			+ "KratKeyCarrier.KratKeyCarrier.kratSpriteManagerReference|@Krat Krat.KratSpriteManager.kratAttackFeedback|@S Krat.KratSpriteManager.makeSound.soundCollider|@KratPureSound "
			+ "Krat.KratAttackScript.cubeAttackArea|@AttackArea Krat.KratEmittedSound.audioSource|@Krat.AudioSource KEYMANAGER.KeyManager.keyPrefab|@KeyPrefab "
			+ "KEYMANAGER.KeyManager.kratAttackAreaReference|@AttackArea KEYMANAGER.KeyManager.kratKeyCarrierReference|@KratKeyCarrier "
			+ "KEYMANAGER.KeyManager.keyList[0].guardId|-1 OverLord.GameManager2.guardBloodPrefab|@Blood OverLord.GameManager2.guardNameDebugPrefab|@NameTag")
		+ "\nset KEYMANAGER.KeyManager.keyList[0].roomName \"null\"\nset GUARDSMANAGER.GuardsManager.guardList.Guards[0].name \"Ali\""
		+ "\nset OverLord.GameManager2.a3GambitGuardDead [false,false,false,false,false,false]"
		+ Each("\nset SAVEMANAGER.SaveManager.{0} @{1}", "overLordReference|OverLord keyManagerReference|KEYMANAGER investigationManagerReference|M changeManReference|M kratReference|Krat "
			+ "kratDirtfeedback|KratDirt kratBallonThoughtReference|KratBalloon mapInGameReference|MapInGame mObjectsInGameReference|MObjectsInGame caps|Cam floor|Cam wall|Cam intro|Cam saveIcon|SaveIcon")
		+ "\n";

	// A new game (the menu leaves a RESETER) that starts in ROOM.
	static string NewGame(string room) { return "object RESETER\nadd RESETER Reseter\n" + Rig + "set OverLord.GameManager2.roomToLoad \"" + room + "\"\ncall OverLord.GameObject.SetActive true\n"; }

	// Door D, number ID, at AT, leading to door TOID of room TO; Krat comes out of it at its InnerSpawnPoint (SPAWN from the door).
	static string Door(string d, int id, string at, string spawn, string to, int toId)
	{
		return $"object {d}\nset {d}.GameObject.tag \"Door\"\nset {d}.Transform.position {at}\nadd {d} BoxCollider Door2\nset {d}.BoxCollider.isTrigger true\n"
			+ $"set {d}.Door2.myDoorID {id}\nset {d}.Door2.destinationRoom \"{to}\"\nset {d}.Door2.destinationDoorID {toId}\nobject {d}In {d}\nadd {d}In InnerSpawnPoint\nset {d}In.Transform.localPosition {spawn}\n";
	}

	static string Key(string at) { return $"object KeyAg\nset KeyAg.GameObject.tag \"DoorKey\"\nset KeyAg.Transform.position {at}\nadd KeyAg BoxCollider MeshRenderer DoorKey\nset KeyAg.BoxCollider.isTrigger true\n"; }

	static readonly Dictionary<string, string> Rooms = new Dictionary<string, string>
	{
		// ROOM_G's door leads to door 2 of ROOM_B (door 1, the one a room falls back on, is elsewhere); a censer saves
		["ROOM_B.scene"] = Door("DoorB1", 1, "(-10,2,0)", "(3,0,0)", "ROOM_K", 1) + Door("DoorB2", 2, "(0,2,-10)", "(0,0,3)", "ROOM_G", 1)
			+ "object Censer\nset Censer.GameObject.tag \"CenserSoul\"\nadd Censer CenserSoul\nobject CenserChild Censer\nadd CenserChild BoxCollider CenserChild\n"
			+ "set CenserChild.BoxCollider.isTrigger true\nobject CenserIn Censer\nadd CenserIn InnerSpawnPoint\nset CenserIn.Transform.localPosition (0,0,2)\nset Censer.Transform.position (-6,2,-6)\n",
		// a door locked until the silver key comes (or a lever works it), the key on the floor, the lever
		["ROOM_K.scene"] = Door("DoorK", 1, "(10,2,0)", "(-3,0,0)", "ROOM_B", 2) + "set DoorK.Door2.isLocked true\nset DoorK.Door2.needsKey true\n" + Key("(7,2,-2.5)")
			+ "object Lever\nset Lever.GameObject.tag \"Lever\"\nset Lever.Transform.position (9.5,2,4)\nadd Lever BoxCollider PackedSprite AudioSource Alavanca\n"
			+ "set Lever.Alavanca.deactivateTime 0\nset Lever.Alavanca.activationAudioSource @Lever.AudioSource\nset Lever.Alavanca.targetList [@DoorK]\n",
		// a guard walks from (7,2,6) over the key to Pt and waits there; Krat comes in 3 units below Pt, 3 units above the door
		["ROOM_G.scene"] = Door("DoorG", 1, "(13,2,-3)", "(0,0,6)", "ROOM_B", 2) + Key("(10,2,6)")
			+ "object Pt\nset Pt.Transform.position (13,2,6)\nobject Emoticon\nadd Emoticon MeshRenderer\nobject GuardAttackArea\nadd GuardAttackArea BoxCollider GuardAttackArea\n"
			+ "object Guard1\nset Guard1.GameObject.tag \"Guard\"\nset Guard1.Transform.position (7,2,6)\n"
			+ "add Guard1 CharacterController CharacterMotor BoxCollider AudioSource PackedSprite ZOffsetControl fixYPosition GuardSpriteManager GuardSoundManager Guard"
			+ Each("\nset Guard1.{0} {1}", "Guard.permaDeaf|true Guard.permaBlind|true Guard.guardName|\"Ali\" Guard.attack.cubeAttackArea|@GuardAttackArea Guard.emoticons.image|@Emoticon "
				+ "Guard.bloodSplashPrefabBack|@Blood Guard.bloodSplashPrefabFront|@Blood Guard.bloodSplashPrefabSide|@Blood Guard.shortLifeSoundPrefab|@Blood "
				+ "GuardSoundManager.defaultAudioSource|@Guard1.AudioSource GuardSoundManager.waterAudioSource|@Guard1.AudioSource "
				+ "Guard.patrol.patrolRoutines[0].patrolPoints[0].name|\"wait\" Guard.patrol.patrolRoutines[0].patrolPoints[0].transform|@Pt "
				+ "Guard.patrol.PredefinedActions[0].name|\"wait\" Guard.patrol.PredefinedActions[0].actions[0].seconds|10") + "\n",
	};

	[Fact]
	public void KratWalksThroughAnOpenDoorToTheMatchingDoorOfTheNextRoom()
	{
		string shown = Game.Play(NewGame("ROOM_G") + "frames 30\nhold DownArrow\nframes 60\nrelease DownArrow\nframes 70\nprint Krat.Transform.position\n", null, Rooms);
		Assert.Equal("level ROOM_G\nlevel ROOM_B\n(0.0, 2.0, -7.0)\n", shown);
	}

	[Fact]
	public void ALockedDoorStaysShutUntilALeverOpensIt()
	{
		string shown = Game.Play(NewGame("ROOM_K") + "frames 30\nhold RightArrow\nframes 30\nrelease RightArrow\nframes 70\nprint DoorK.Door2.isLocked\nhold UpArrow\n"
			+ "frames 10\nrelease UpArrow\nframes 5\npress A\nframes 90\nhold DownArrow\nframes 10\nrelease DownArrow\nframes 70\nprint Krat.Transform.position\n", null, Rooms);
		Assert.Equal("level ROOM_K\ntrue\nlevel ROOM_B\n(0.0, 2.0, -7.0)\n", shown);
	}

	[Fact]
	public void KratCarriesAKeyThroughItsDoorAndItStaysWhereHeLeftItAfterASaveAndALoad()
	{
		// takes the key, goes through its door, puts it down, walks into the censer (save); then quits to the title
		// (the Fader's M_LoadLevel for MENU_SCREEN_REBUILD) and continues (the OverLord again, without a RESETER)
		string shown = Game.Play(NewGame("ROOM_K") + "frames 30\npress A\nframes 70\nprint KratKeyCarrier.KratKeyCarrier.type\nhold RightArrow\nframes 40\n"
			+ "release RightArrow\nframes 80\nhold UpArrow\nframes 20\nrelease UpArrow\nframes 5\npress A\nframes 70\nprint KratKeyCarrier.KratKeyCarrier.type\n"
			+ "hold LeftArrow\nframes 50\nrelease LeftArrow\nframes 5\nset OverLord.GameManager2.destinationRoom \"MENU_SCREEN_REBUILD\"\n"
			+ "call OverLord.GameManager2.M_LoadLevel\nframes 2\n" + Rig + "call OverLord.GameObject.SetActive true\nframes 30\nprint \"KeyPrefab(Clone)\".Transform.position\n", null, Rooms);
		Assert.Equal("level ROOM_K\nAg\nlevel ROOM_B\nnoKey\nlevel MENU_SCREEN_REBUILD\nlevel ROOM_B\n(0.0, 2.0, -5.4)\n", shown);
	}

	[Fact]
	public void AGuardTakesAKeyFromTheFloorAndItDropsWhereHeDies()
	{
		string key = "print Guard1.Guard.keyThatImHolding\nprint \"KeyPrefab(Clone)\".MeshRenderer.enabled\nprint \"KeyPrefab(Clone)\".Transform.position\n";
		string shown = Game.Play(NewGame("ROOM_G") + "frames 150\n" + key + "press UpArrow\nframes 5\npress A\nframes 60\n" + key
			+ "print KEYMANAGER.KeyManager.keyList[0].serPosition.x\n", null, Rooms);
		Assert.StartsWith("level ROOM_G\nKeyPrefab(Clone)\nfalse\n(10.0, 2.0, 6.0)\n", shown);
		Assert.EndsWith("\nnull\ntrue\n(12.5, 2.0, 6.0)\n12.500016\n", shown);
	}
}
