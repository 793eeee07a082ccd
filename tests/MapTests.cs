using System.Linq;
using Xunit;

// The map page of the pause menu (MapInGame): the rooms Krat visited, his room, the warps; kept by a save, shut by death and dial puzzles.
public class MapTests
{
	// LINES for each NAME (#) or NAME=MORE (#, ~; + for a space).
	static string Each(string names, string lines)
	{
		return string.Concat(names.Split(' ').Select(n => (n + "=").Split('=')).Select(n => lines.Replace("#", n[0]).Replace("~", n[1].Replace('+', ' '))));
	}

	// The lasting objects of a new game, built inactive and woken together; the pause menu and the death screen get blank parts.
	static readonly string Boot = "object RESETER\nadd RESETER Reseter\nobject G\ncall G.GameObject.SetActive false\nadd G DontDestroyOnLoad\n"
		+ "object \"RENDER MANAGER\" G\nadd \"RENDER MANAGER\" TranslationManager SaveSlotManager\n"
		+ Each("InputController=InputController SteamStats=SteamStats Effect=BloomAndLensFlares AudioListener=ManagaAudioListener VolumeManager=VolumeManager "
			+ "GUARDSMANAGER=GuardsManager KEYMANAGER=KeyManager ChangeMan=ChangeMan Inv=InvestigationManager Thought=KratBalloonSpriteThought "
			+ "MObjectsInGame=MObjectsInGame SaveIcon=SaveIcon SealSammy=MeshRenderer CamSet=CameraController OverLord=GameManager2 PAUSEMANAGER=PauseManager "
			+ "MenuInGame=MenuInGame SAVEMANAGER=SaveManager MapInGame=MapInGame Cam=Camera GameOver=Camera DialHelp=Canvas+Animator+DialHelp "
			+ "Krat=CharacterController+PlatformInputController+fixYPosition+CharacterMotor+PackedSprite+AudioSource+KratEmittedSound+KratSpriteManager+KratAttackScript "
			+ "KratPureSound=SphereCollider+EmittedSound Area=KratAttackArea Dirt=KratDirtFeedback", "object # G\nadd # ~\n")
		+ Each("GUARDSMANAGER.GuardsManager Krat.KratSpriteManager Krat.KratAttackScript Thought.KratBalloonSpriteThought MObjectsInGame.MObjectsInGame "
			+ "SaveIcon.SaveIcon CamSet.CameraController Area.KratAttackArea", "set #.enabled false\n")
		+ Each("KratPureSound=Krat Area=Krat Dirt=Krat GameOver=CamSet", "set #.Transform.parent @~\n")
		+ @"set VolumeManager.GameObject.tag ""VolumeManager""
set Krat.GameObject.tag ""Player""
set Thought.KratBalloonSpriteThought.thoughtList []
set Thought.KratBalloonSpriteThought.cutsceneLocked true
set MObjectsInGame.MObjectsInGame.menuObjectList []
set KEYMANAGER.KeyManager.keyList[6].guardId -1
set OverLord.GameManager2.roomToLoad ""R0""
set OverLord.GameManager2.a3GambitGuardDead [false, false, false, false, false, false]
set SAVEMANAGER.SaveManager.saveData1.cameraSet.caps false
set Krat.KratSpriteManager.deathConfigs.deathReverbs []
set MenuInGame.MenuInGame.defaultNote file:R0.scene
set MenuInGame.MenuInGame.progressNotes []
object Rooms MapInGame
object Warps MapInGame
object Arrow MapInGame
object W Warps
add W MeshRenderer
set MapInGame.MapInGame.warpZonesList[0].name ""W""
"
		+ Each("0 1 2", "object R# Rooms\nadd R# MeshRenderer\nset R#.Transform.position (#0,0,7)\nobject Icon R#\nadd R#/Icon SpriteRenderer DynamicMapIcon\n"
			+ "set MapInGame.MapInGame.mapRoomList[#].name \"R#\"\n")
		+ Each("One Two Three Four Visible", "object # Dirt\nadd # MeshRenderer PackedSprite\nset Dirt.KratDirtFeedback.# @#\n")
		+ Each("MapInGame.MapInGame.roomsParent=Rooms MapInGame.MapInGame.warpsParent=Warps MapInGame.MapInGame.arrow=Arrow "
			+ "OverLord.GameManager2.managaAudioListener=AudioListener DialHelp.DialHelp.helpCanvas=DialHelp.Canvas DialHelp.DialHelp.puzzleHelpAnimator=DialHelp.Animator "
			+ "Krat.KratEmittedSound.audioSource=Krat.AudioSource Krat.KratAttackScript.cubeAttackArea=Area Krat.KratSpriteManager.nivelDeSujeira=Dirt "
			+ "PAUSEMANAGER.PauseManager.Krat=Krat PAUSEMANAGER.PauseManager.kratDirtyFeedBack=Dirt PAUSEMANAGER.PauseManager.kratKeyFeedBack=Dirt", "set # @~\n")
		+ Each("closeCameraSetReference=CamSet pauseManager=PAUSEMANAGER managaAudioListener=AudioListener", "set Krat.KratSpriteManager.deathConfigs.# @~\n")
		+ Each("menuCamera=Cam tutorialGraphics=Cam pauseManagerReference=PAUSEMANAGER MObjectsInGameReference=MObjectsInGame", "set MenuInGame.MenuInGame.# @~\n")
		+ Each("overLordReference=OverLord keyManagerReference=KEYMANAGER investigationManagerReference=Inv changeManReference=ChangeMan kratReference=Krat "
			+ "kratBallonThoughtReference=Thought mapInGameReference=MapInGame mObjectsInGameReference=MObjectsInGame caps=Cam floor=Cam wall=Cam intro=Cam "
			+ "saveIcon=SaveIcon", "set SAVEMANAGER.SaveManager.# @~\n")
		+ Each("ResumeOn ResumeOff MapOn MapOff QuitOn QuitOff target0 target1 target2 target3 fullVisible noVisible vis000 vis025 vis050 vis075 vis100 "
			+ "poisonA0 poisonA1 poisonB0 poisonB1 poisonB2 poisonC0 poisonC1 poisonC2 poisonC3 poisonD pool1 pool12 pool123 poolAll pool124 pool13 pool134 "
			+ "pool14 poolSA contract00 contract01 contract02 contract03 contract04 dirt1 dirt2 dirt3 dirt4 meshMiniObject meshKey=DoorKey textKey=TextMesh "
			+ "textMiniObject=TextMesh textNotes=TextMesh", "object m# MenuInGame\nadd m# MeshRenderer ~\nset MenuInGame.MenuInGame.# @m#\n")
		+ Each("textCamera capsCamera wallCamera wallInutilCamera bgNormal bgSammy txt1Normal txt2Normal txt1Sammy txt2Sammy",
			"object d# G\nadd d# Camera MeshRenderer\nset Krat.KratSpriteManager.deathConfigs.# @d#\n")
		+ "call G.GameObject.SetActive true\n";

	// R0 unlocks warp W on entry; the game is saved in R1; Krat dies in R2 (the map is locked), the save is loaded back and he is
	// in R1 again: Tab (Map) opens the pause menu on the map, with R0 and R1 shown, R2 not, W unlocked and the arrow on R1.
	[Fact]
	public void MapShowsTheSavedVisitsAndWarpsAndStaysShutDuringDeathAndDialPuzzles()
	{
		string go = "set OverLord.GameManager2.destinationRoom \"R#\"\ncall OverLord.GameManager2.M_LoadLevel\nframes 3\n";
		string open = "press Tab\nframes 5\nprint MenuInGame.MenuInGame.isActive\n";
		string shown = Game.Play("frames 3\n" + go.Replace("#", "1") + "call SAVEMANAGER.SaveManager.SaveGameState\n" + go.Replace("#", "2")
			+ "call Krat.KratSpriteManager.activateMessage 0\nframes 2\n" + open + "frames 600\n" + open
			+ Each("R0 R1 R2 W", "print #.MeshRenderer.enabled\n") + "print Arrow.Transform.position\n" + open
			+ "call DialHelp.DialHelp.SetIsInPuzzle true \"Dial\" 0\n" + open, "BOOT", new()
			{
				["BOOT.scene"] = Boot,
				["R0.scene"] = "object Warp\nadd Warp MapWarpActivator\nset Warp.MapWarpActivator.activationMethod onLevelLoaded\nset Warp.MapWarpActivator.targetRoom \"W\"\n",
				["R1.scene"] = "",
				["R2.scene"] = "",
				["GAME_OVER.scene"] = "object Screen\nadd Screen GameOver\n",
			});
		Assert.Equal("level BOOT\nlevel R0\nlevel R1\nlevel R2\nfalse\nlevel GAME_OVER\ntime to go!\nlevel R1\ntrue\ntrue\ntrue\nfalse\ntrue\n(10.0, 0.0, 7.0)\nfalse\nfalse\n", shown);
	}
}
