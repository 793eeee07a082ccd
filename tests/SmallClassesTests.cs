using System.Linq;
using Xunit;

// The game's small own classes at work: the talking dot of a balloon, the guard's attack area, the save slots of the
// main menu, the rebinding screen, the letterbox bars, the investigate lights and the passage of an alchemic door.
public class SmallClassesTests
{
	// A component that the job here only reaches through other classes: there, but switched off.
	static string Off(string name, string type) { return $"object {name}\nadd {name} {type}\nset {name}.{type}.enabled false\n"; }

	// Krat (his sprite manager, sounds and attack script switched off) and the OverLord (GameManager2).
	static readonly string Krat = "object Krat\nset Krat.GameObject.tag \"Player\"\n"
		+ "add Krat CharacterController CharacterMotor AudioSource KratEmittedSound KratAttackScript KratSpriteManager\n"
		+ "set Krat.KratEmittedSound.enabled false\nset Krat.KratAttackScript.enabled false\nset Krat.KratSpriteManager.enabled false\n"
		+ Off("GUARDSMANAGER", "GuardsManager") + "object SteamStats\nadd SteamStats SteamStats\n" + Off("OverLord", "GameManager2") + Off("Pause", "PauseManager");

	[Fact]
	public void TheDotShowsWhileALineWaitsForInvestigate()
	{
		string shown = Game.Play("""
object Input
add Input InputController
object "RENDER MANAGER"
add "RENDER MANAGER" TranslationManager
object Balloon
add Balloon KratBalloonSpriteTalk
set Balloon.KratBalloonSpriteTalk.referenceName "Krat"
object Sprite Balloon
add Sprite PackedSprite TextMesh
object Dot Balloon
add Dot MeshRenderer dotScript
object Talk
add Talk TextManager
set Talk.TextManager.dialogScript file:talk.txt
frames 2
print Balloon/Dot.MeshRenderer.enabled
call Talk.TextManager.M_Activate
frames 40
print Balloon/Dot.MeshRenderer.enabled
press Space
frames 3
print Balloon/Dot.MeshRenderer.enabled

""", null, new() { ["talk.txt"] = "@Krat\nHello there.\n" });
		Assert.Equal("false\ntrue\nfalse\n", shown);
	}

	[Fact]
	public void TheGuardsAttackAreaKillsKratOnlyWhileActive()
	{
		string shown = Game.Play(Krat + Off("MapInGame", "MapInGame") + Off("MenuInGame", "MenuInGame") + Off("Listener", "ManagaAudioListener")
			+ Off("CamSet", "CameraController") + """
object Volume
add Volume VolumeManager
set Krat.KratEmittedSound.audioSource @Krat.AudioSource
set Krat.KratEmittedSound.volumeManager @Volume.VolumeManager
set MapInGame.MapInGame.menuInGameReference @MenuInGame.MenuInGame
object GameOver CamSet
add CamSet/GameOver Camera
set Krat.KratSpriteManager.deathConfigs.pauseManager @Pause.PauseManager
set Krat.KratSpriteManager.deathConfigs.managaAudioListener @Listener.ManagaAudioListener
set Krat.KratSpriteManager.deathConfigs.closeCameraSetReference @CamSet.CameraController
object Dirt Krat
add Krat/Dirt MeshRenderer KratDirtFeedback
set Krat/Dirt.KratDirtFeedback.Visible @Krat/Dirt
object Area Krat
add Krat/Area KratAttackArea
set Krat/Area.KratAttackArea.enabled false
set Krat.KratAttackScript.cubeAttackArea @Krat/Area
object GuardAttackArea
add GuardAttackArea BoxCollider GuardAttackArea
set GuardAttackArea.BoxCollider.isTrigger true
frames 5
print Krat.KratSpriteManager.morto
set GuardAttackArea.GuardAttackArea.isActive true
frames 2
print Krat.KratSpriteManager.morto

""");
		Assert.Equal("false\ntrue\n", shown);
	}

	[Fact]
	public void DeletingTheLastSaveTurnsContinueOff()
	{
		string input = """
object "RENDER MANAGER"
add "RENDER MANAGER" TranslationManager SaveSlotManager
object InputController
add InputController InputController
object EventSystem
add EventSystem EventSystem StandalonecInputModule
object Confirm
add Confirm Animator
object Title Confirm
object Message Confirm
add Confirm/Message Text
object Yes Confirm
object Continue
add Continue Button
object SaveSlot1
add SaveSlot1 SaveSlot Button
set SaveSlot1.SaveSlot.saveSlotNumber 1
object Menu
call Menu.GameObject.SetActive false
add Menu AudioSource Animator MenuController
set Menu.MenuController.menuState 1
set Menu.MenuController.standaloneInput @EventSystem.StandalonecInputModule
set Menu.MenuController.eventSystem @EventSystem.EventSystem
set Menu.MenuController.faderAnimator @Menu.Animator
set Menu.MenuController.menuAnimator @Menu.Animator
set Menu.MenuController.confirmationScreenAnimator @Confirm.Animator
set Menu.MenuController.continueButton @Continue
set Menu.MenuController.loadGameFirstSelected @SaveSlot1
set Menu.MenuController.deleteConfirmationDialogs ["Delete this save?"]
call Menu.GameObject.SetActive true
frames 2
print Continue.Button.interactable
call Menu.MenuController.ShowSaveSlots
frames 40
call Menu.MenuController.DeleteSelectedSaveSlot
screen
call Menu.MenuController.ConfirmYes
frames 40
call Menu.MenuController.HideSave
frames 2
print Continue.Button.interactable

""";
		// SaveSlotManager prints the dates of the saves it compares
		string[] shown = Game.Play(input, null, new() { ["save1.data"] = "" }).Split('\n').Where(l => !l.Contains('/')).ToArray();
		Assert.Equal(new[] { "true", "doing shit", "Message: Delete this save?", "false", "" }, shown);
	}

	[Fact]
	public void TheRebindingScreenBindsTheNextKeyToTheClickedAction()
	{
		string controls = string.Concat(new[] { "Action", "Investigate", "Cancel" }.Select((action, i) =>
			$"object cInput{i + 1}\nadd cInput{i + 1} BoxCollider cInputControl\nset cInput{i + 1}.Transform.position ({i * 5},0,0)\n"
			+ $"set cInput{i + 1}.cInputControl.inputKeyName \"{action}\"\nset Controls.cContoller.cInput{i + 1} @cInput{i + 1}.cInputControl\n"
			+ $"set Controls.cContoller.boxCollider{i + 1} @cInput{i + 1}.BoxCollider\n"));
		string shown = Game.Play("""
object InputController
add InputController InputController
object Cam
add Cam Camera UICamera
set Cam.Transform.position (0,0,-10)
object Label
add Label UILabel
object Controls
add Controls cContoller
set Controls.cContoller.lbAction @Label.UILabel
set Controls.cContoller.lbInteraction @Label.UILabel
set Controls.cContoller.lbBoring @Label.UILabel
set Controls.cContoller.lbControlGroup @Label.UILabel

""" + controls + """
frames 2
mouse 640 360
press Mouse0
frames 3
print cInput1.BoxCollider.enabled
press D
frames 3
print cInput1.BoxCollider.enabled
call InputController.InputController.GetGameplayKeys 1

""");
		Assert.Equal("false\ntrue\n[UpArrow, DownArrow, LeftArrow, RightArrow, D, S, Space, Return, Tab, Escape]\n", shown);
	}

	[Fact]
	public void TheLetterBoxBarsCloseInAroundKrat()
	{
		string shown = Game.Play("""
object Krat
set Krat.GameObject.tag "Player"
set Krat.Transform.position (10,0,5)
object CameraPoint
object LetterBox
object Top LetterBox
add LetterBox/Top FollowTransformCamera
object Bottom LetterBox
add LetterBox/Bottom FollowTransformCamera
add LetterBox GUITexture LetterBox
set LetterBox.LetterBox.KratFollowCameraPoint @CameraPoint
set LetterBox.LetterBox.skipMsg @LetterBox.GUITexture
frames 120
print LetterBox/Top.Transform.position
call LetterBox.LetterBox.ActivateLetterBox
frames 120
print LetterBox/Top.Transform.position

""");
		Assert.Equal("(10.0, 58.0, 35.0)\n(10.0, 58.0, 25.0)\n", shown);
	}

	[Fact]
	public void AnInvestigateLightStaysOverItsTarget()
	{
		const string room = "object Krat\nset Krat.GameObject.tag \"Player\"\nobject Key\nset Key.GameObject.tag \"Alvo\"\n"
			+ "set Key.Transform.position (4,0,2)\nobject Lights\nadd Lights LightsManager\n";
		string shown = Game.Play("frames 1\nset Key.Transform.position (6,0,2)\nframes 1\nprint investigateLight.Transform.position\n",
			"A1_R1", new() { ["A1_R1.scene"] = room });
		Assert.Equal("level A1_R1\n(6.0, 10.0, 2.0)\n", shown);
	}

	[Fact]
	public void TheAlchemicDoorLetsKratThroughOnlyOnceTheReagentOpensIt()
	{
		string shown = Game.Play(Krat + Off("Fader", "FadeTexture") + """
set Fader.FadeTexture.pauseManagerReference @Pause
set Fader.FadeTexture.kratReference @Krat.KratSpriteManager
object Door
set Door.GameObject.tag "Door"
add Door BoxCollider Door2 InnerDoor
set Door.BoxCollider.isTrigger true
set Door.Door2.destinationRoom "A2_R5"
object Sound Door
add Door/Sound SphereCollider EmittedSound
object Chalk
add Chalk AudioSource PackedSprite ParticleEmitter AlchemicDoor
set Chalk.AlchemicDoor.DoorVanila @Door
set Chalk.AlchemicDoor.chalkDoor @Chalk.PackedSprite
set Chalk.AlchemicDoor.boom @Chalk.ParticleEmitter
set Chalk.AlchemicDoor.debris @Chalk.ParticleEmitter
set Chalk.AlchemicDoor.fade @Chalk.ParticleEmitter
set Chalk.AlchemicDoor.intervals [0.1, 0.1, 0.1, 0.1, 0.1]
frames 5
print OverLord.GameManager2.destinationRoom
call Chalk.AlchemicDoor.M_Activate Alchemic1
frames 60
print OverLord.GameManager2.destinationRoom

""");
		Assert.Equal("\nA2_R5\n", shown);
	}
}
