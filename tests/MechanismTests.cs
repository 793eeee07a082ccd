/*
 * Each test builds a room from scene commands, runs the Player on it and compares the full printed
 * transcript, reading state only through print after fixed frame counts. Most tests go through
 * World.Play. The chain test calls Game.Play directly with just its own A3_R9 scene and hands the
 * item over by calling M_AcquireItem.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// Room mechanisms: PuzzleSom's plates, A3R9's chains, spikes, the alchemic door, the djinn palace.
public class MechanismTests
{
	static string Seven(string item) { return "[" + World.Each("0 1 2 3 4 5 6", item + ",").TrimEnd(',') + "]"; }

	[Fact]
	public void KratOnAPlateTogglesItsLightAndSolvesPuzzleSom()
	{
		// Puzzle stays inactive while its plates, lights, solutions and controller are set, and is
		// switched on only after that, so it starts with them in place.
		string room = World.Scene("""
Puzzle
call Puzzle.GameObject.SetActive false
add Puzzle PuzzleSom
Oryx GambitOryx
""") + World.Each("0 1 2 3 4 5 6", World.Trigger("Plate{0}", "({0}0,2,0)", "PressurePlate")
				+ "set Plate{0}.PressurePlate.puzzle @Puzzle\nobject Luz{0}\nobject Som{0} Oryx\nadd Oryx/Som{0} AudioSource\n") + World.Scene($"""
Puzzle.PuzzleSom: ppList={Seven("@Plate{0}")} luzes={Seven("@Luz{0}")} gambitOryxReference=@Oryx
Puzzle.PuzzleSom: initStates=[false,true,false,false,false,false,false] solution1=[true,true,false,false,false,false,false]
Puzzle.PuzzleSom: solution2=[false,false,false,false,false,false,true] solution3=[false,false,false,false,false,true,false]
Puzzle.PuzzleSom: solution4=[false,false,false,false,true,false,false]
Oryx.GambitOryx: oryxSounds={Seven("@Oryx/Som{0}")}
call Puzzle.GameObject.SetActive true
add Puzzle PuzzleSomController
Puzzle.PuzzleSomController: puzzleSomReference=@Puzzle.PuzzleSom
""");
		// One step: Krat moves onto Plate0 at (0,2,0), then its light and the first gambit flag
		// are printed.
		string step = "set Krat.Transform.position (0,2,0)\nframes 3\nprint Luz0.GameObject.activeSelf\nprint \"INVESTIGATION MANAGER\".InvestigationManager.a2r15GambitInfos[0].flagState\n";
		// Flag 7 is cleared first. Krat waits at (0,2,-10), away from the plates, between steps so
		// that each step is a fresh press.
		string shown = World.Play(room, "set \"INVESTIGATION MANAGER\".InvestigationManager.a2r15GambitInfos[7].flagState false\nset Krat.Transform.position (0,2,-10)\n"
			+ "frames 2\nprint Luz1.GameObject.activeSelf\n" + step + "set Krat.Transform.position (0,2,-10)\nframes 3\n" + step, null, "A2_R9b");
		// Plate1 starts lit. The first step lights Plate0, matching solution1 (plates 0 and 1),
		// and sets flag 0; the second step turns Plate0 off, and the flag clears.
		Assert.Equal("level A2_R9b\ntrue\ntrue\ntrue\nfalse\nfalse\n", shown);
	}

	[Fact]
	public void RubyOnTheHolderSwapsTheA3R9Chains()
	{
		// Both chains end at scale z 3 and local position (0,0,2) when fully grown.
		string scene = World.Scene("""
Holder MiniObjectHolder
	Item MeshRenderer
	Shadow MeshRenderer
	Glow MeshRenderer AlphaVariationDeluxe
Holder.MiniObjectHolder: enabled=false miniObjectGraphic.item=@Item miniObjectGraphic.shadow=@Shadow miniObjectGraphic2.item=@Glow
Glow.AlphaVariationDeluxe: minAlpha=0.2
Chain1 ChainControler
Chain2 ChainControler
Chain1.ChainControler: finalScaleZ=3 finalLocalPosition=(0,0,2)
Chain2.ChainControler: finalScaleZ=3 finalLocalPosition=(0,0,2)
Puzzle A3_R9_PuzzleController
Puzzle.A3_R9_PuzzleController: chain1=@Chain1 chain2=@Chain2 miniObject=@Holder overrideScaleTime=1
Puzzle.A3_R9_PuzzleController.overrideCurve.keys[1]: time=1 value=1
""");
		string shown = Game.Play("frames 2\ncall Holder.MiniObjectHolder.M_AcquireItem Ruby\nframes 30\n"
			+ "print Chain1.Transform.localScale\nprint Chain1.Transform.localPosition\nprint Holder.MiniObjectHolder.lockActivate\n"
			+ "print Glow.MeshRenderer.material.color\nframes 40\nprint Chain1.Transform.localScale\nprint Chain2.Transform.localScale\n"
			+ "set Holder.MiniObjectHolder.objectThatImHolding empty\nframes 70\nprint Chain1.Transform.localScale\n"
			+ "print Chain2.Transform.localScale\nprint Chain2.Transform.localPosition\nprint Holder.MiniObjectHolder.lockActivate\n",
			"A3_R9", new Dictionary<string, string> { ["A3_R9.scene"] = scene });
		// Thirty frames after the ruby, Chain1 is halfway, with scale z 2 of 1 to 3 and position z
		// 1 of 0 to 2, and the holder is locked. Forty frames later Chain1 is full and Chain2 is
		// at 1. Emptying the holder swaps them back and unlocks it.
		Assert.Equal("level A3_R9\n(1.0, 1.0, 2.0)\n(0.0, 0.0, 1.0)\ntrue\nRGBA(1.000, 1.000, 1.000, 0.600)\n(1.0, 1.0, 3.0)\n(1.0, 1.0, 1.0)\n"
			+ "(1.0, 1.0, 1.0)\n(1.0, 1.0, 3.0)\n(0.0, 0.0, 2.0)\nfalse\n", shown);
	}

	[Fact]
	public void TimedSpikesKillKratOnlyWhileUp()
	{
		string room = World.Trigger("Spikes", "(0,2,5)", "PackedSprite Spikes SUR19TimedSpikes") + "set Spikes.SUR19TimedSpikes.spikeArray1 @Spikes\nset Spikes.SUR19TimedSpikes.spikeArrayTimer1 0.2\n";
		string shown = World.Play(room, "set Krat.Transform.position (0,0,5)\nframes 40\nprint Krat.KratSpriteManager.morto\nframes 30\nprint Krat.KratSpriteManager.morto\nframes 100\n");
		// Krat on the spikes is still alive at frame 40 and dead by frame 70, and GAME_OVER
		// follows.
		Assert.Equal("level ROOM\nfalse\ntrue\nlevel GAME_OVER\n", shown);
	}

	[Fact]
	public void AJammedTimedLeverStaysOnAndKratThinksItStuckOnlyOnce()
	{
		// its time runs out after a second; Krat's thought of the jam lasts a second
		string room = World.Scene("""
Lever PackedSprite AudioSource Alavanca
	Tictac AudioSource
Lever.GameObject: tag="Lever"
Lever.Alavanca: deactivateTime=1 cantDeactivate=true activationAudioSource=@Tictac tictacAudioSource=@Tictac
""");
		string shown = World.Play(room, World.Scene("Thought.KratBalloonSpriteThought: thoughtList[0].name=\"LeverStuck\" thoughtList[0].txt=file:stuck.txt thoughtList[0].enable=true")
			+ "frames 70\ncall Lever.Alavanca.activateMessage\nframes 90\nprint Thought.TextMesh.text\nframes 130\nprint Thought.TextMesh.text\nprint Lever.Alavanca.isActive\n",
			new() { ["stuck.txt"] = "@ 1000 1\nIt is stuck.\n" });
		// The thought is read 90 frames after the lever is pulled and again 130 frames later, by
		// which time it is blank and the jammed lever is still active.
		Assert.Equal("level ROOM\nIt is stuck.\n \ntrue\n", shown);
	}

	[Fact]
	public void KratsReagentFadesTheAlchemicDoorIllusion()
	{
		// the wall it really is and the arch it shows, and the passage of its door
		string room = World.Scene("Vanila\n\tPassage BoxCollider InnerDoor\n\tSound SphereCollider EmittedSound") + World.AlchemicDoor("Door", "(0,2,1)", "Vanila")
			+ "object Wall Door\nadd Wall MeshRenderer\nobject Arch Door\nadd Arch MeshRenderer\n"
			+ "set Door.AlchemicDoor.realObjectsList [@Wall]\nset Door.AlchemicDoor.illusionObjectsList [@Arch]\n";
		string shown = World.Play(room, "set Krat.Transform.position (0,0,3)\nframes 60\nprint Wall.MeshRenderer.material.color\n"
			+ "print Passage.BoxCollider.enabled\nset Krat.KratSpriteManager.objectHolding Alchemic1\npress A\nframes 120\n"
			+ "print Wall.MeshRenderer.material.color\nprint Arch.MeshRenderer.material.color\nprint Passage.BoxCollider.enabled\n"
			+ "frames 200\nprint Wall.MeshRenderer.material.color\nprint Arch.MeshRenderer.material.color\n");
		// Before the reagent, the wall is opaque and the passage shut. 120 frames after A, the
		// wall and arch are mid-fade at 0.51 and 0.49, which sum to 1, and the passage is open.
		// 200 frames later the wall is gone and the arch fully shown.
		Assert.Equal("level ROOM\nRGBA(1.000, 1.000, 1.000, 1.000)\nfalse\nRGBA(1.000, 1.000, 1.000, 0.510)\n"
			+ "RGBA(1.000, 1.000, 1.000, 0.490)\ntrue\nRGBA(1.000, 1.000, 1.000, 0.000)\nRGBA(1.000, 1.000, 1.000, 1.000)\n", shown);
	}

	[Fact]
	public void DjinnPalaceTablePulsesAndTheLesserKeyCallsLouderNearby()
	{
		string room = World.Scene("""
LIGHTSMANAGER
Lesser MeshRenderer
Lesser.MeshRenderer: enabled=false
Silver
Golden
SilverLight Light
Entrada
Texts
call Texts.GameObject.SetActive false
add Texts TextManager
Table CapsuleCollider MeshRenderer AlphaVariationDeluxe
Table.AlphaVariationDeluxe: isActive=false minAlpha=0.5
Book AudioSource SolomonPositionalSound
Book.Transform: position=(0,2,20)
Book.AudioSource: minDistance=2 maxDistance=12
Djinn DjinnCutscene
Djinn.DjinnCutscene: silverPalace=@Silver goldenPalace=@Golden directionalLightSilver=@SilverLight.Light Entrada=@Entrada puzzleTable=@Table
Djinn.DjinnCutscene: bottleText=@Texts.TextManager bottleInvArea=@Texts cutscene1=@Texts.TextManager cutscene2=@Texts.TextManager
Djinn.DjinnCutscene: solomonSoundReference=@Book.SolomonPositionalSound
""");
		// djiinCutsceneLevel is set to 2 first, and then Krat is moved to 8 and then 3 from the
		// book along z.
		string shown = World.Play(room, "set OverLord.GameManager2.djiinCutsceneLevel 2\nset Krat.Transform.position (0,0,12)\nframes 30\n"
			+ "print Table.MeshRenderer.material.color\nprint Book.AudioSource.volume\nset Krat.Transform.position (0,0,17)\nframes 2\n"
			+ "print Book.AudioSource.volume\nframes 30\nprint Table.MeshRenderer.material.color\n");
		// The table's alpha reads 0.776 and later 0.5, its minAlpha. The book's volume is 0.4 from
		// 8 away along z and 0.9 from 3 away.
		Assert.Equal("level ROOM\nRGBA(1.000, 1.000, 1.000, 0.776)\n0.39999998\n0.9\nRGBA(1.000, 1.000, 1.000, 0.500)\n", shown);
	}
}
