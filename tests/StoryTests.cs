/*
 * Tests of the story's flow, run against the scene files each test supplies. Tele and the
 * RoomA/RoomB strings build two linked rooms. Play starts a new game in ROOM_A with those rooms, a
 * poison charger dialog and a game-over scene. Act moves Krat, presses a direction and then
 * Action. Expected outputs include lines that the game itself prints, such as kill counts and
 * achievements.
 */
using System.Linq;
using Xunit;

// The story's flow and the world's memory: the opening slideshow and Sahir's intro, a new game, save and load, travel
// between rooms and what the rooms keep (levers, changes carried by changers, dead guards, blood, poison).
public class StoryTests
{
	// Teleporter ID at AT leading to teleporter TOID of room TO, under its glowing portal.
	static string Tele(int id, string at, string to, int toId)
	{
		// The Teleporter is added and configured while Tele is inactive, and only then is Tele
		// activated. Unity runs no Awake or OnEnable on an inactive object, so these run after the
		// fields are set.
		return World.Scene($"""
"Close Camera Set"
	Bloom BloomAndLensFlares
Portal MeshRenderer
	PortalLight Light
	Tele BoxCollider AudioSource
call Tele.GameObject.SetActive false
add Tele Teleporter
Tele.GameObject: tag="Teleport"
Tele.Transform: position={at}
Tele.BoxCollider: isTrigger=true
Tele.Teleporter: ID={id} destinationRoom="{to}" destinationID={toId} endColor=rgba(1,1,1,1) teleportLoop=@Tele.AudioSource teleportTrigger=@Tele.AudioSource
call Tele.GameObject.SetActive true
""");
	}

	// ROOM_A: a lever whose changers carry changes to ROOM_B, the guard Ali at his post, two poison chargers, a teleporter to ROOM_B.
	static readonly string RoomA = Tele(1, "(5,2,0)", "ROOM_B", 2) + World.Scene("""
Emoticon MeshRenderer
GuardAttackArea BoxCollider GuardAttackArea
Post
Post.Transform: position=(8,2,3)
Ali
Ali.GameObject: tag="Guard"
Ali.Transform: position=(8,2,3)
add Ali CharacterController CharacterMotor BoxCollider AudioSource PackedSprite ZOffsetControl fixYPosition GuardSpriteManager GuardSoundManager Guard
Ali.Guard: permaDeaf=true permaBlind=true guardName="Ali" attack.cubeAttackArea=@GuardAttackArea emoticons.image=@Emoticon shortLifeSoundPrefab=@BloodPrefab
Ali.Guard: bloodSplashPrefabBack=@BloodPrefab bloodSplashPrefabFront=@BloodPrefab bloodSplashPrefabSide=@BloodPrefab
Ali.Guard.patrol: patrolRoutines[0].patrolPoints[0].transform=@Post PredefinedActions[0].actions[0].seconds=100
Ali.GuardSoundManager: defaultAudioSource=@Ali.AudioSource waterAudioSource=@Ali.AudioSource
C1 Changer
C1.Changer.messages: targetRoom="ROOM_B" messageList=["enable","enable"]
C2 Changer
C2.Changer.messages: targetRoom="ROOM_B" messageList=["dontChange","disable"]
Lever BoxCollider PackedSprite AudioSource Alavanca
Lever.GameObject: tag="Lever"
Lever.Transform: position=(0,2,2)
Lever.Alavanca: deactivateTime=0 activationAudioSource=@Lever.AudioSource targetList=[@C1,@C2]
""") + World.Each("Charger=0 Charger2=-6", World.Trigger("{0}", "(-8,2,{1})", "AudioSource MeshRenderer TextManager PoisonCharger", "PoisonCharger")
		+ World.Scene("{0}.TextManager: dialogScript=file:psn.txt\n{0}.PoisonCharger: graphicPlane=@{0} audioSource=@{0}.AudioSource "
			+ "textManagerReference=@{0}.TextManager unusedText=file:psn.txt usedText=file:psn.txt"));

	// ROOM_B: a teleporter back to ROOM_A (Krat comes out of it facing left), a statue and a gate that ROOM_A's changers change.
	static readonly string RoomB = Tele(2, "(-4,2,3)", "ROOM_A", 1) + "set Tele.Teleporter.forceFacing true\nset Tele.Teleporter.facing Left\n"
		+ "object Statue\ncall Statue.GameObject.SetActive false\nobject Gate\nobject Changes\nadd Changes ChangeList\nset Changes.ChangeList.targetList [@Statue,@Gate]\n";

	/// <summary>
	/// ROOM_A is entered through a new game, with a poison HUD holding "Ruby" and the first guard's
	/// name set to "Ali".
	/// </summary>
	static string Play(string input)
	{
		// The GAME_OVER scene only holds a GameOver component, which Krat's death leads to.
		return Game.Play(World.NewGame("ROOM_A") + World.PoisonHud("Ruby") + "set GUARDSMANAGER.GuardsManager.guardList.Guards[0].name \"Ali\"\n" + input, null,
			new() { ["ROOM_A.scene"] = RoomA, ["ROOM_B.scene"] = RoomB, ["psn.txt"] = "@Krat\nPoison.\n", ["GAME_OVER.scene"] = "object Screen\nadd Screen GameOver\n" });
	}

	// Krat at AT presses KEY, then Action.
	static string Act(string at, string key) { return $"set Krat.Transform.position {at}\nframes 10\npress {key}\nframes 10\npress A\nframes 60\n"; }

	/// <summary>
	/// Shared by the title menu and OPENING scenes, each of which needs its own fade texture.
	/// </summary>
	const string Fader = "Fader GUITexture FadeTextureMenu\nFader.FadeTextureMenu: theTexture=@Fader.GUITexture\n";

	/// <summary>
	/// Menu.StartGame is called on a menu built inactive, then activated.
	/// </summary>
	[Fact]
	public void TheOpeningAdvancesOnInvestigateAndCancelFadesToTheFirstRoom()
	{
		// the title menu's New Game (Menu.StartGame) loads OPENING; its first cross-fade passes from black to the first picture
		string opening = World.Scene(Fader + $"""
Opening AudioSource
	Text GUIText
	Dot
	Balloon
	Cam Camera
	Black
	Picture MeshRenderer
	Fade CrossFade
call Balloon.GameObject.SetActive false
call Picture.GameObject.SetActive false
Fade.CrossFade: steps=[@Black,@Picture]
add Opening Opening
Opening.Opening: guiText=@Text.GUIText dot=@Dot balloonopen=@Balloon falas=[{string.Join(",", Enumerable.Range(0, 14).Select(i => $"\"Line {i}\""))}]
Opening.Opening: crossFade1=@Fade crossFade2=@Fade crossFade3=@Fade crossFade4=@Fade crossFade5=@Fade crossFade6=@Fade
""");
		string shown = Game.Play(World.Menu + World.Scene(Fader + """
"RENDER MANAGER" TranslationManager SaveSlotManager DontDestroyOnLoad
Menu
call Menu.GameObject.SetActive false
add Menu Menu
Menu.Menu: enabled=false
call Menu.GameObject.SetActive true
call Menu.Menu.StartGame true
""") + "frames 60\nprint \"RENDER MANAGER\".SaveSlotManager.isNewGame\nframes 120\nscreen\nprint Picture.GameObject.activeSelf\npress Space\nframes 37\nprint Picture.MeshRenderer.material.color\nframes 163\nscreen\n"
			+ "print Picture.GameObject.activeSelf\nprint Black.GameObject.activeSelf\nprint Picture.MeshRenderer.material.color\npress Escape\nframes 60\nprint Cam.GameObject.activeSelf\n",
			null, new() { ["OPENING.scene"] = opening });
		Assert.Equal("level OPENING\ntrue\nText: Line 0\nfalse\nRGBA(1.000, 1.000, 1.000, 0.500)\nText: Line 1\ntrue\nfalse\nRGBA(1.000, 1.000, 1.000, 1.000)\nlevel 0_0\nfalse\n", shown);
	}

	// Sahir's intro (INTRODUCAO), a new game's first room after 0_0: Sahir smokes his pipe, then teleports in.
	static readonly string SahirsIntro = World.Scene("""
Sahir
call Sahir.GameObject.SetActive false
add Sahir MeshRenderer PackedSprite AudioSource Sahir
	Pipe ParticleEmitter ParticleSystem
	Smoke ParticleEmitter
	SahirLight Light
	Shadow
Sahir.Sahir: pipeSmoke=@Pipe.ParticleEmitter pipeSystem=@Pipe.ParticleSystem breathSmoke=@Smoke.ParticleEmitter sahirShadow=@Shadow
Sahir.Sahir: teleportEmitter1=@Smoke.ParticleEmitter teleportEmitter2=@Smoke.ParticleEmitter teleportEmitter3=@Smoke.ParticleEmitter teleportEmitter4=@Smoke.ParticleEmitter
Sahir.PackedSprite: animations[0].name="Idle" animations[1].name="PipeIn" animations[2].name="TeleportOut"
call Sahir.GameObject.SetActive true
Blob
Blob2
Cutscene INTRODUCAO
Cutscene.INTRODUCAO: Sahir=@Sahir SahirBlob=@Blob Sahir2=@Sahir SahirBlob2=@Blob2
""");

	/// <summary>
	/// 0_0 is a new game whose intro scene 0_INTRO_1 is given as SahirsIntro.
	/// </summary>
	[Fact]
	public void SahirsIntroHidesKratWhileSahirSmokesUntilCancelBringsSahirInForGood()
	{
		// Reads whether Sahir is drawn and the name of his current animation.
		const string Sahir = "print Sahir.MeshRenderer.enabled\nprint Sahir.PackedSprite.cur.name\n";
		// Krat gets a MeshRenderer so that its enabled flag can be read at 30 and at 420 frames.
		string shown = Game.Play(World.NewGame("0_0") + "add Krat MeshRenderer\nframes 30\nprint Krat.MeshRenderer.enabled\nframes 390\nprint Krat.MeshRenderer.enabled\n" + Sahir
			+ "press Escape\nframes 30\n" + Sahir + "print OverLord.GameManager2.isCutsceneOver\nframes 1500\n" + Sahir, null, new() { ["0_INTRO_1.scene"] = SahirsIntro });
		// Krat is hidden at 30 frames and shown at 420, while Sahir is not drawn and plays PipeIn.
		// After Escape Sahir is drawn in TeleportOut and the cutscene is over. 1500 frames later
		// he still is.
		Assert.Equal("level 0_INTRO_1\nfalse\ntrue\nfalse\nPipeIn\ntrue\nTeleportOut\ntrue\ntrue\nTeleportOut\n", shown);
	}

	/// <summary>
	/// Intro and Caps are the two camera sets compared before and after the intro ends.
	/// </summary>
	[Fact]
	public void AtTheEndOfSahirsIntroTheViewPassesFromTheIntroCameraToTheGamesForGood()
	{
		// Intro's and Caps' activeSelf are printed in that order.
		const string Cameras = "print Intro.GameObject.activeSelf\nprint Caps.GameObject.activeSelf\n";
		// After Escape, INTRODUCAO is activated again. The save then records which camera set is
		// on.
		string shown = Game.Play(World.NewGame("0_0") + "add Krat MeshRenderer\nframes 30\n" + Cameras + "press Escape\nframes 5\ncall Cutscene.INTRODUCAO.M_Activate\nframes 200\n"
			+ Cameras + "call SAVEMANAGER.SaveManager.SaveGameState\nprint SAVEMANAGER.SaveManager.saveData1.cameraSet.caps\n", null, new() { ["0_INTRO_1.scene"] = SahirsIntro });
		// Intro is on and Caps off at the start, swapped 200 frames after the end, and the saved
		// caps flag is true.
		Assert.Equal("level 0_INTRO_1\ntrue\nfalse\nfalse\ntrue\ntrue\n", shown);
	}

	/// <summary>
	/// The level 0_0 holds a new game leading to an empty ROOM.
	/// </summary>
	[Fact]
	public void TheLevelThatHoldsTheOverLordLoadsWithoutAnError()
	{
		// as the title menu loads it: OnLevelWasLoaded reaches Krat's thought balloon (which stops its text) before its Start
		string shown = Game.Play("frames 3\n", "0_0", new() { ["0_0.scene"] = World.NewGame("ROOM"), ["ROOM.scene"] = "" });
		// Only the two level lines are printed, so no error line came from the load.
		Assert.Equal("level 0_0\nlevel ROOM\n", shown);
	}

	/// <summary>
	/// A save is made, then the game goes to the menu and starts a new game.
	/// </summary>
	[Fact]
	public void ANewGameDeletesTheSaveAndStartsAtTheIntroNotTheSavedRoom()
	{
		// Initialize is called before hasSaves is read, so the flag reflects the current save
		// files.
		const string Saves = "call \"RENDER MANAGER\".SaveSlotManager.Initialize\nprint \"RENDER MANAGER\".SaveSlotManager.hasSaves\n";
		// The NewGame starts at 0_0 while a save of ROOM exists.
		string shown = World.Play("", "frames 3\ncall SAVEMANAGER.SaveManager.SaveGameState\n" + Saves + World.GoTo("MENU_SCREEN_REBUILD") + "frames 2\n"
			+ World.NewGame("0_0") + "frames 3\n" + Saves);
		// The new game goes to 0_INTRO_1, not to the saved ROOM, and hasSaves turns false.
		Assert.Equal("level ROOM\ntrue\nlevel MENU_SCREEN_REBUILD\nlevel 0_INTRO_1\nfalse\n", shown);
	}

	/// <summary>
	/// Five SaveIcon objects are made, and the one component's enabled and startAlpha are set.
	/// </summary>
	[Fact]
	public void TheLeverAndTheHeldItemComeBackFromTheSaveAfterDeathAndTheSaveIconSpins()
	{
		// the lever is pulled, a ruby held, the game saved; then the lever is pushed back, the ruby dropped, and Krat dies
		string icon = World.Each("0 1 2 3 4", "object Icon{0} SaveIcon\nadd Icon{0} GUITexture\n") + "set SaveIcon.SaveIcon.enabled true\nset SaveIcon.SaveIcon.startAlpha 1\n";
		// Act at (0,2,0) faces the lever at (0,2,2) with UpArrow and pulls it with A.
		string shown = Play(icon + Act("(0,2,0)", "UpArrow") + "print Lever.Alavanca.isActive\nset Krat.KratSpriteManager.objectHolding Ruby\ncall SAVEMANAGER.SaveManager.SaveGameState\n"
			+ "frames 30\nprint Icon0.GUITexture.color\nframes 60\nprint Icon0.GUITexture.color\npress A\nframes 60\nprint Lever.Alavanca.isActive\n"
			+ "set Krat.KratSpriteManager.objectHolding empty\ncall Krat.KratSpriteManager.activateMessage 0\nframes 600\nprint Lever.Alavanca.isActive\nprint Krat.KratSpriteManager.objectHolding\n");
		// The icon's alpha drops from 0.5 to 0.133 over 60 frames. After death and GAME_OVER,
		// ROOM_A comes back with the lever pulled and the ruby held, as saved.
		Assert.Equal("level ROOM_A\ntrue\nRGBA(0.500, 0.500, 0.500, 0.500)\nRGBA(0.500, 0.500, 0.500, 0.133)\nfalse\nlevel GAME_OVER\ntime to go!\n"
			+ "level ROOM_A\ntrue\nRuby\n", shown);
	}

	/// <summary>
	/// ROOM_A's teleporter is at (5,2,0) and ROOM_B's at (-4,2,3). Krat steps to (-4,2,0) for 30
	/// frames before going back onto (-4,2,3), so that he enters ROOM_B's trigger afresh.
	/// </summary>
	[Fact]
	public void KratTeleportsAwayAndBackToFindTheGuardHeKilledHisBloodAndTheChargerHeUsed()
	{
		// Krat, his dose of poison spent, kills Ali and fills up at the second charger
		string shown = Play(Act("(8,2,0)", "UpArrow") + "set Krat.KratSpriteManager.attack.poisonAttacks 0\n" + Act("(-6,2,-6)", "LeftArrow")
			+ "set Krat.Transform.position (5,2,0)\nframes 200\nprint Krat.Transform.position\n"
			+ "print Krat.KratSpriteManager.facing\nset Krat.Transform.position (-4,2,0)\nframes 30\nset Krat.Transform.position (-4,2,3)\nframes 200\nprint Krat.Transform.position\n"
			+ "print Ali.GameObject.activeSelf\nprint \"BloodPrefab(Clone)\".Transform.position\nprint Charger.PoisonCharger.poisonDoses\nprint Charger2.PoisonCharger.poisonDoses\n");
		// Ali's kill is reported, then Krat arrives in ROOM_B at its teleporter facing Left. Back
		// in ROOM_A at (5,2,0), Ali is inactive, the blood lies at (8,1,3), and only Charger2 is
		// at 0 doses.
		Assert.Equal("level ROOM_A\nAll dead: 1\nJackal dead: 0\nachievement ACH_SLAYER\nlevel ROOM_B\n(-4.0, 2.0, 3.0)\nLeft\nlevel ROOM_A\n"
			+ "Ali is dead! Destroying GameObject...\nAli is dead! Destroying GameObject...\n(5.0, 2.0, 0.0)\nfalse\n(8.0, 1.0, 3.0)\n1\n0\n", shown);
	}

	/// <summary>
	/// The lever is pulled in ROOM_A, then ROOM_B is loaded to see its ChangeList targets.
	/// </summary>
	[Fact]
	public void TheLeversChangersCarryTheirMessagesToTheRoomTheyName()
	{
		// the second changer keeps ("dontChange") the first one's message for the statue and disables the gate
		string shown = Play(Act("(0,2,0)", "UpArrow") + World.GoTo("ROOM_B") + "frames 5\nprint Statue.GameObject.activeSelf\nprint Gate.GameObject.activeSelf\n");
		// The Statue, inactive in ROOM_B's scene, is enabled, and the Gate is disabled.
		Assert.Equal("level ROOM_A\nlevel ROOM_B\ntrue\nfalse\n", shown);
	}

	/// <summary>
	/// Keep is a trigger at (6,2,0) with DontDestroyOnLoad.
	/// </summary>
	[Fact]
	public void AnObjectKeptThroughLevelLoadsGoesOnceKratWalksIntoIt()
	{
		// Prints whether Keep is active.
		string keep = "print Keep.GameObject.activeSelf\n";
		// Keep is checked in ROOM2, an empty scene, then Krat is moved onto it.
		string shown = World.Play(World.Trigger("Keep", "(6,2,0)", "DontDestroyOnLoad"), "frames 5\n" + World.GoTo("ROOM2") + "frames 5\n" + keep
			+ "set Krat.Transform.position (6,2,0)\nframes 5\n" + keep, new() { ["ROOM2.scene"] = "" });
		// Keep survives the load into ROOM2 and is gone after Krat walks into it, so the script no
		// longer finds it.
		Assert.Equal("level ROOM\nlevel ROOM2\ntrue\nerror: unknown object Keep\n", shown);
	}

	/// <summary>
	/// The same step runs twice: once with Krat as he starts and once after currDirt is set to 25.
	/// </summary>
	[Fact]
	public void TheOryxEyeSetsOffTheRoomsChangersOnlyWhenKratIsDirty()
	{
		// the eye tells the SameRoomChanger, which tells a ChildrenMensager's children: a delayer, a layer changer, the OverLord's messenger
		string room = World.Trigger("Eye", "(4,2,0)", "OryxEye") + World.Scene("""
Kids ChildrenMensager
	Delayer MessageDelayer
	Layer ChangeLayer
	Messenger OverLordMessenger
Hidden
call Hidden.GameObject.SetActive false
SameRoomChanger SameRoomChanger
SameRoomChanger.SameRoomChanger.targetList[0]: target=@Kids message="M_Activate"
Eye.OryxEye: sameRoomChangerToMessage=@SameRoomChanger
Delayer.MessageDelayer: objectToSendMessage=@Hidden delay=0.5 messageToSend="enable"
Layer.ChangeLayer.layerChangeList[0]: objectToChangeLayer=@Hidden layerToChange=8
Messenger.OverLordMessenger: messagesToOverlord=["M_EndCutscene"]
""");
		// Krat stands on the eye for 40 frames, which is longer than the delayer's 0.5 s. He is
		// then moved away so that the second step enters the trigger again.
		string step = "set Krat.Transform.position (4,2,0)\nframes 40\nprint Hidden.GameObject.activeSelf\nprint Hidden.GameObject.layer\n"
			+ "print OverLord.GameManager2.isCutsceneOver\nset Krat.Transform.position (0,2,0)\nframes 5\n";
		// currDirt is set to 25 between the two steps.
		string shown = World.Play(room, "frames 5\n" + step + "set Krat.KratSpriteManager.currDirt 25\n" + step);
		// Nothing changes on the first step. On the second, Hidden is enabled and moved to layer
		// 8, and the cutscene is over.
		Assert.Equal("level ROOM\nfalse\n0\nfalse\ntrue\n8\ntrue\n", shown);
	}
}
