using System.Collections.Generic;
using System.Linq;
using Xunit;

// Room mechanisms: PuzzleSom's plates, A3R9's chains, spikes, the alchemic door.
public class MechanismTests
{
	// What lasts the game (OverLord) and Krat, enough for him to act and to die; GameManager2 then loads ROOM.
	const string Boot = @"object OverLord
object GUARDSMANAGER OverLord
add GUARDSMANAGER GuardsManager
set GUARDSMANAGER.GuardsManager.enabled false
object SteamStats OverLord
add SteamStats SteamStats
object Effect OverLord
add Effect BloomAndLensFlares
object Volume OverLord
set Volume.GameObject.tag ""VolumeManager""
add Volume VolumeManager
object AudioListener OverLord
add AudioListener ManagaAudioListener
object PAUSEMANAGER OverLord
add PAUSEMANAGER PauseManager
set PAUSEMANAGER.PauseManager.enabled false
object MenuInGame OverLord
add MenuInGame MenuInGame
set MenuInGame.MenuInGame.enabled false
object MapInGame OverLord
add MapInGame MapInGame
set MapInGame.MapInGame.enabled false
set MapInGame.MapInGame.menuInGameReference @MenuInGame.MenuInGame
object CameraSet OverLord
add CameraSet CameraController
set CameraSet.CameraController.enabled false
object GameOver CameraSet
add GameOver Camera
object Input OverLord
add Input InputController
object Krat OverLord
set Krat.GameObject.tag ""Player""
add Krat CharacterController CharacterMotor PlatformInputController fixYPosition PackedSprite AudioSource KratEmittedSound KratSpriteManager
set Krat.KratEmittedSound.audioSource @Krat.AudioSource
set Krat.KratSpriteManager.enabled false
set Krat.KratSpriteManager.deathConfigs.pauseManager @PAUSEMANAGER.PauseManager
set Krat.KratSpriteManager.deathConfigs.closeCameraSetReference @CameraSet.CameraController
set Krat.KratSpriteManager.deathConfigs.managaAudioListener @AudioListener.ManagaAudioListener
set Krat.KratSpriteManager.deathConfigs.textCamera @GameOver
set Krat.KratSpriteManager.deathConfigs.wallCamera @GameOver
set Krat.KratSpriteManager.deathConfigs.capsCamera @GameOver
set Krat.KratSpriteManager.deathConfigs.wallInutilCamera @GameOver
object Dirt Krat
add Dirt KratDirtFeedback
object DirtSprite Dirt
add DirtSprite MeshRenderer PackedSprite
set Dirt.KratDirtFeedback.One @DirtSprite
set Dirt.KratDirtFeedback.Two @DirtSprite
set Dirt.KratDirtFeedback.Three @DirtSprite
set Dirt.KratDirtFeedback.Four @DirtSprite
set Dirt.KratDirtFeedback.Visible @DirtSprite
set Krat.KratSpriteManager.nivelDeSujeira @Dirt.KratDirtFeedback
object KratPureSound Krat
add KratPureSound SphereCollider EmittedSound
object Area Krat
add Area BoxCollider KratAttackArea MeshRenderer AudioSource
set Area.MeshRenderer.material.color rgba(1,1,1,1)
object Thought Krat
set Thought.GameObject.tag ""KratBalloon""
add Krat KratAttackScript
set Krat.KratAttackScript.cubeAttackArea @Area
add OverLord GameManager2
set OverLord.GameManager2.roomToLoad ""ROOM""
set OverLord.GameManager2.managaAudioListener @AudioListener.ManagaAudioListener
";

	static string InRoom(string room, string input)
	{
		return Game.Play(input, "BOOT", new Dictionary<string, string> { ["BOOT.scene"] = Boot, ["ROOM.scene"] = room });
	}

	static string Seven(string text) { return string.Concat(Enumerable.Range(0, 7).Select(i => text.Replace("#", i.ToString()))); }

	static string List(string item) { return "[" + Seven(item + ",").TrimEnd(',') + "]"; }

	[Fact]
	public void KratOnAPlateTogglesItsLightAndSolvesPuzzleSom()
	{
		string scene = "object \"INVESTIGATION MANAGER\"\nadd \"INVESTIGATION MANAGER\" InvestigationManager\n"
			+ "set \"INVESTIGATION MANAGER\".InvestigationManager.a2r15GambitInfos[7].flagState false\n"
			+ "object Krat\nset Krat.GameObject.tag \"Player\"\nadd Krat CharacterController\nset Krat.Transform.position (0,0,-10)\n"
			+ "object Puzzle\ncall Puzzle.GameObject.SetActive false\nadd Puzzle PuzzleSom\nobject Oryx\nadd Oryx GambitOryx\n"
			+ Seven("object Plate#\nadd Plate# BoxCollider PressurePlate\nset Plate#.BoxCollider.isTrigger true\nset Plate#.Transform.position (#0,0,0)\n"
				+ "set Plate#.PressurePlate.puzzle @Puzzle\nobject Luz#\nobject Som# Oryx\nadd Oryx/Som# AudioSource\n")
			+ "set Puzzle.PuzzleSom.ppList " + List("@Plate#") + "\nset Puzzle.PuzzleSom.luzes " + List("@Luz#") + "\n"
			+ "set Puzzle.PuzzleSom.initStates [false, true, false, false, false, false, false]\n"
			+ "set Puzzle.PuzzleSom.solution1 [true, true, false, false, false, false, false]\n"
			+ "set Puzzle.PuzzleSom.solution2 [false, false, false, false, false, false, true]\n"
			+ "set Puzzle.PuzzleSom.solution3 [false, false, false, false, false, true, false]\n"
			+ "set Puzzle.PuzzleSom.solution4 [false, false, false, false, true, false, false]\n"
			+ "set Puzzle.PuzzleSom.gambitOryxReference @Oryx\nset Oryx.GambitOryx.oryxSounds " + List("@Oryx/Som#") + "\n"
			+ "call Puzzle.GameObject.SetActive true\nadd Puzzle PuzzleSomController\nset Puzzle.PuzzleSomController.puzzleSomReference @Puzzle.PuzzleSom\n";
		string step = "set Krat.Transform.position (0,0,0)\nframes 3\nprint Luz0.GameObject.activeSelf\n"
			+ "print \"INVESTIGATION MANAGER\".InvestigationManager.a2r15GambitInfos[0].flagState\n";
		string shown = Game.Play("frames 2\nprint Luz1.GameObject.activeSelf\n" + step + "set Krat.Transform.position (0,0,-10)\nframes 3\n" + step,
			"A2_R9b", new Dictionary<string, string> { ["A2_R9b.scene"] = scene });
		Assert.Equal("level A2_R9b\ntrue\ntrue\ntrue\nfalse\nfalse\n", shown);
	}

	[Fact]
	public void RubyOnTheHolderSwapsTheA3R9Chains()
	{
		string scene = "object Holder\nadd Holder MiniObjectHolder\nset Holder.MiniObjectHolder.enabled false\n"
			+ "object Item Holder\nadd Item MeshRenderer\nobject Shadow Holder\nadd Shadow MeshRenderer\n"
			+ "object Glow Holder\nadd Glow MeshRenderer AlphaVariationDeluxe\nset Glow.AlphaVariationDeluxe.minAlpha 0.2\n"
			+ "set Holder.MiniObjectHolder.miniObjectGraphic.item @Item\nset Holder.MiniObjectHolder.miniObjectGraphic.shadow @Shadow\n"
			+ "set Holder.MiniObjectHolder.miniObjectGraphic2.item @Glow\n"
			+ "object Chain1\nadd Chain1 ChainControler\nset Chain1.ChainControler.finalScaleZ 3\nset Chain1.ChainControler.finalLocalPosition (0,0,2)\n"
			+ "object Chain2\nadd Chain2 ChainControler\nset Chain2.ChainControler.finalScaleZ 3\nset Chain2.ChainControler.finalLocalPosition (0,0,2)\n"
			+ "object Puzzle\nadd Puzzle A3_R9_PuzzleController\nset Puzzle.A3_R9_PuzzleController.chain1 @Chain1\n"
			+ "set Puzzle.A3_R9_PuzzleController.chain2 @Chain2\nset Puzzle.A3_R9_PuzzleController.miniObject @Holder\n"
			+ "set Puzzle.A3_R9_PuzzleController.overrideCurve.keys[1].time 1\nset Puzzle.A3_R9_PuzzleController.overrideCurve.keys[1].value 1\n"
			+ "set Puzzle.A3_R9_PuzzleController.overrideScaleTime 1\n";
		string shown = Game.Play("frames 2\ncall Holder.MiniObjectHolder.M_AcquireItem Ruby\nframes 30\n"
			+ "print Chain1.Transform.localScale\nprint Chain1.Transform.localPosition\nprint Holder.MiniObjectHolder.lockActivate\n"
			+ "print Glow.MeshRenderer.material.color\nframes 40\nprint Chain1.Transform.localScale\nprint Chain2.Transform.localScale\n"
			+ "set Holder.MiniObjectHolder.objectThatImHolding empty\nframes 70\nprint Chain1.Transform.localScale\n"
			+ "print Chain2.Transform.localScale\nprint Chain2.Transform.localPosition\nprint Holder.MiniObjectHolder.lockActivate\n",
			"A3_R9", new Dictionary<string, string> { ["A3_R9.scene"] = scene });
		Assert.Equal("level A3_R9\n(1.0, 1.0, 2.0)\n(0.0, 0.0, 1.0)\ntrue\nRGBA(1.000, 1.000, 1.000, 0.600)\n(1.0, 1.0, 3.0)\n(1.0, 1.0, 1.0)\n"
			+ "(1.0, 1.0, 1.0)\n(1.0, 1.0, 3.0)\n(0.0, 0.0, 2.0)\nfalse\n", shown);
	}

	[Fact]
	public void TimedSpikesKillKratOnlyWhileUp()
	{
		string room = "object Spikes\nadd Spikes BoxCollider PackedSprite Spikes SUR19TimedSpikes\nset Spikes.BoxCollider.isTrigger true\n"
			+ "set Spikes.Transform.position (0,2,5)\nset Spikes.SUR19TimedSpikes.spikeArray1 @Spikes\nset Spikes.SUR19TimedSpikes.spikeArrayTimer1 0.2\n";
		string shown = InRoom(room, "set Krat.Transform.position (0,0,5)\nframes 40\nprint Krat.KratSpriteManager.morto\n"
			+ "frames 30\nprint Krat.KratSpriteManager.morto\nframes 100\n");
		Assert.Equal("level BOOT\nlevel ROOM\nfalse\ntrue\nlevel GAME_OVER\n", shown);
	}

	[Fact]
	public void KratsReagentFadesTheAlchemicDoorIllusion()
	{
		string room = "object Door\nset Door.GameObject.tag \"AlchemicDoor\"\nadd Door BoxCollider AudioSource AlchemicDoor\n"
			+ "set Door.BoxCollider.isTrigger true\nset Door.Transform.position (0,2,1)\nobject Chalk Door\nadd Chalk PackedSprite\n"
			+ "set Door.AlchemicDoor.chalkDoor @Chalk.PackedSprite\nobject Boom Door\nadd Boom ParticleEmitter\n"
			+ "set Door.AlchemicDoor.boom @Boom.ParticleEmitter\nset Door.AlchemicDoor.debris @Boom.ParticleEmitter\n"
			+ "set Door.AlchemicDoor.fade @Boom.ParticleEmitter\nset Door.AlchemicDoor.intervals [0.1, 0.1, 0.1, 0.1, 0.1]\n"
			+ "object Vanila Door\nobject Passage Vanila\nadd Passage BoxCollider InnerDoor\nobject Sound Vanila\nadd Sound SphereCollider EmittedSound\n"
			+ "set Door.AlchemicDoor.DoorVanila @Vanila\nobject Wall Door\nadd Wall MeshRenderer\nobject Arch Door\nadd Arch MeshRenderer\n"
			+ "set Door.AlchemicDoor.realObjectsList [@Wall]\nset Door.AlchemicDoor.illusionObjectsList [@Arch]\n";
		string shown = InRoom(room, "set Krat.Transform.position (0,0,3)\nframes 60\nprint Wall.MeshRenderer.material.color\n"
			+ "print Passage.BoxCollider.enabled\nset Krat.KratSpriteManager.objectHolding Alchemic1\npress A\nframes 120\n"
			+ "print Wall.MeshRenderer.material.color\nprint Arch.MeshRenderer.material.color\nprint Passage.BoxCollider.enabled\n"
			+ "frames 200\nprint Wall.MeshRenderer.material.color\nprint Arch.MeshRenderer.material.color\n");
		Assert.Equal("level BOOT\nlevel ROOM\nRGBA(1.000, 1.000, 1.000, 1.000)\nfalse\nRGBA(1.000, 1.000, 1.000, 0.510)\n"
			+ "RGBA(1.000, 1.000, 1.000, 0.490)\ntrue\nRGBA(1.000, 1.000, 1.000, 0.000)\nRGBA(1.000, 1.000, 1.000, 1.000)\n", shown);
	}

	[Fact]
	public void DjinnPalaceTablePulsesAndTheLesserKeyCallsLouderNearby()
	{
		string room = @"object MObjectsInGame
add MObjectsInGame MObjectsInGame
set MObjectsInGame.MObjectsInGame.enabled false
object LIGHTSMANAGER
object Lesser
add Lesser MeshRenderer
set Lesser.MeshRenderer.enabled false
object Silver
object Golden
object SilverLight
add SilverLight Light
object Entrada
object Texts
call Texts.GameObject.SetActive false
add Texts TextManager
object Table
add Table CapsuleCollider MeshRenderer AlphaVariationDeluxe
set Table.AlphaVariationDeluxe.isActive false
set Table.AlphaVariationDeluxe.minAlpha 0.5
object Book
add Book AudioSource SolomonPositionalSound
set Book.Transform.position (0,2,20)
set Book.AudioSource.minDistance 2
set Book.AudioSource.maxDistance 12
object Djinn
add Djinn DjinnCutscene
set Djinn.DjinnCutscene.silverPalace @Silver
set Djinn.DjinnCutscene.goldenPalace @Golden
set Djinn.DjinnCutscene.directionalLightSilver @SilverLight.Light
set Djinn.DjinnCutscene.Entrada @Entrada
set Djinn.DjinnCutscene.bottleText @Texts.TextManager
set Djinn.DjinnCutscene.bottleInvArea @Texts
set Djinn.DjinnCutscene.cutscene1 @Texts.TextManager
set Djinn.DjinnCutscene.cutscene2 @Texts.TextManager
set Djinn.DjinnCutscene.puzzleTable @Table
set Djinn.DjinnCutscene.solomonSoundReference @Book.SolomonPositionalSound
";
		string shown = InRoom(room, "set OverLord.GameManager2.djiinCutsceneLevel 2\nset Krat.Transform.position (0,0,12)\nframes 30\n"
			+ "print Table.MeshRenderer.material.color\nprint Book.AudioSource.volume\nset Krat.Transform.position (0,0,17)\nframes 2\n"
			+ "print Book.AudioSource.volume\nframes 30\nprint Table.MeshRenderer.material.color\n");
		Assert.Equal("level BOOT\nlevel ROOM\nRGBA(1.000, 1.000, 1.000, 0.776)\n0.39999998\n0.9\nRGBA(1.000, 1.000, 1.000, 0.500)\n", shown);
	}
}
