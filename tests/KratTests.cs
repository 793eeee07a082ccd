/*
 * Each test starts a new game in the one shared room, places Krat beside what it tests, waits 70
 * frames, then sends keys and print commands and compares the whole transcript. Most spots put
 * Krat a short way from one object, so a single arrow press turns him to it before A. Printed
 * positions and values hang on frame counts, so changing a wait shifts them.
 */
using Xunit;

// Playing Krat in the world: running and sneaking past a guard, his action, death and the way back to the censer, object
// holders, the poison charger, a lever's key changer. In the room: Ali at his post with a lever beside him, a censer (east),
// two holders (the first with a ruby, the second opens a gate), the poison charger and the second lever (west).
public class KratTests
{
	/// <summary>
	/// Ali is permaBlind, so only noise can alert him, and his patrol point is his own transform
	/// with a 100 s wait, so he holds still. Krat comes back from death at the censer's inner spawn
	/// point: (8,2,8) + (0,0,-2) = (8,2,6). HolderB's activator is set to enable the inactive Gate
	/// for Ruby.
	/// </summary>
	static readonly string Room = World.Scene("""
Emoticon MeshRenderer
GuardAttackArea BoxCollider GuardAttackArea
Ali
Ali.GameObject: tag="Guard"
add Ali CharacterController CharacterMotor BoxCollider AudioSource PackedSprite ZOffsetControl fixYPosition GuardSpriteManager GuardSoundManager Guard
Ali.Guard: permaBlind=true guardName="Ali" attack.cubeAttackArea=@GuardAttackArea emoticons.image=@Emoticon shortLifeSoundPrefab=@BloodPrefab
Ali.Guard.patrol: patrolRoutines[0].patrolPoints[0].transform=@Ali PredefinedActions[0].actions[0].seconds=100
Ali.GuardSoundManager: defaultAudioSource=@Ali.AudioSource waterAudioSource=@Ali.AudioSource listen=["huh"] see=["hey"]
Lever BoxCollider PackedSprite AudioSource Alavanca
Lever.GameObject: tag="Lever"
Lever.Transform: position=(0.5,2,1)
Lever.Alavanca: deactivateTime=0 activationAudioSource=@Lever.AudioSource
Censer CenserSoul
	CenserChild BoxCollider CenserChild
	CenserIn InnerSpawnPoint
Censer.GameObject: tag="CenserSoul"
CenserChild.BoxCollider: isTrigger=true
CenserIn.Transform: localPosition=(0,0,-2)
Censer.Transform: position=(8,2,8)
Gate
call Gate.GameObject.SetActive false
Lever2 BoxCollider PackedSprite AudioSource Alavanca
	KeyMover KeyChanger
Lever2.GameObject: tag="Lever"
Lever2.Transform: position=(10,2,-10)
Lever2.Alavanca: deactivateTime=0 activationAudioSource=@Lever2.AudioSource targetList=[@KeyMover]
KeyMover.KeyChanger: targetKey=Ag destinationRoom="ROOM2" destinationPosition=(1,2,3)
Charger BoxCollider MeshRenderer AudioSource TextManager PoisonCharger
Charger.GameObject: tag="PoisonCharger"
Charger.Transform: position=(-10,2,-10)
Charger.TextManager: dialogScript=file:item.txt
Charger.PoisonCharger: graphicPlane=@Charger audioSource=@Charger.AudioSource textManagerReference=@Charger.TextManager
Charger.PoisonCharger: unusedText=file:item.txt usedText=file:item.txt poisonFull="full" poisonEmpty="empty"
""") + Holder("HolderA", 1, "(-10,2,10)", "Ruby") + Holder("HolderB", 2, "(-10,2,14)", "empty") + World.Scene("""
add HolderB MiniObjectActivator
HolderB.MiniObjectActivator.triggerMessages[0]: miniObjectThatActivate=Ruby isEqualTo=true targetList=[@Gate] messageList=["enable"]
""");

	// Object holder H (its ID) at AT holding ITEM: its graphic, its examine text and icon.
	static string Holder(string h, int id, string at, string item)
	{
		// Holder("HolderA", 1, "(-10,2,10)", "Ruby") gives HolderA with HolderAGlow and
		// HolderAText. The one Glow renderer is used for the item, its shadow and the second
		// graphic, and the Text child is both text manager and investigation area.
		return World.Scene($"""
{h} BoxCollider AudioSource MiniObjectHolder
	{h}Glow MeshRenderer AlphaVariationDeluxe
	{h}Text TextManager InvestigationArea
		{h}Icon MeshRenderer
{h}.GameObject: tag="MiniObjectHolder"
{h}Text.TextManager: dialogScript=file:item.txt
{h}.MiniObjectHolder: ID={id} objectThatImHolding={item} miniObjectGraphic.item=@{h}Glow miniObjectGraphic.shadow=@{h}Glow miniObjectGraphic2.item=@{h}Glow
{h}.MiniObjectHolder: miniObjectTexts.textManager=@{h}Text miniObjectTexts.investigationArea=@{h}Text miniObjectTexts.Ruby=file:item.txt
{h}.Transform: position={at}
""");
	}

	// A new game in the room, Krat at AT once it has faded in, then INPUT.
	static string Play(string at, string input)
	{
		// Krat is placed before the 70 frames, so the fade in ends with him already in place.
		// Every dialog script reads item.txt, and ROOM2 is an empty room to leave to.
		return Game.Play(World.NewGame("ROOM") + World.PoisonHud("Ruby") + $"set GUARDSMANAGER.GuardsManager.guardList.Guards[0].name \"Ali\"\nset Krat.Transform.position {at}\nframes 70\n" + input,
			null, new() { ["ROOM.scene"] = Room, ["ROOM2.scene"] = "", ["item.txt"] = "x", ["GAME_OVER.scene"] = "object Screen\nadd Screen GameOver\n" });
	}

	// Krat sneaks one step left and acts.
	const string SneakAttack = "hold S\npress LeftArrow\nframes 3\npress A\nframes 60\nrelease S\n";

	/// <summary>
	/// Krat's doses left: 0 after a sneak attack, and 1 after death brings back the saved world or
	/// after the charger refills.
	/// </summary>
	const string Dose = "print Krat.KratSpriteManager.attack.poisonAttacks\n";

	/// <summary>
	/// Printed when Ali dies: the kill counts, then the achievement.
	/// </summary>
	const string Killed = "All dead: 1\nJackal dead: 0\nachievement ACH_SLAYER\n";

	[Fact]
	public void AGuardHearsKratRunningButNotSneaking()
	{
		// Krat's steps sideways, their sound and its reach, the source of his steps in water; the camera of stealth
		string steps = World.Scene("""
KratWater AudioSource
add Caps Vignetting Fisheye
Krat.KratEmittedSound: audioSourceWater=@KratWater passoNormalClip=["step"] passoNormalClip[0].length=0.2
Krat.PackedSprite: animations[0].name="Run Side" animations[0].frameCount=8 animations[1].name="Walk Side" animations[1].frameCount=8
KratPureSound.EmittedSound: startRadius=10
CameraSet.CameraController: enabled=true cameraList=[@Caps] AffectedCamera=@Caps FisheyeCamera=@Caps kratSpriteManagerReference=@Krat characterMotorReference=@Krat
""", "Krat");
		string look = "print Krat.Transform.position\nprint Ali.Guard.currentState\nprint Caps.Camera.orthographicSize\n";
		string shown = Play("(9,2,0)", steps + "hold S LeftArrow\nframes 60\n" + look + "release S\nframes 30\n" + look);
		// Sneaking for 60 frames covers 2.2 (9 to 6.8) unheard. With S released he runs 3.4 in 30
		// frames, and Ali hears him (HUH1). The camera's size is 39.999 while sneaking and
		// 20.08425 while running.
		Assert.Equal("level ROOM\n(6.8, 2.0, 0.0)\nPatrol\n39.999\n(3.4, 2.0, 0.0)\nHUH1\n20.08425\n", shown);
	}

	// The camera of stealth (CameraController) when Krat stops: its blur eases back to idle, up after sneaking, down after running.
	[Fact]
	public void WhenKratStopsTheCamerasBlurEasesBackToIdle()
	{
		string camera = World.Scene("""
add Caps Vignetting Fisheye
CameraSet.CameraController: enabled=true cameraList=[@Caps] AffectedCamera=@Caps FisheyeCamera=@Caps kratSpriteManagerReference=@Krat characterMotorReference=@Krat
""");
		const string Stop = "frames 60\nrelease S LeftArrow\nframes 2\nprint Caps.Vignetting.blur\nframes 60\nprint Caps.Vignetting.blur\n";
		string shown = Play("(9,2,0)", camera + "hold S LeftArrow\n" + Stop + "hold LeftArrow\n" + Stop);
		// The blur is read 2 frames after stopping and again 60 frames later. After sneaking it
		// rises from 0.31 to the idle 0.51; after running it falls from 0.9030938 to 0.51.
		Assert.Equal("level ROOM\n0.31\n0.51\n0.9030938\n0.51\n", shown);
	}

	[Fact]
	public void KratsSneakingActionPoisonsTheGuardBeforeTheLeverBesideHim()
	{
		// One sneaking step left from x 3.5 reaches Ali, and A poisons him rather than pulling the
		// lever at x 0.5.
		string shown = Play("(3.5,2,0)", SneakAttack + "print Ali.Guard.currentState\nprint Lever.Alavanca.isActive\n" + Dose + "print OverLord.GameManager2.currentRoom.bloodstains\n");
		// Ali dies, the lever stays off, the dose is spent and no bloodstain is left.
		Assert.Equal("level ROOM\n" + Killed + "Die\nfalse\n0\n[]\n", shown);
	}

	[Fact]
	public void AfterDeathKratIsBackAtTheCenserWithTheWorldAsSaved()
	{
		// he walks into the censer, poisons Ali and dies
		string shown = Play("(8,2,5)", "hold UpArrow\nframes 20\nrelease UpArrow\nset Krat.Transform.position (3.5,2,0)\n" + SneakAttack + "call Krat.KratSpriteManager.activateMessage 0\n"
			+ "frames 400\nprint Krat.Transform.position\nprint Ali.Guard.currentState\n" + Dose + "hold RightArrow\nframes 30\nprint Krat.Transform.position\n");
		// Krat is back at (8,2,6) with Ali on patrol and his dose restored. Running right for 30
		// frames moves him 3.4, as in the hearing test.
		Assert.Equal("level ROOM\n" + Killed + "level GAME_OVER\ntime to go!\nlevel ROOM\n(8.0, 2.0, 6.0)\nPatrol\n1\n(11.4, 2.0, 6.0)\n", shown);
	}

	[Fact]
	public void KratTakesTheRubyFromAHolderAndPuttingItOnTheOtherOpensTheGate()
	{
		string look = "print Krat.KratSpriteManager.objectHolding\nprint HolderA.MiniObjectHolder.objectThatImHolding\nprint MiniObjectRuby.GameObject.activeSelf\nprint Gate.GameObject.activeSelf\n";
		// Krat at z 12 sits between HolderA (z 10) and HolderB (z 14), so DownArrow faces the
		// first and UpArrow the second.
		string shown = Play("(-10,2,12)", "press DownArrow\nframes 3\npress A\nframes 90\n" + look + "press UpArrow\nframes 3\npress A\nframes 90\n" + look);
		// The Ruby goes to Krat, then onto HolderB, which turns the Gate on; HolderA stays empty.
		Assert.Equal("level ROOM\nRuby\nempty\ntrue\nfalse\nempty\nempty\nfalse\ntrue\n", shown);
	}

	[Fact]
	public void TheLesserKeyPutOnAHolderShowsItsOwnLookAndText()
	{
		// the key's look KeyGlow, its text "key" (the ruby's text is "item")
		string key = World.Scene("HolderA.MiniObjectHolder: miniObjectGraphic2.LesserKey=\"KeyGlow\" miniObjectTexts.LesserKey=file:item.txt miniObjectTexts.LesserKey.name=\"key\"");
		string shown = Play("(-10,2,12)", key + "set Krat.KratSpriteManager.objectHolding LesserKey\npress DownArrow\nframes 3\npress A\nframes 90\n"
			+ "print HolderA.MiniObjectHolder.objectThatImHolding\nprint HolderAGlow.MeshRenderer.material\nprint HolderAText.TextManager.dialogScript\n");
		Assert.Equal("level ROOM\nLesserKey\nKeyGlow\nkey\n", shown);
	}

	[Fact]
	public void ThePoisonChargerRefillsKratsSpentDoseOnceAndStaysEmpty()
	{
		string look = Dose + "print poison0101.GameObject.activeSelf\nprint Charger.MeshRenderer.material.mainTexture\n";
		// The charger is 2.5 to the west, so LeftArrow faces it. Going to ROOM2 and back reloads
		// ROOM before poisonDoses is read.
		string shown = Play("(-7.5,2,-10)", "set Krat.KratSpriteManager.attack.poisonAttacks 0\nframes 10\n" + look + "press LeftArrow\nframes 3\npress A\nframes 90\n" + look
			+ World.GoTo("ROOM2") + "frames 5\n" + World.GoTo("ROOM") + "frames 5\nprint Charger.PoisonCharger.poisonDoses\n");
		// The dose goes from 0 to 1 and the charger shows empty; after the reload the charger
		// still has 0 doses.
		Assert.Equal("level ROOM\n0\nfalse\nfull\n1\ntrue\nempty\nlevel ROOM2\nlevel ROOM\n0\n", shown);
	}

	[Fact]
	public void ALeversKeyChangerPutsTheSilverKeyInAnotherRoom()
	{
		// Lever2 is 2.5 to the south, so DownArrow faces it; the key is looked for once Krat
		// enters ROOM2.
		string shown = Play("(10,2,-7.5)", "press DownArrow\nframes 3\npress A\nframes 90\n" + World.GoTo("ROOM2") + "frames 5\nprint \"KeyPrefab(Clone)\".DoorKey.type\n"
			+ "print \"KeyPrefab(Clone)\".Transform.position\n");
		Assert.Equal("level ROOM\nlevel ROOM2\nAg\n(1.0, 2.0, 3.0)\n", shown);
	}

	[Fact]
	public void AKeyChangerWithAGuardPutsTheKeyWithThatGuard()
	{
		string shown = Play("(10,2,-7.5)", "set KeyMover.KeyChanger.destinationRoom \"ROOM\"\nset KeyMover.KeyChanger.destinationGuardID 0\npress DownArrow\nframes 3\npress A\nframes 90\n"
			+ World.GoTo("ROOM2") + "frames 5\n" + World.GoTo("ROOM") + "frames 5\nprint Ali.Guard.keyThatImHolding\nprint \"KeyPrefab(Clone)\".Transform.position\n");
		// Ali holds the key (Play names the first guard of the list Ali), and the key object sits
		// at (0,0,0), not at the changer's destinationPosition.
		Assert.Equal("level ROOM\nlevel ROOM2\nlevel ROOM\nKeyPrefab(Clone)\n(0.0, 0.0, 0.0)\n", shown);
	}
}
