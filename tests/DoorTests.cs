using System.Collections.Generic;
using Xunit;

// Doors between rooms (Door2) and the seven keys (DoorKey), played in the world, in rooms of doors, keys, a lever, a censer and a guard.
public class DoorTests
{
	/// <summary>
	/// Guard entry 0 is named Ali, the guardName Guard1 carries in ROOM_G.
	/// </summary>
	static string NewGame(string room) { return World.NewGame(room) + "set GUARDSMANAGER.GuardsManager.guardList.Guards[0].name \"Ali\"\n"; }

	/// <summary>
	/// Every key here is this KeyAg trigger, whose type the carrier test prints as Ag.
	/// </summary>
	static string Key(string at) { return World.Trigger("KeyAg", at, "MeshRenderer DoorKey", "DoorKey"); }

	/// <summary>
	/// Scene files by name. Each World.Door gives the door's number, place and entry offset, then
	/// the room and door number it leads to.
	/// </summary>
	static readonly Dictionary<string, string> Rooms = new Dictionary<string, string>
	{
		// ROOM_G's door leads to door 2 of ROOM_B (door 1, the one a room falls back on, is elsewhere); a censer saves
		["ROOM_B.scene"] = World.Door("DoorB1", 1, "(-10,2,0)", "(3,0,0)", "ROOM_K", 1) + World.Door("DoorB2", 2, "(0,2,-10)", "(0,0,3)", "ROOM_G", 1) + World.Scene("""
Censer CenserSoul
	CenserChild BoxCollider CenserChild
	CenserIn InnerSpawnPoint
Censer.GameObject: tag="CenserSoul"
CenserChild.BoxCollider: isTrigger=true
CenserIn.Transform: localPosition=(0,0,2)
Censer.Transform: position=(-6,2,-6)
"""),
		// a door locked until the silver key comes (or a lever works it), the key on the floor, the lever
		["ROOM_K.scene"] = World.Door("DoorK", 1, "(10,2,0)", "(-3,0,0)", "ROOM_B", 2) + Key("(7,2,-2.5)") + World.Scene("""
DoorK.Door2: isLocked=true needsKey=true
Lever
Lever.GameObject: tag="Lever"
Lever.Transform: position=(9.5,2,4)
add Lever BoxCollider PackedSprite AudioSource Alavanca
Lever.Alavanca: deactivateTime=0 activationAudioSource=@Lever.AudioSource targetList=[@DoorK]
"""),
		// a guard walks from (7,2,6) over the key to Pt and waits there; Krat comes in 3 units below Pt, 3 units above the door
		["ROOM_G.scene"] = World.Door("DoorG", 1, "(13,2,-3)", "(0,0,6)", "ROOM_B", 2) + Key("(10,2,6)") + World.Scene("""
Pt
Pt.Transform: position=(13,2,6)
Emoticon MeshRenderer
GuardAttackArea BoxCollider GuardAttackArea
Guard1
Guard1.GameObject: tag="Guard"
Guard1.Transform: position=(7,2,6)
add Guard1 CharacterController CharacterMotor BoxCollider AudioSource PackedSprite ZOffsetControl fixYPosition GuardSpriteManager GuardSoundManager Guard
Guard1.Guard: permaDeaf=true permaBlind=true guardName="Ali" attack.cubeAttackArea=@GuardAttackArea emoticons.image=@Emoticon
Guard1.Guard: bloodSplashPrefabBack=@BloodPrefab bloodSplashPrefabFront=@BloodPrefab bloodSplashPrefabSide=@BloodPrefab shortLifeSoundPrefab=@BloodPrefab
Guard1.Guard.patrol: patrolRoutines[0].patrolPoints[0].name="wait" patrolRoutines[0].patrolPoints[0].transform=@Pt
Guard1.Guard.patrol: PredefinedActions[0].name="wait" PredefinedActions[0].actions[0].seconds=10
Guard1.GuardSoundManager: defaultAudioSource=@Guard1.AudioSource waterAudioSource=@Guard1.AudioSource
"""),
	};

	[Fact]
	public void KratWalksThroughAnOpenDoorToTheMatchingDoorOfTheNextRoom()
	{
		// The first 30 frames let the room settle before Krat walks.
		string shown = Game.Play(NewGame("ROOM_G") + "frames 30\nhold DownArrow\nframes 60\nrelease DownArrow\nframes 70\nprint Krat.Transform.position\n", null, Rooms);
		// DoorB2 is at (0,2,-10) and lets Krat in 3 units along z, so he stands at (0,2,-7) and
		// not at door 1.
		Assert.Equal("level ROOM_G\nlevel ROOM_B\n(0.0, 2.0, -7.0)\n", shown);
	}

	[Fact]
	public void ALockedDoorStaysShutUntilALeverOpensIt()
	{
		// Walking into the locked door prints no second level line. After the lever's A press, the
		// same door leads to ROOM_B's door 2.
		string shown = Game.Play(NewGame("ROOM_K") + "frames 30\nhold RightArrow\nframes 30\nrelease RightArrow\nframes 70\nprint DoorK.Door2.isLocked\nhold UpArrow\n"
			+ "frames 10\nrelease UpArrow\nframes 5\npress A\nframes 90\nhold DownArrow\nframes 10\nrelease DownArrow\nframes 70\nprint Krat.Transform.position\n", null, Rooms);
		// The same (0,2,-7) as the open-door test: the lever opened the door that had stayed
		// locked.
		Assert.Equal("level ROOM_K\ntrue\nlevel ROOM_B\n(0.0, 2.0, -7.0)\n", shown);
	}

	[Fact]
	public void KratCarriesAKeyThroughItsDoorAndItStaysWhereHeLeftItAfterASaveAndALoad()
	{
		// takes the key, goes through its door, puts it down, walks into the censer (save); then quits to the title
		// (the Fader's M_LoadLevel for MENU_SCREEN_REBUILD) and continues (the OverLord again, without a RESETER)
		string shown = Game.Play(NewGame("ROOM_K") + "frames 30\npress A\nframes 70\nprint KratKeyCarrier.KratKeyCarrier.type\nhold RightArrow\nframes 40\n"
			+ "release RightArrow\nframes 80\nhold UpArrow\nframes 20\nrelease UpArrow\nframes 5\npress A\nframes 70\nprint KratKeyCarrier.KratKeyCarrier.type\n"
			+ "hold LeftArrow\nframes 50\nrelease LeftArrow\nframes 5\n" + World.GoTo("MENU_SCREEN_REBUILD") + "frames 2\n" + World.Continue()
			+ "frames 30\nprint \"KeyPrefab(Clone)\".Transform.position\n", null, Rooms);
		// Ag while carried, noKey once put down. After the menu and Continue, the key is back in
		// ROOM_B where Krat left it.
		Assert.Equal("level ROOM_K\nAg\nlevel ROOM_B\nnoKey\nlevel MENU_SCREEN_REBUILD\nlevel ROOM_B\n(0.0, 2.0, -5.4)\n", shown);
	}

	[Fact]
	public void AGuardTakesAKeyFromTheFloorAndItDropsWhereHeDies()
	{
		// Printed once while the guard holds the key and again after he has died.
		string key = "print Guard1.Guard.keyThatImHolding\nprint \"KeyPrefab(Clone)\".MeshRenderer.enabled\nprint \"KeyPrefab(Clone)\".Transform.position\n";
		// At frame 150 the guard has the key: it is hidden, and it is still at the floor spot
		// (10,2,6) it was taken from.
		string shown = Game.Play(NewGame("ROOM_G") + "frames 150\n" + key + "press UpArrow\nframes 5\npress A\nframes 60\n" + key
			+ "print KEYMANAGER.KeyManager.keyList[0].serPosition.x\n", null, Rooms);
		// Only the start and the end are compared; the lines printed between them are not checked.
		Assert.StartsWith("level ROOM_G\nKeyPrefab(Clone)\nfalse\n(10.0, 2.0, 6.0)\n", shown);
		// After the guard's death the key is shown at x 12.5, where he fell on his way to Pt. The
		// KeyManager stores its x as 12.500016.
		Assert.EndsWith("\nnull\ntrue\n(12.5, 2.0, 6.0)\n12.500016\n", shown);
	}
}
