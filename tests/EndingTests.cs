/*
 * Tests of the game's ending: room texts are built from scene lines (objects, components, field
 * settings, calls), then World.Play or Game.Play runs a script of frames, key presses, sets, calls
 * and prints, and the printed transcript is compared with an expected one. Shown flattens a
 * transcript into one space-separated line and drops chatter, so most assertions compare only
 * printed values, level loads and achievements. The room strings are static and shared between
 * tests. ContractRoom is extended by one test, and Ambience is appended to FinalRoom and replayed
 * on its own by the ambience test.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The end of the game: the djinn's and the contract's cutscenes, the endings and credits, sound and ambience, the developer tools.
public class EndingTests
{
	// The djinn's room: the bottle Krat examines starts the cutscene, whose lines the djinn's balloon turns into the djinn's
	// and the bottle's acts; the Lesser Key of Solomon (a book) is registered in the journal when read.
	static readonly string DjinnRoom = World.Trigger("BottleText", "(0,2,-2)", "TextManager", "txtManager") + World.Trigger("Cutscene1", "(0,2,-2)", "TextManager", "txtManager")
		+ World.Scene("""
call Cutscene1.GameObject.SetActive false
BottleText.TextManager: dialogScript=file:bottle.txt
Cutscene1.TextManager: dialogScript=file:cut1.txt
LIGHTSMANAGER
Lesser MeshRenderer
Lesser.MeshRenderer: enabled=false
Silver
Golden
	GoldWall MeshRenderer
SilverLight Light
Entrada
Sword
Barrier
Portas SameRoomChanger
Portas.SameRoomChanger.targetList[0]: target=@Barrier message="disable"
Lightnings AudioSource LightningsManager
Lightnings.LightningsManager: djinnMedievalSounds=[null,null,null]
Bottle AudioSource PackedSprite DjiinBottle
	"Ruby light" Light
Table CapsuleCollider MeshRenderer AlphaVariationDeluxe
Book MeshRenderer AlphaVariationDeluxe AudioSource SolomonPositionalSound
	BookText BoxCollider TextManager PopUpTrigger
Book.Transform: position=(0,2,20)
BookText.GameObject: tag="txtManager"
BookText.BoxCollider: isTrigger=true
BookText.TextManager: dialogScript=file:book.txt
BookText.PopUpTrigger: popName="The Lesser Key of Solomon"
Cutscene2 TextManager
call Cutscene2.GameObject.SetActive false
Djinn MeshRenderer PackedSprite Djiin
Djinn.PackedSprite.animations[0]: name="GetOut" frameCount=20
DjinnTalk AudioSource PackedSprite TextMesh NPCBalloonSpriteTalk
DjinnTalk.NPCBalloonSpriteTalk: referenceName="Djinn" text3D=@DjinnTalk.TextMesh FalaNPCAudioclip=[null]
Scene DjinnCutscene
Djinn.Djiin: hugeSword=@Sword smokePoint=@Sword djinnCutsceneReference=@Scene
Scene.DjinnCutscene: bottleText=@BottleText bottleInvArea=@Entrada cutscene1=@Cutscene1 cutscene2=@Cutscene2 djinn=@Djinn djinnPositions=[(0,0,0)] djinnMoveSpeed=[1]
Scene.DjinnCutscene: lesserKeyOfSalomon=@Book silverPalace=@Silver goldenPalace=@Golden palaceFadeTime=1 directionalLightSilver=@SilverLight directionalFaridFlick=@Entrada
Scene.DjinnCutscene: puzzleTable=@Table timeToGoText=@Lesser djinnBootle=@Bottle portas=@Portas Entrada=@Entrada hugeSword=@Sword
Scene.DjinnCutscene: lightningsManagerReference=@Lightnings lightningsManager2=@Lightnings solomonSoundReference=@Book
Scene.DjinnCutscene.palaceFadeCurve.keys[1]: time=1 value=1
""" + "\n" + World.Each("0=OPEN=Bottle=Open 1=SPAWN=Djinn=Spawn 2=GETOUT=Djinn=GetOut 3=PALACE=Scene=ChangePalace",
			"DjinnTalk.NPCBalloonSpriteTalk.messageUpwardsList[{0}]: name=\"{1}\" target=@{2} message=\"{3}\"\n"));

	// Lines printed, one a space.
	static string Shown(string output)
	{
		// Empty lines are dropped, so a trailing newline adds nothing. Lines starting with
		// "Thought:" or "KratTalk:", and any containing " dead: ", are left out. For example,
		// "level ROOM\nThought: hm\n2\n" becomes "level ROOM 2".
		return string.Join(" ", output.Split('\n').Where(l => l != "" && !l.StartsWith("Thought:") && !l.StartsWith("KratTalk:") && !l.Contains(" dead: ")));
	}

	/// <summary>
	/// The cutscene stage starts at 1. Each pair of Space presses moves it on: to 2, then to 3 with
	/// the palace swapped. Reading the book then gives stage 4, and the room keeps stage 4 after
	/// Krat leaves and comes back.
	/// </summary>
	[Fact]
	public void TheDjinnCutscenePassesItsStagesAndTheRoomKeepsTheLastOne()
	{
		// Each script line of cut1.txt that matches a name on the djinn balloon's
		// messageUpwardsList (OPEN, SPAWN, GETOUT, PALACE) sends that entry's message to its
		// target. The KEY line of book.txt matches the entry the test adds to Krat's own balloon,
		// which sends M_RegisterPopUp to BookText. ROOM_B.scene is empty and is only somewhere to
		// leave to.
		var files = new Dictionary<string, string> { ["bottle.txt"] = "@Krat\nA ruby bottle.\n", ["cut1.txt"] = "@Djinn\nOPEN\nSPAWN\nWho wakes me?\nGETOUT\nPALACE\n",
			["book.txt"] = "@Krat\nThe Lesser Key of Solomon.\nKEY\n", ["ROOM_B.scene"] = "" };
		// Six lines per call: the stage, the active flags of the silver palace, the sword, the
		// barrier and the book, then whether random lightnings run.
		string show = "print OverLord.GameManager2.djiinCutsceneLevel\n" + World.Each("Silver Sword Barrier Book", "print {0}.GameObject.activeSelf\n")
			+ "print Lightnings.LightningsManager.startRandomLightnings\n";
		// Krat is put at (0,0,10), then at (0,0,21), within reach of BookText at the book's
		// (0,2,20), with frames between, before Space opens the book.
		string shown = World.Play(DjinnRoom, "set OverLord.GameManager2.djiinCutsceneLevel 1\nframes 5\n"
			+ "set MObjectsInGame.MObjectsInGame.menuObjectList[0].name \"The Lesser Key of Solomon\"\n"
			+ World.Scene("KratTalk.KratBalloonSpriteTalk.messageUpwardsList[0]: name=\"KEY\" target=@BookText message=\"M_RegisterPopUp\"")
			+ "press Space\nframes 40\npress Space\nframes 40\nprint OverLord.GameManager2.djiinCutsceneLevel\n"
			+ "press Space\nframes 40\npress Space\nframes 65\nprint GoldWall.MeshRenderer.material.color\n" + show
			+ "set Krat.Transform.position (0,0,10)\nframes 2\nset Krat.Transform.position (0,0,21)\nframes 2\npress Space\nframes 40\npress Space\nframes 5\n"
			+ show + "print Krat.KratSpriteManager.objectHolding\n" + World.GoTo("ROOM_B") + "frames 5\n" + World.GoTo("ROOM") + "frames 5\n" + show, files);
		// Stage 2, then the gold wall faded to alpha 0 and stage 3 with the barrier still up.
		// Reading the book gives ACH_DETECTIVE, stage 4, the barrier and the book gone, and Krat
		// holding LesserKey. The last five lines after the two room changes match the stage-4 set.
		Assert.Equal("level ROOM 2 RGBA(1.000, 1.000, 1.000, 0.000) 3 true false true true true achievement ACH_DETECTIVE 4 true false false false true LesserKey "
			+ "level ROOM_B level ROOM 4 true false false false true", Shown(shown));
	}

	// The seal of Krat's contract with Sahir, and what its breaking sounds like.
	static readonly string ContractRoom = World.Scene("""
KratSoundChorun1 AudioSource
KratSoundChorun2 AudioSource
KratSoundChorun3 AudioSource
Shadow
Sahir MeshRenderer PackedSprite AudioSource ParticleEmitter ParticleSystem Light
add Sahir Sahir
Sahir.Sahir: pipeSmoke=@Sahir breathSmoke=@Sahir pipeSystem=@Sahir sahirShadow=@Shadow teleportEmitter1=@Sahir teleportEmitter2=@Sahir teleportEmitter3=@Sahir teleportEmitter4=@Sahir
Shatters AudioSource ContractShatters
Shatters.ContractShatters: shattersGoodEnding="GoodEnding"
Farid NPCBalloonSpriteTalk
Halo MeshRenderer
Halo.MeshRenderer: materials=[null,null,null]
call Halo.MeshRenderer.materials[0].SetColor "_TintColor" rgba(1,1,1,0.6)
Seal
call Seal.GameObject.SetActive false
add Seal MeshRenderer PackedSprite BrokenSeal
Seal.MeshRenderer: materials=[null,null,null]
call Seal.MeshRenderer.material.SetColor "_TintColor" rgba(1,1,1,0.8)
Seal.BrokenSeal: sealChoron=@Seal sealChoronHalo=@Halo sahirReference=@Sahir shattersAudioSource=@Shatters affraidTeleport="Afraid" volumeFadeTime=1
Seal.BrokenSeal: faridBalloonReference=@Farid.NPCBalloonSpriteTalk
Seal.BrokenSeal.fadeInCurve.keys[1]: time=1 value=1
Seal.BrokenSeal.sealOscilationCurve.keys[0]: value=1
Seal.BrokenSeal.fadeInVolumeCurve.keys[1]: time=1 value=1
call Seal.GameObject.SetActive true
""");

	/// <summary>
	/// The seal is driven by direct calls rather than by its animation, so each step's effect can
	/// be printed in turn.
	/// </summary>
	[Fact]
	public void TheContractsSealAppearsBreaksAndFrightensSahir()
	{
		// The chorun volumes are set before the chorons start. The first sound's fade should end
		// on finalVolumes[0] after ActivateChoron1, and on residualVolumes[0] after
		// DeactivateChoron.
		string shown = World.Play(ContractRoom, "set OverLord.GameManager2.sammyFlag true\nframes 5\nprint Shatters.AudioSource.clip\nprint Sahir.MeshRenderer.enabled\n"
			+ "set VOLUMEMANAGER.VolumeManager.kratVolumes.choronSounds.finalVolumes [0.5,0.6,0.7]\nset VOLUMEMANAGER.VolumeManager.kratVolumes.choronSounds.residualVolumes [0.1,0.2,0.3]\n"
			+ "call Seal.BrokenSeal.Appear\nframes 70\ncall Seal.MeshRenderer.material.GetColor \"_TintColor\"\ncall Seal.BrokenSeal.Break\ncall Seal.BrokenSeal.ActivateChoron1\n"
			+ "frames 70\nprint KratSoundChorun1.AudioSource.volume\ncall Seal.BrokenSeal.ActivateChoron2\nframes 65\ncall Halo.MeshRenderer.materials[0].GetColor \"_TintColor\"\n"
			+ "call Halo.MeshRenderer.materials[1].GetColor \"_TintColor\"\ncall Sahir.Sahir.M_Activate\nframes 20\nprint Sahir.AudioSource.clip\nprint Sahir.MeshRenderer.enabled\n"
			+ "call Seal.BrokenSeal.DeactivateChoron\nframes 70\nprint KratSoundChorun1.AudioSource.volume\n");
		// In order: the shatter clip named by shattersGoodEnding, Sahir hidden, the seal at its
		// 0.8 tint, chorun volume 0.5, the halo's first material still at 0.6 and its second at
		// zero, Sahir shown with the afraid clip, and volume 0.1 as a float (0.099999994).
		Assert.Equal("level ROOM GoodEnding false RGBA(1.000, 1.000, 1.000, 0.800) 0.5 RGBA(1.000, 1.000, 1.000, 0.600) RGBA(0.000, 0.000, 0.000, 0.000) Afraid true 0.099999994", Shown(shown));
	}

	// Each choron's glow, on its own: the seal's choron (brightness 0.5) and the fourth one's halo (0.3) fade in over a second after
	// the seal has appeared.
	[Fact]
	public void EachChoronFadesInToItsOwnBrightnessAfterTheSealAppeared()
	{
		// The added setting line points sealChoron at a separate Choron object with its own 0.5
		// tint, in place of the seal. The halo's third material holds the fourth choron's 0.3.
		string room = ContractRoom + World.Scene("""
Choron MeshRenderer
call Choron.MeshRenderer.material.SetColor "_TintColor" rgba(1,1,1,0.5)
call Halo.MeshRenderer.materials[2].SetColor "_TintColor" rgba(1,1,1,0.3)
shineLightChoron1 Light
shineLightChoron2 Light
Seal.BrokenSeal: sealChoron=@Choron
""");
		// Each call prints one colour, so each glow print gives two transcript entries.
		string glow = "call Choron.MeshRenderer.material.GetColor \"_TintColor\"\ncall Halo.MeshRenderer.materials[2].GetColor \"_TintColor\"\n";
		// Both chorons are started in the same frame. The glow is read 30 frames after the start
		// and again 40 frames later, past the one-second fadeInCurve set in ContractRoom.
		string shown = World.Play(room, "set VOLUMEMANAGER.VolumeManager.kratVolumes.choronSounds.finalVolumes [0.5,0.6,0.7]\nframes 5\ncall Seal.BrokenSeal.Appear\nframes 70\n"
			+ "call Seal.BrokenSeal.ActivateChoron1\ncall Seal.BrokenSeal.ActivateChoron4\nframes 30\n" + glow + "frames 40\n" + glow);
		// Halfway, each glow is at half its own brightness: 0.5 gives 0.25 and 0.3 gives 0.15. At
		// the end each has reached its full value.
		Assert.Equal("level ROOM RGBA(1.000, 1.000, 1.000, 0.250) RGBA(1.000, 1.000, 1.000, 0.150) RGBA(1.000, 1.000, 1.000, 0.500) RGBA(1.000, 1.000, 1.000, 0.300)",
			Shown(shown));
	}

	// The ambience the title menu leaves: an ambient sound outside, one inside, and the music, one track each.
	static readonly string Ambience = World.Scene("""
AmbienceAudioPlayer DontDestroyOnLoad
call AmbienceAudioPlayer.GameObject.SetActive false
	Outside AudioSource
	Inside AudioSource
	Music AudioSource
add AmbienceAudioPlayer AmbienceAudioPlayer
AmbienceAudioPlayer.AmbienceAudioPlayer: ambientAudioSourceOutside=@Outside ambientAudioSourceInside=@Inside outsideRoomsList=["OUT"] OutsideDefines.ambientVolume=0.9 InsideDefines.music5Volume=0.3
""" + "\n" + World.Each("1 2 3 4 5", "AmbienceAudioPlayer.AmbienceAudioPlayer: musicAudioSource{0}=@Music OutsideDefines.musicSounds{0}=[null] InsideDefines.musicSounds{0}=[null]\n"))
		+ "set AmbienceAudioPlayer.AmbienceAudioPlayer.OutsideDefines.ambientSounds [null]\nset AmbienceAudioPlayer.AmbienceAudioPlayer.InsideDefines.ambientSounds [null]\n"
		+ "call AmbienceAudioPlayer.GameObject.SetActive true\n";

	// The last room: Krat vanishes with the seal, the credits roll (a name and a role), thanks for playing rises.
	static readonly string FinalRoom = World.Scene("""
object Puzzle CameraSet
add Puzzle Camera
KratSoundChorun1 AudioSource
KratSoundChorun2 AudioSource
KratSoundChorun3 AudioSource
LightningsManager AudioSource
"Default Container"
zCreditsGaltavik
Seal MeshRenderer
Seal.MeshRenderer: materials=[null,null,null,null,null,null,null,null,null,null,null,null]
Name MeshRenderer
Role MeshRenderer
Thanks
Black MeshRenderer
Final
call Final.GameObject.SetActive false
add Final AudioSource FinalManager
Final.FinalManager: seal=@Seal minTime=1000 maxTime=1000 forceRuinsZPos=-1000
Final.FinalManager.fadeInCurve.keys[1]: time=1 value=1
Final.FinalManager.fadeOutCurve.keys[0]: value=1
Final.FinalManager.fadeOutCurve.keys[1]: time=1 value=0
Final.FinalManager.cutsceneConfigs: nameFadeTime=0.1 cargoFadeTime=0.1 thanks=@Thanks moveUpSpeedNormal=10 zLimit=2 zThanksForPlaying=1 finalDelay=0.5
Final.FinalManager.cutsceneConfigs: fadeBlack=@Black fadeBlackBlack=@Black fadeBlackTime=0.1
Final.FinalManager.cutsceneConfigs.adugans[0]: namePlane=@Name cargos=[@Role]
call Final.GameObject.SetActive true
""") + Ambience;

	/// <summary>
	/// The death count and the poison flag are set before the vanish, and they select which end
	/// achievements are given.
	/// </summary>
	[Fact]
	public void VanishingKratGivesTheEndAchievementsThenTheCreditsRollBackToTheMenu()
	{
		// The 690 frames let the credits roll up to the thanks line. The last 60 frames let the
		// fade finish and the game load the menu.
		string shown = World.Play(FinalRoom, "set OverLord.GameManager2.deathCount 1\nset OverLord.GameManager2.killedWithPoison true\nframes 10\n"
			+ "call Final.FinalManager.VanishKrat\nframes 2\nprint Krat.KratSpriteManager.pauseControl\nframes 690\nprint Thanks.Transform.localPosition\n"
			+ "print Krat.Transform.position\nprint AmbienceAudioPlayer.AmbienceAudioPlayer.fadeOut\nprint AudioListener.ManagaAudioListener.targetVolume\nframes 60\n", null, "FINAL");
		// World.Each expands the nine names, in this order, into " achievement ACH_NAME" entries.
		// These are followed by Krat's pause flag, the thanks line's place, Krat's place, the
		// ambience fade flag and the listener's target volume of 0.
		Assert.Equal("level FINAL" + World.Each("ACTOR INVISIBLE SPEEDSTER MISANDRYST MISOGYNIST CRUEL SWORDSMAN CLEAN MERCIFUL", " achievement ACH_{0}")
			+ " true (0.0, 0.0, 2.2) (0.0, 2.0, -2.7) true 0 level MENU_SCREEN_REBUILD", Shown(shown));
	}

	// The bad ending's room: the Rolha's slide show, its lines in a GUIText.
	static readonly string RolhaRoom = World.Scene("""
Rolha AudioSource
	Text GUIText
	Dot
	Black
	Picture MeshRenderer
	Fade CrossFade
Fade.CrossFade: steps=[@Black,@Picture]
add Rolha FinalRolha
Rolha.FinalRolha: guiText=@Text balloonopen=@Dot dot=@Dot crossFade1=@Fade crossFade3=@Fade crossFade4=@Fade crossFade5=@Fade crossFade6=@Fade
Rolha.FinalRolha: falas=["","You killed them all.","Your soul is mine.","",""]
""");

	/// <summary>
	/// The credit room here holds only a RebootScreen, and the Rolha room is supplied as a file so
	/// that the bad ending can load it.
	/// </summary>
	[Fact]
	public void TheCreditRoomRebootsAndTheThreeTargetsDeadWithoutThePotionEndInTheRolha()
	{
		// After 160 frames the reboot gives ACH_AWESOME and the menu. checkForEnding with all
		// three targets dead and sammyFlag true loads no level. With the flag false it loads
		// FINAL_ROLHA. Each "screen" prints the GUIText, Space moves to the next line, and holding
		// Escape leaves.
		string shown = World.Play("object Reboot\nadd Reboot RebootScreen\n", "frames 160\n" + World.Each("first second third", "set OverLord.GameManager2.{0}AlvoIsDead \"tear\"\n")
			+ "set OverLord.GameManager2.sammyFlag true\ncall OverLord.GameManager2.checkForEnding\nframes 3\nset OverLord.GameManager2.sammyFlag false\n"
			+ "call OverLord.GameManager2.checkForEnding\nframes 130\nscreen\npress Space\nframes 10\nscreen\nhold Escape\nframes 2\n", new() { ["FINAL_ROLHA.scene"] = RolhaRoom }, "CREDIT_ROOM");
		// Only the two non-empty falas entries appear as "Text:" lines. The empty entries print
		// nothing.
		Assert.Equal("level CREDIT_ROOM achievement ACH_AWESOME level MENU_SCREEN_REBUILD level FINAL_ROLHA Text: You killed them all. Text: Your soul is mine. "
			+ "level MENU_SCREEN_REBUILD", Shown(shown));
	}

	// A room outside, then one inside with a reverb that grows drier near Krat, then a supernatural one.
	[Fact]
	public void TheAmbienceCrossfadesOutsideToInsideAndHushesInTheSupernaturalRooms()
	{
		// The reverb's dry value follows Krat's distance from (0,2,5), over the AudioSource's
		// maxDistance of 10, toward minValue -1000. The test expects -555 at Krat's place.
		string reverb = World.Scene("Reverb AudioSource AudioReverbFilter DynamicReverb\nReverb.Transform: position=(0,2,5)\nReverb.AudioSource: maxDistance=10\n"
			+ "Reverb.DynamicReverb.reverbValues[0]: changeDynamically=true valueToChange=\"dry\" minValue=-1000");
		// Outside ambience, inside ambience, then music volume.
		const string Volumes = "print Outside.AudioSource.volume\nprint Inside.AudioSource.volume\nprint Music.AudioSource.volume\n";
		// OUT is in outsideRoomsList, so the first room plays the outside set. A1_R1 is not in
		// that list, so the player crossfades to the inside set. SU_R1 is a supernatural room.
		string shown = World.Play("", Ambience + "frames 60\n" + Volumes + "print AudioListener.ManagaAudioListener.volumeCheck\n" + World.GoTo("A1_R1") + "frames 60\n"
			+ Volumes + "print Reverb.AudioReverbFilter.dryLevel\n" + World.GoTo("SU_R1") + "frames 2\n" + Volumes, new() { ["A1_R1.scene"] = reverb, ["SU_R1.scene"] = "" }, "OUT");
		// Readings taken after 60 frames, while the crossfade is still moving. The inside music
		// reads 0.3 from InsideDefines.music5Volume, the dry level reads -555, and all three
		// volumes are 0 in SU_R1.
		Assert.Equal("level OUT 0.4424997 0 1 0.203 level A1_R1 0.007499993 0.14749993 0.3 -555 level SU_R1 0 0 0", Shown(shown));
	}

	// The Debugger on the OverLord with its level name and its stage list; in the first room a share button, Krat's dummy
	// and a line of sight from Krat.
	[Fact]
	public void TheDebuggersKeysTheStagesDropDownAndTheShareButton()
	{
		// The share trigger sits 2 units in front of Krat's start, so pressing A there activates
		// it. The eye's line of sight is switched on for one frame only, to print a single check.
		string room = World.Trigger("Share", "(0,2,-2)", "ShareButton", "Activable") + World.Scene("""
Share.ShareButton: Facebook=true
KratDummy MeshRenderer
	Shadow MeshRenderer
add KratDummy KratDummy
Eye BoxCollider LineOfSigth
Eye.LineOfSigth: obj1=@Krat obj2=@Eye enabled=false
""");
		// The debugger is placed under the OverLord. Every dropdown slot points at the same stage
		// list, whose second entry names the A1_R2 room file.
		string debugger = World.Scene("""
Debugger Debugger
	"Level Name" GUIText LevelName
	Stages TesteDropDown
Stages.TesteDropDown: stageNamesList=["A1_R1","A1_R2"] listName="A1"
Debugger.Debugger: KratReference=@Krat debugKey=F1 godKey=F2 dirtKey=F3 hideKratKey=F4
Debugger.Debugger: Dropdow1=@Stages Dropdow1b=@Stages Dropdow2=@Stages Dropdow3=@Stages Dropdow4=@Stages Dropdow5=@Stages
""", "OverLord");
		// F1 shows the debug overlay. F2, F3 and F4 switch on god mode, dirt and Krat's hiding,
		// read back as IMORTAL, currDirt, the layer and the dummy. The mouse then presses on the
		// list's label, drags down to its second entry and releases, which loads A1_R2.
		string shown = World.Play(room, debugger + "frames 5\nscreen\nset Eye.LineOfSigth.enabled true\nframes 1\nset Eye.LineOfSigth.enabled false\npress A\nframes 30\n"
			+ "press F1\nframes 2\nscreen\npress F2 F3 F4\nframes 2\nprint Krat.KratSpriteManager.IMORTAL\nprint Krat.KratSpriteManager.currDirt\nprint Krat.GameObject.layer\n"
			+ "print KratDummy.MeshRenderer.enabled\nmouse 30 695\nhold Mouse0\nframes 2\nscreen\nmouse 30 672\nrelease Mouse0\nframes 3\nscreen\n", new() { ["A1_R2.scene"] = "" }, "0_INTRO_1");
		// After "box", the list's open entries print as blank labels, which leaves the double
		// space.
		Assert.Equal("level 0_INTRO_1 Clear skies between Krat and Eye OpenURL https://www.facebook.com/sharer/sharer.php?u=game.studio.example Level Name: 0_INTRO_1 "
			+ "label A1 true 25 1 true Level Name: 0_INTRO_1 label A1 box  level A1_R2 Level Name: A1_R2 label A1", Shown(shown));
	}

	// The line of sight from Krat to a watcher, through a wall on the layer that blocks paths ("PathBlocking") and on another.
	[Fact]
	public void OnlyAWallOnThePathBlockingLayerBlocksTheLineOfSight()
	{
		// The wall on layer 8 stands between Krat at the origin and the watcher at (6,0,0). Moving
		// it to layer 0 leaves the line clear on the next frame.
		string shown = Game.Play(World.Scene("""
Krat BoxCollider
Wall BoxCollider
Watcher BoxCollider LineOfSigth
Wall.Transform: position=(3,0,0)
Wall.GameObject: layer=8
Watcher.Transform: position=(6,0,0)
Watcher.LineOfSigth: obj1=@Krat.Transform obj2=@Watcher.Transform
""") + "frames 1\nset Wall.GameObject.layer 0\nframes 1\n");
		// One line per frame: blocked while the wall is on layer 8, clear once it is on layer 0.
		Assert.Equal("Blocked by: Wall\nClear skies between Krat and Watcher\n", shown);
	}

	// The GameLogger as the Editor runs it (the build, as the Player, destroys it at its Start: here it stays disabled and is
	// called as Krat's messages and the pause menu call it). With no log file yet it loads nothing; a clean spell goes on
	// through a log, and each second of play is counted once however many logs are made.
	[Fact]
	public void TheGameLoggerStartsWithoutALogFileAndCountsEachSecondOnceThroughItsLogs()
	{
		// Each GenerateLog call is followed by prints of the total play time and of the
		// clean-spell time, in seconds.
		const string Times = "call Logger.GameLogger.GenerateLog\nprint Logger.GameLogger.loggerData.gameTime.gameTotalTime\nprint Logger.GameLogger.loggerData.gameTime.cleanTime\n";
		// LoadInfo runs with no log file present, and StartClean starts a clean spell before any
		// time is counted.
		string shown = World.Play("", "frames 6\nobject Logger\nadd Logger GameLogger\nset Logger.GameLogger.enabled false\ncall Logger.GameLogger.LoadInfo\n"
			+ "call Logger.GameLogger.StartClean\nframes 60\n" + Times + "frames 60\n" + Times);
		// Both logs show totals close to one second and then two, not a sum of two. The clean time
		// keeps pace through the first log, so the spell was not reset by it.
		Assert.Equal("level ROOM\nStartClean\n0.9999996647238731\n0.9999996647238731\n1.9999987110495567\n1.9999987110495567\n", shown);
	}
}
