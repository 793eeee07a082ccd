/*
 * Builds small room scenes for each puzzle or mechanism, plays a script of positions, key presses
 * and calls against them, and compares everything printed. Plates and Steps pair up: plate N is a
 * trigger at x = N·10, z = 20, and Steps moves Krat onto it and back off. DialTable assembles a
 * full dial puzzle from the settings a test passes. AlchemicRoom builds the grid with its box of
 * pipes. IM names the investigation manager, whose puzzle and alchemic entries tests set before
 * Krat acts and read afterwards; every door helper is followed by Gate, so the door starts shut.
 */
using System.Linq;
using Xunit;

// Puzzles and room mechanisms: the dial table, the alchemic grid, the magic fire, the plate puzzles, Lazarus and the pools,
// the mandala, the woods maze, A2R8's dancers.
public class PuzzleTests
{
	/// <summary>
	/// The quotes keep the spaced object name as a single token in the script.
	/// </summary>
	const string IM = "\"INVESTIGATION MANAGER\".InvestigationManager";
	/// <summary>
	/// The instruction canvas and its DialHelp component, put into both the dial and the alchemic
	/// scenes.
	/// </summary>
	const string Help = "PuzzleInstructions Canvas Animator DialHelp\nPuzzleInstructions.DialHelp: helpCanvas=@PuzzleInstructions puzzleHelpAnimator=@PuzzleInstructions\n";
	/// <summary>
	/// Every door built here is forced shut, so a later isOpen true can only come from the puzzle.
	/// </summary>
	const string Gate = "set Gate.Door2.isOpen false\n";

	/// <summary>
	/// Each key gets two frames, so the puzzle reads one press before the next arrives.
	/// </summary>
	static string Keys(string keys) { return World.Each(keys, "press {0}\nframes 2\n"); }

	// Krat steps on each plate N (at (N0,2,20)) and off again
	static string Steps(string plates) { return World.Each(plates, "set Krat.Transform.position ({0}0,2,20)\nframes 2\nset Krat.Transform.position (0,2,-10)\nframes 2\n"); }

	// the PLATES of PUZZLE, and the gate it opens
	static string Plates(string puzzle, string plates)
	{
		// Plate 2, for example, is a trigger at (20,2,20), the same point Steps moves Krat to. The
		// gate leads to R2.
		return World.Each(plates, World.Trigger("Plate{0}", "({0}0,2,20)", "PressurePlate") + "set Plate{0}.PressurePlate.puzzle @" + puzzle + "\n")
			+ World.Door("Gate", 1, "(0,2,-30)", "(0,0,0)", "R2", 0) + Gate;
	}

	// the dial table of Puzzle1 at (0,2,1), its DIALS (3 positions each, from 1) and SETTINGS (of its puzzleSetting), and the gate it opens
	static string DialTable(string dials, string settings)
	{
		// Puzzle1 stays inactive while its dials are added and is turned on last. The
		// SameRoomChanger sends openDoor to Gate. Each dial N gets a RotaryDial D, a mesh M whose
		// second material is the hint, and arrows A; it has 3 positions and starts at 1. The
		// test's settings are appended to puzzleSetting's line.
		return World.Door("Gate", 1, "(30,2,0)", "(0,0,0)", "R2", 0) + Gate + World.Trigger("Table", "(0,2,1)", "PuzzleTable", "PuzzleTable") + World.Scene(Help + $"""
DialSameRoomChanger SameRoomChanger
DialSameRoomChanger.SameRoomChanger.targetList[0]: target=@Gate message="openDoor"
Puzzle1
call Puzzle1.GameObject.SetActive false
add Puzzle1 AudioSource PuzzlePopUp
	Hint GUIText MeshRenderer Camera
Puzzle1.GameObject: tag="PuzzlePopUp"
Puzzle1.PuzzlePopUp: puzzleConfig.puzzleName=Puzzle1 puzzleConfig.puzzleCamera=@Hint puzzleBalloon=@Hint puzzleThough=@Hint puzzleSounds.audioPlayer=@Puzzle1
Puzzle1.PuzzlePopUp: puzzleInstruction=file:i.txt puzzleHelp=file:i.txt puzzleComplete=file:d.txt puzzleSounds.dialRotation=["click"]
Puzzle1.PuzzlePopUp.puzzleSetting: puzzleSolvedGraphic=@Hint isUnlocked=true graphicRotationTime=0.2 {settings}
""") + World.Each(dials, "object D{0} Puzzle1\nadd D{0} RotaryDial\nobject M{0} D{0}\nadd M{0} MeshRenderer\nset M{0}.MeshRenderer.materials [\"a\",\"b\"]\n"
			+ "object A{0} Puzzle1\nadd A{0} MeshRenderer\n" + World.Scene("Puzzle1.PuzzlePopUp.puzzleSetting: dial{0}.dialObject=@D{0} dial{0}.arrowLeft=@A{0} "
			+ "dial{0}.arrowRight=@A{0} dial{0}.totalPositions=3 startCombination.dial{0}=1")) + "call Puzzle1.GameObject.SetActive true\n";
	}

	// Krat at the table opens Puzzle1, its instructions come up
	const string OpenTable = $"set {IM}.puzzleList[0].puzzleName Puzzle1\nframes 2\nset Krat.Transform.position (0,0,3)\nframes 5\npress A\nframes 60\n";

	[Fact]
	public void TheDialTableSolvesOnlyOnTheRightTurnsAndOpensTheRoom()
	{
		// turning dial 1 turns dial 2 too; the answer is 2-2-1
		string room = DialTable("1 2 3", "dial1.rotationUnitsD1=1 dial1.rotationUnitsD2=1 dial2.rotationUnitsD2=1 dial3.rotationUnitsD3=1 finalCombination.dial1=2 "
			+ "finalCombination.dial2=2 finalCombination.dial3=1");
		// The target position of dial 1.
		string dial = "print Puzzle1.PuzzlePopUp.puzzleSetting.dial1.targPosition\n";
		// the instructions, a wrong turn (back: 3-3-1); Cancel puts the dials back; the table again, and the right turns
		string shown = World.Play(room, OpenTable
			+ "print Hint.GUIText.enabled\npress Space\nframes 60\npress Space\nframes 10\npress S\nframes 60\n" + dial + "print Puzzle1.PuzzlePopUp.puzzleSetting.isSolved\n"
			+ "press Escape\nframes 5\nprint Hint.Camera.enabled\n" + dial + "press A\nframes 60\npress A\nframes 60\npress A\nframes 120\nprint Hint.GUIText.text\n"
			+ $"frames 420\nprint {IM}.puzzleList[0].isSolved\nprint Gate.Door2.isOpen\nprint Krat.KratSpriteManager.pauseControl\n",
			new() { ["i.txt"] = "Turn the dials.", ["d.txt"] = "Solved!" });
		// The 3 is dial 1 after the wrong turn: one step back from 1 on three positions wraps to
		// 3. Cancel returns it to 1. The 420 frames let the solved sequence finish: the puzzle is
		// marked solved, the gate opens and Krat's control comes back.
		Assert.Equal("level ROOM\ntrue\n3\nfalse\nfalse\n1\nSolved!\ntrue\ntrue\nfalse\n", shown);
	}

	[Fact]
	public void ClosingAFourDialTableTakesDialFoursHintOff()
	{
		// turning dial 1 back turns dial 4 to its place (3): its hint goes green; Cancel puts it back to 1, and off
		string room = DialTable("1 2 3 4", "numberOfDials=4 dial1.rotationUnitsD4=1 finalCombination.dial4=3 dial4Graphics.selectMat2=rgba(0,1,0,1)");
		// The _TintColor of dial 4's hint material.
		string tint = "call M4.MeshRenderer.materials[1].GetColor \"_TintColor\"\n";
		string shown = World.Play(room, OpenTable + "press Space\nframes 60\npress Space\nframes 10\npress S\nframes 60\n" + tint + "press Escape\nframes 5\npress A\nframes 60\n"
			+ "print Puzzle1.PuzzlePopUp.puzzleSetting.dial4.targPosition\n" + tint, new() { ["i.txt"] = "Turn the dials.", ["d.txt"] = "Solved!" });
		// Green is selectMat2 while dial 4 sits at 3. After Cancel and reopening, dial 4 is at 1
		// and the tint is all zeros.
		Assert.Equal("level ROOM\nRGBA(0.000, 1.000, 0.000, 1.000)\n1\nRGBA(0.000, 0.000, 0.000, 0.000)\n", shown);
	}

	[Fact]
	public void EachDialTurnsToTheAngleOfThePositionItCountsFromWhereItStands()
	{
		// one turn each: four positions two at a time from position 2 (at 90 degrees), seven positions, counter-clockwise from position 3 (at 180)
		const string Dials = "Two=RotaryDial Seven=RotaryDial Back=RotaryDialFoShizzle";
		// Each Dials entry pairs an object with its component, used as {0} and {1}.
		string room = World.Each(Dials, "object {0}\nadd {0} {1}\n") + World.Scene("""
Two.RotaryDial: numberOfPositions=4 dialSteps=2 currentPosition=2
Seven.RotaryDial: numberOfPositions=7
Back.RotaryDialFoShizzle: numberOfPositions=4 currentPosition=3 isClockwise=false
""");
		// Turning starts through isActivated, and 120 frames let each turn finish.
		string shown = Game.Play("frames 2\n" + World.Each(Dials, "set {0}.{1}.isActivated true\n") + "frames 120\n"
			+ World.Each(Dials, "print {0}.{1}.currentPosition\nprint {0}.Transform.eulerAngles\n"), "ROOM", new() { ["ROOM.scene"] = room });
		// The angle is (position − 1) × 360 / positions. Two: 2 + 2 = 4, 3 × 90 = 270. Seven: 1 ×
		// 360/7 ≈ 51.4. Back: 3 − 1 = 2, 1 × 90 = 90.
		Assert.Equal("level ROOM\n4\n(-0.0, 270.0, 0.0)\n2\n(-0.0, 51.4, 0.0)\n2\n(-0.0, 90.0, 0.0)\n", shown);
	}

	// a 5x5 grid and a box of 18 pipes: four straight ones and an elbow (from the north to the east) make recipe E
	static readonly string AlchemicRoom = World.Trigger("Table", "(0,2,1)", "PuzzleTable", "PuzzleTable") + World.Scene(Help + """
Table.PuzzleTable: puzzleName=PuzzleAlch
Node AlchemicNode
Holder AudioSource MiniObjectHolder TextManager InvestigationArea
	Item MeshRenderer AlphaVariationDeluxe
Holder.TextManager: dialogScript=file:leak.txt
Holder.MiniObjectHolder: isAlchemicMiniObjectHolder=true miniObjectGraphic.item=@Item miniObjectGraphic.shadow=@Item miniObjectGraphic2.item=@Item
Holder.MiniObjectHolder: miniObjectTexts.textManager=@Holder miniObjectTexts.investigationArea=@Holder
Box
call Box.GameObject.SetActive false
add Box AlchemicBox
Box.AlchemicBox: node=@Node
"Alchemic Grid"
call "Alchemic Grid".GameObject.SetActive false
add "Alchemic Grid" AudioSource AlchemicSolution AlchemicGrid AlchemicControl
	AlchCam Camera
	HighLight Light
	AlchText GUIText
	Tank
	Pot MeshRenderer
		Soot MeshRenderer
	PotOn MeshRenderer
	Recipe AlchemicSolution
Recipe.AlchemicSolution: E.exists=true
Pot.MeshRenderer: material.color=rgba(0.4,0.3,0.2,1)
PotOn.MeshRenderer: material.color=rgba(0,1,0,1)
"Alchemic Grid".AlchemicGrid: alchemicNode=@Node playerSolution=@"Alchemic Grid" proposedSolution=@Recipe miniObjectHolder=@Holder alchemicResult=Alchemic1
"Alchemic Grid".AlchemicGrid: alchemicSuccessBefore=file:ok.txt alchemicSuccessAfter=file:ok.txt alchemicLeaks=file:leak.txt
"Alchemic Grid".AlchemicControl: alchemicBox=@Box alchemicGrid=@"Alchemic Grid" highLight=@HighLight thoughtBalloon=@AlchText thoughtText=@AlchText
"Alchemic Grid".AlchemicControl: tank4Open=@Tank tank4Closed=@Tank tank5Open=@Tank tank5Closed=@Tank alchPotOff=@Pot alchPotOn=@PotOn alchResult=@Pot
"Alchemic Grid".AlchemicControl: audioSource=@"Alchemic Grid"
""") + World.Each("0 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16 17", "object P{0}\nadd P{0} MeshRenderer AlchemicPipe\nset Box.AlchemicBox.pipeList[{0}] @P{0}\n"
			+ "set P{0}.AlchemicPipe.materialList [\"m\",\"m\",\"m\",\"m\",\"m\",\"m\"]\n") + World.Each("0 1 2 3", "set P{0}.AlchemicPipe.type StraightVertical\n")
			+ "set P4.AlchemicPipe.type ElbowTopRight\ncall Box.GameObject.SetActive true\ncall \"Alchemic Grid\".GameObject.SetActive true\n";

	// the recipe of the first reagent is known
	const string Recipe = $"set {IM}.alchemicFlags[0].alchemicResult Alchemic1\nset {IM}.alchemicFlags[0].hasRecipe true\n";

	[Fact]
	public void TheAlchemicGridGivesTheReagentOnlyForAWatertightRecipe()
	{
		// the straight pipes down the last column (grid 4, 9, 14, 19) leak; the elbow at 24 closes the recipe
		string shown = World.Play(AlchemicRoom, Recipe
			+ "set Krat.Transform.position (0,0,3)\nframes 5\ncall Soot.MeshRenderer.material.GetColor \"_TintColor\"\npress A\nframes 90\npress Space\nframes 10\n"
			+ Keys("A LeftArrow A A LeftArrow DownArrow A A LeftArrow DownArrow DownArrow A A LeftArrow UpArrow UpArrow A Space") + "frames 90\n"
			+ "print AlchText.GUIText.text\nprint Holder.MiniObjectHolder.objectThatImHolding\n" + Keys("Space A LeftArrow UpArrow A Space") + "frames 90\n"
			+ "print AlchText.GUIText.text\npress Space\nframes 480\npress Space\nframes 10\nprint Holder.MiniObjectHolder.objectThatImHolding\n"
			+ $"print {IM}.alchemicFlags[0].isSolved\nprint Krat.KratSpriteManager.pauseControl\n", new() { ["leak.txt"] = "It leaks.", ["ok.txt"] = "It works." });
		// The soot prints the pot's 0.4/0.3/0.2 color. The leaking layout leaves the holder empty.
		// The closed one gives Alchemic1, marks the first alchemic flag solved and returns
		// control.
		Assert.Equal("level ROOM\nRGBA(0.400, 0.300, 0.200, 1.000)\nIt leaks.\nempty\nIt works.\nAlchemic1\ntrue\nfalse\n", shown);
	}

	[Fact]
	public void WithEveryPipeOnTheGridStealthKeepsTheCursorThereAndCancelClosesThePuzzle()
	{
		// the filter's place (17) open: Action takes each pipe from the box and Action puts it on the next empty node
		string shown = World.Play(AlchemicRoom, Recipe + "set Krat.Transform.position (0,0,3)\nframes 5\nset \"Alchemic Grid\".AlchemicControl.blockedTablePosition 99\n"
			+ "press A\nframes 90\npress Space\nframes 10\n" + Keys(string.Concat(Enumerable.Repeat("A A ", 18)) + "S") + "print \"Alchemic Grid\".AlchemicControl.isBrowsingGrid\n"
			+ "press Escape\nframes 5\nprint AlchCam.Camera.enabled\n", new() { ["leak.txt"] = "It leaks.", ["ok.txt"] = "It works." });
		// With every pipe placed, Stealth leaves isBrowsingGrid true, and Cancel turns the grid
		// camera off.
		Assert.Equal("level ROOM\ntrue\nfalse\n", shown);
	}

	[Fact]
	public void OnlyTheSecondReagentPutsOutTheMagicFireForGood()
	{
		// The fire's collider is made solid, so it blocks Krat until the fire is out.
		string room = World.Trigger("Fire", "(0,2,1)", "AudioSource MagicFire", "Activable") + "set Fire.BoxCollider.isTrigger false\n" + World.Scene("""
Flames ParticleEmitter
FireText
Fire.MagicFire: investigationArea=@FireText txtMan1=@FireText txtMan2=@FireText
""", "Fire");
		// Whether the flames emit, whether the collider lets Krat through, and whether the fire's
		// text is shown.
		string fire = "print Flames.ParticleEmitter.emit\nprint Fire.BoxCollider.isTrigger\nprint FireText.GameObject.activeSelf\n";
		// The first reagent, then the second, then the same room is entered again to see the state
		// kept.
		string shown = World.Play(room, "set Krat.Transform.position (0,0,3)\nframes 5\nset Krat.KratSpriteManager.objectHolding Alchemic1\npress A\nframes 80\n" + fire
			+ "set Krat.KratSpriteManager.objectHolding Alchemic2\npress A\nframes 30\n" + fire + "print Krat.KratSpriteManager.objectHolding\n" + World.GoTo("ROOM")
			+ "frames 3\n" + fire);
		// Alchemic1 changes nothing. Alchemic2 stops the flames, makes the collider a trigger,
		// hides the text and uses up the vial. After reloading ROOM the same false/true/false
		// comes back.
		Assert.Equal("level ROOM\ntrue\nfalse\ntrue\nfalse\ntrue\nfalse\nempty\nlevel ROOM\nfalse\ntrue\nfalse\n", shown);
	}

	[Fact]
	public void AWrongPlateStartsTheSequenceOver()
	{
		// Plates 0 to 2 in that order send M_Activate to the gate.
		string room = "object Seq\nadd Seq PuzzleSequenceTest\n" + Plates("Seq", "0 1 2")
			+ World.Scene("Seq.PuzzleSequenceTest: button=[@Plate0,@Plate1,@Plate2] targetToSend=[@Gate] messageToSend=[\"M_Activate\"]");
		// How many plates of the sequence are done.
		string count = "print Seq.PuzzleSequenceTest.count\n";
		// Plate 0, plate 0 again, 0 then 2, and finally 0, 1, 2 in order.
		string shown = World.Play(room, "frames 2\n" + Steps("0") + count + Steps("0") + count + Steps("0 2") + count + "print Gate.Door2.isOpen\n" + Steps("0 1 2")
			+ "print Gate.Door2.isOpen\n");
		// One step counts 1. A repeat of plate 0, or 2 after 0, resets the count to 0. Only the
		// full order opens the gate.
		Assert.Equal("level ROOM\n1\n0\n0\nfalse\ntrue\n", shown);
	}

	[Fact]
	public void TheLitSequenceGoesDarkAfterAWrongOrder()
	{
		// Each plate has a light that starts off and a looping hum. The right order sends
		// M_Commute to the gate.
		string room = "object Seq\nadd Seq PuzzleSequenceElements\n" + Plates("Seq", "0 1 2") + World.Each("0 1 2", "object Light{0}\nadd Light{0} Light AudioSource\n"
			+ "set Light{0}.Light.enabled false\nset Light{0}.AudioSource.clip \"hum\"\nset Light{0}.AudioSource.loop true\n") + World.Scene("Seq.PuzzleSequenceElements: "
			+ "buttons=[@Plate0,@Plate1,@Plate2] lights=[@Light0,@Light1,@Light2] jukeboxes=[@Light0,@Light1,@Light2] targetToSend=[@Gate] messageToSend=[\"M_Commute\"]");
		// Light 1's state and the gate.
		string light = "print Light1.Light.enabled\nprint Light1.AudioSource.isPlaying\nprint Gate.Door2.isOpen\n";
		// plate 0 while the lights go dark counts for nothing; the right order opens the gate once, and it stays open
		string shown = World.Play(room, "frames 2\n" + Steps("1 0") + light + Steps("2 0") + "frames 70\n" + light + Steps("0 1 2") + light + "frames 1\nprint Gate.Door2.isOpen\n");
		// After plates 1 and 0, light 1 is lit and humming and the gate is shut. After 2 and 0 and
		// 70 frames, everything is off. The right order lights it and opens the gate, and it is
		// still open one frame later.
		Assert.Equal("level ROOM\ntrue\ntrue\nfalse\nfalse\nfalse\nfalse\ntrue\ntrue\ntrue\ntrue\n", shown);
	}

	[Fact]
	public void EachPlateTogglesItsNeighboursUntilTheThreePatternsAreFound()
	{
		// the 3x3 lights: the centre plate lights the cross (pattern 1); the corners 0 and 8 then give patterns 2 and 3
		const string nine = "0 1 2 3 4 5 6 7 8";
		// Classic stays inactive until its nine lights, plates and all-off states are set.
		string room = "object Classic\ncall Classic.GameObject.SetActive false\nadd Classic PuzzleClassicTest\n" + Plates("Classic", nine)
			+ World.Each(nine, "object Luz{0}\nset Classic.PuzzleClassicTest.luzes[{0}] @Luz{0}\nset Classic.PuzzleClassicTest.ppList[{0}] @Plate{0}\n"
			+ "set Classic.PuzzleClassicTest.initStates[{0}] false\n") + World.Scene("""
Classic.PuzzleClassicTest: solution1=[false,true,false,true,true,true,false,true,false] solution2=[true,false,false,false,true,true,false,true,false]
Classic.PuzzleClassicTest: solution3=[true,false,false,false,true,false,false,false,true] targetToSend=[@Gate] messageToSend=["M_Activate"]
call Classic.GameObject.SetActive true
""");
		// The light states, light 1, and the gate.
		string state = "print Classic.PuzzleClassicTest.initStates\nprint Luz1.GameObject.activeSelf\nprint Gate.Door2.isOpen\n";
		// The centre plate, the two corners, then the centre again.
		string shown = World.Play(room, "frames 2\n" + Steps("4") + state + Steps("0 8") + state + Steps("4") + state);
		// Plate 4 toggles 4, 1, 3, 5 and 7: the cross, which is solution1. Plate 0 toggles 0, 1
		// and 3, giving solution2. Plate 8 toggles 8, 5 and 7, giving solution3. Light 1 is then
		// off and the gate open.
		string cross = "[false, true, false, true, true, true, false, true, false]\ntrue\nfalse\n", corners = "[true, false, false, false, true, false, false, false, true]\nfalse\ntrue\n";
		// The third state is unchanged by plate 4, so the plates stop toggling once the three
		// patterns are found.
		Assert.Equal("level ROOM\n" + cross + corners + corners, shown);
	}

	[Fact]
	public void OnlyItsOwnVialWakesLazarusAndTheCorridorPoolRunsDry()
	{
		// Lazarus takes only MilkVial. Solved is its text once woken.
		string room = World.Trigger("Lazarus", "(0,2,1)", "AudioSource PackedSprite Lazarus", "Activable") + World.Scene("""
KratCameraPoint
Solved
call Solved.GameObject.SetActive false
Lazarus.Lazarus: miniObjectThatActivates=MilkVial investigationTextSolved=@Solved
""");
		// The corridor pool, with ID 1. Its full-pool text collider starts disabled, and the
		// daydream area has a collider of its own.
		string corridor = World.Scene("""
Pool CorridorPool
	Fountain
	Full BoxCollider TextManager
	Dream BoxCollider
call Fountain.GameObject.SetActive false
Full.TextManager: dialogScript=file:full.txt
Full.BoxCollider: enabled=false
Pool.CorridorPool: poolID=1 fountain=@Fountain caustics=@Fountain invFullPool=@Full txtFullPool=@Full invDevaneio=@Dream txtDevaneio=@Dream
""");
		// Which of the two colliders can be used.
		string pool = "print Full.BoxCollider.enabled\nprint Dream.BoxCollider.enabled\n";
		// the wine vial does nothing here; the milk vial dries the west pool (the camera point has no receiver in src); in the
		// corridor the dry pool's text, once read, gives way to the daydream
		string shown = World.Play(room, "set Krat.Transform.position (0,0,3)\nframes 5\nset Krat.KratSpriteManager.objectHolding WineVial\npress A\nframes 80\n"
			+ "print Krat.KratSpriteManager.objectHolding\nset Krat.KratSpriteManager.objectHolding MilkVial\npress A\nframes 120\nprint Krat.KratSpriteManager.objectHolding\n"
			+ "print Solved.GameObject.activeSelf\n" + World.GoTo("CORRIDOR") + "frames 3\nprint Fountain.GameObject.activeSelf\n" + pool
			+ "call Full.TextManager.M_Activate\nframes 40\npress Space\nframes 40\n" + pool, new() { ["CORRIDOR.scene"] = corridor, ["full.txt"] = "@Krat\nThe pool is dry." });
		// The wine vial stays in Krat's hand. The milk vial is used and shows Solved. In the
		// corridor the fountain is on and only the full-pool text is usable; after reading it,
		// only the daydream is.
		Assert.Equal("level ROOM\nWineVial\nSendMessage M_Activate has no receiver!\nempty\ntrue\nlevel CORRIDOR\ntrue\ntrue\nfalse\nfalse\ntrue\n", shown);
	}

	[Fact]
	public void TheMandalaLeversTurnTheTeleporterAndItStaysTurned()
	{
		// Each lever, A, B and C, has its ID and sends to Mandala. Mandala has four natural and
		// four supernatural rooms and is turned on only once everything is assigned.
		string room = "object Warp\ncall Warp.GameObject.SetActive false\nadd Warp Teleporter\nobject Mandala\ncall Mandala.GameObject.SetActive false\nadd Mandala Mandala\n"
			+ World.Each("0=A 1=B 2=C", "object Lever{1}\nset Lever{1}.GameObject.tag \"Lever\"\nadd Lever{1} AudioSource PackedSprite Alavanca\n"
			+ World.Scene("Lever{1}.Alavanca: ID={0} activationAudioSource=@Lever{1} tictacAudioSource=@Lever{1} targetList=[@Mandala]\n"
			+ "Mandala.Mandala: switch{1}=@Lever{1} naturalList[{0}].roomName=\"N{0}\" supernaturalList[{0}].roomName=\"S{0}\""))
			+ "set Mandala.Mandala.naturalList[3].roomName \"N3\"\nset Mandala.Mandala.supernaturalList[3].roomName \"S3\"\n"
			+ "set Mandala.Mandala.targetTeleport @Warp\ncall Mandala.GameObject.SetActive true\n";
		// four rooms: B turns back (N0 -> N3, the mandala a quarter turned), A on (round to N0), C to the supernatural side; so it is when Krat comes back
		string shown = World.Play(room, "frames 2\nprint Warp.Teleporter.destinationRoom\n" + World.Each("B A C", "call Lever{0}.Alavanca.activateMessage\nframes 40\n"
			+ "print Warp.Teleporter.destinationRoom\nprint Mandala.Transform.eulerAngles\nframes 150\n") + World.GoTo("OTHER") + "frames 3\n" + World.GoTo("ROOM") + "frames 3\nprint Warp.Teleporter.destinationRoom\n",
			new() { ["OTHER.scene"] = "" });
		// Each lever's activateMessage is called directly. The S0 destination is still there after
		// going to OTHER and back.
		Assert.Equal("level ROOM\nN0\nN3\n(-0.0, 90.0, 0.0)\nN0\n(-0.0, 0.0, 0.0)\nS0\n(-0.0, 0.0, 0.0)\nlevel OTHER\nlevel ROOM\nS0\n", shown);
	}

	[Fact]
	public void ARiddleUnsolvedByALoadLooksSolvedAgainOnceSolvedAgain()
	{
		// the riddle's picture kept with the OverLord; its mandala flag lost on the way to the next room, as a load of an older save loses it
		string riddle = World.Scene("Riddle MeshRenderer AlphaVariationDeluxe RiddleController\nRiddle.MeshRenderer: material=\"Unsolved\"\n"
			+ "Riddle.RiddleController: riddleToCheck=\"TWIN\" materialSolved=\"Solved\"", "OverLord");
		// The flag to set and the riddle's material to print.
		string flag = $"set {IM}.mandalaInfo[0].flagState ", look = "frames 2\nprint Riddle.MeshRenderer.material\n";
		// True, then false followed by reloading ROOM, then true again.
		string shown = World.Play("", riddle + $"set {IM}.mandalaInfo[0].flagName \"TWIN\"\n" + flag + "true\n" + look + flag + "false\n" + World.GoTo("ROOM") + look + flag
			+ "true\n" + look);
		// Solved, Unsolved after the reload, and Solved again.
		Assert.Equal("level ROOM\nSolved\nlevel ROOM\nUnsolved\nSolved\n", shown);
	}

	[Fact]
	public void TheWoodsLetKratOnOnlyAlongThePathAndAWrongTurnLosesHim()
	{
		// the rooms 10 apart from room 0 at the origin: 1 east of 0, 2 north of 1, 3 east of 2...
		string room = "object Fake\nobject Woods\ncall Woods.GameObject.SetActive false\nadd Woods SU_WOODS_Controller_2_Test\n"
			+ World.Each("0 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15", "object Room{0}\nobject MarbleDjinn Room{0}\nset Woods.SU_WOODS_Controller_2_Test.normalRoomList[{0}] @Room{0}\n")
			+ World.Scene("Woods.SU_WOODS_Controller_2_Test: roomFakeReference=@Fake marbleDjinnWidth=10 marbleDjinnHeight=10\ncall Woods.GameObject.SetActive true");
		// One frame, then the current room number.
		string room1 = "frames 1\nprint Woods.SU_WOODS_Controller_2_Test.currRoom\n";
		// east to 1, north to 2, then west (the path goes on east): lost, and back in room 0
		string shown = World.Play(room, "frames 2\n" + World.Each("(6,2,0) (10,2,6) (4,2,10)", "set Krat.Transform.position {0}\n" + room1) + room1
			+ "print Krat.Transform.position\n");
		// (6,2,0) reaches room 1 and (10,2,6) room 2. (4,2,10) turns west off the path: currRoom
		// is −1, then 0 a frame later, with Krat at (4,2,0).
		Assert.Equal("level ROOM\n1\n2\n-1\n0\n(4.0, 2.0, 0.0)\n", shown);
	}

	[Fact]
	public void TheFirstWoodsMakeTheClearingsAroundKratAndHeWalksIntoTheNextOne()
	{
		// the reference clearings, each with its trigger; the copies go 20 apart around clearing 0 at the origin
		const string W = "\"#SU_WOODS_CONTROLLER\".SU_WOODS_Controller";
		// Sixteen reference clearings, each with a trigger child T, in a 20 by 20 grid.
		string room = $"object \"#SU_WOODS_CONTROLLER\"\nadd \"#SU_WOODS_CONTROLLER\" SU_WOODS_Controller\nset {W}.roomWidth 20\nset {W}.roomHeight 20\n"
			+ World.Each("0 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15", "object R{0}\nobject T R{0}\nadd R{0}/T BoxCollider SU_WOODS_ChangeRoomsTrigger\n"
			+ "set R{0}/T.BoxCollider.isTrigger true\nset " + W + ".roomReference[{0}] @R{0}\n");
		// Krat starts near the origin, then stands one room width east.
		string shown = World.Play(room, $"set Krat.Transform.position (0,0,-8)\nframes 2\nset Krat.Transform.position (20,0,0)\nframes 3\nprint {W}.currentRoom.type\nprint {W}.currentRoom.roomCenter\n");
		// The clearing entered is of type 1, centred at (20,0,0), one roomWidth east of the
		// origin.
		Assert.Equal("level ROOM\n1\n(20.0, 0.0, 0.0)\n", shown);
	}

	[Fact]
	public void TheDancersTextFollowsWhatKratDidToThem()
	{
		// Default, Startled, One and All are the texts the controller switches between.
		const string texts = "Default Startled One All";
		// Each text starts disabled. Default is then enabled and both dancers' Guard components
		// are turned off, so only the states set by the test change them.
		string room = World.Each(texts, "object {0}\nadd {0} BoxCollider TextManager\nset {0}.TextManager.dialogScript file:t.txt\nset {0}.BoxCollider.enabled false\n")
			+ World.Scene("""
Default.BoxCollider: enabled=true
Dancer1 Guard
Dancer2 Guard
Dancer1.Guard: enabled=false
Dancer2.Guard: enabled=false
A2R8 A2R8Controller
A2R8.A2R8Controller: defaultText=@Default startledText=@Startled killedOneText=@One killedAllText=@All mocinhasDancerers=[@Dancer1,@Dancer2]
""");
		// Two frames, then whether each text is enabled, in the order of texts.
		string on = "frames 2\n" + World.Each(texts, "print {0}.BoxCollider.enabled\n");
		// No change first, then Dancer2 afraid, then Dancer1 killed, then both killed.
		string shown = World.Play(room, on + "set Dancer2.Guard.currentState Afraid\n" + on + "set Dancer1.Guard.currentState Die\n" + on
			+ "set Dancer2.Guard.currentState Die\n" + on, new() { ["t.txt"] = "@Krat\nThey dance." });
		// Each block of four has exactly one true, moving from Default to Startled, then One, then
		// All.
		Assert.Equal("level ROOM\n" + "true\nfalse\nfalse\nfalse\nfalse\ntrue\nfalse\nfalse\nfalse\nfalse\ntrue\nfalse\nfalse\nfalse\nfalse\ntrue\n", shown);
	}
}
