/*
 * Tests that each drive a scripted game run through World.Play or Game.Play and compare the
 * printed text with an exact expected string. In the scripts, "frames" lets time pass, "press" and
 * "mouse" give input, "call" and "set" reach into components, and "print" or "screen" add lines to
 * the output. Each test builds its own objects, so no test depends on another's state. Most
 * expected strings start with the "level" line of the room that was loaded.
 */
using System.Linq;
using Xunit;

// The game's small own classes at work: the talking dot of a balloon, the guard's attack area, the save slots of the
// main menu, the rebinding screen, the letterbox bars, the investigate lights and the passage of an alchemic door.
public class SmallClassesTests
{
	/// <summary>
	/// A one-line dialog script is given as talk.txt, so a single Space press ends the talk.
	/// </summary>
	[Fact]
	public void TheDotShowsWhileALineWaitsForInvestigate()
	{
		// Krat's speech balloon and its dot
		string shown = World.Play("", """
frames 2
object Talk
add Talk TextManager
set Talk.TextManager.dialogScript file:talk.txt
frames 2
print TalkDot.MeshRenderer.enabled
call Talk.TextManager.M_Activate
frames 40
print TalkDot.MeshRenderer.enabled
press Space
frames 3
print TalkDot.MeshRenderer.enabled

""", new() { ["talk.txt"] = "@Krat\nHello there.\n" });
		// The first false is read before M_Activate. The true is read 40 frames after it, while
		// the line waits. The last false comes 3 frames after Space.
		Assert.Equal("level ROOM\nfalse\ntrue\nfalse\n", shown);
	}

	/// <summary>
	/// While isActive is false Krat stays alive, even though the area's trigger sits at (0,2,0).
	/// </summary>
	[Fact]
	public void TheGuardsAttackAreaKillsKratOnlyWhileActive()
	{
		// Five frames with the area inactive, then isActive is set true and only two frames pass
		// before the second read.
		string shown = World.Play(World.Trigger("GuardAttackArea", "(0,2,0)", "GuardAttackArea"), "frames 5\nprint Krat.KratSpriteManager.morto\n"
			+ "set GuardAttackArea.GuardAttackArea.isActive true\nframes 2\nprint Krat.KratSpriteManager.morto\n");
		// morto is false while the area is off and true once it is on.
		Assert.Equal("level ROOM\nfalse\ntrue\n", shown);
	}

	// A statue's blade (CustomAttackAlvo3) strikes on its parent's attack animation: the first one away from Krat, the second one over him.
	[Fact]
	public void AStatuesBladeStrikesAgainEachTimeItsAttackPlays()
	{
		// The statue stands at z 50 for the first attack, which keeps Krat alive. It is then moved
		// onto (0,2,0) before the second DoAnim.
		string shown = World.Play(World.Scene("""
Statue PackedSprite
	Blade BoxCollider CustomAttackAlvo3
Statue.Transform: position=(0,2,50)
Statue.PackedSprite: animations[0].name="Attack Front" animations[0].frameCount=10
Blade.BoxCollider: isTrigger=true
Blade.CustomAttackAlvo3: delay=0.1 duration=0.5
"""), "frames 5\ncall Statue.PackedSprite.DoAnim \"Attack Front\"\nframes 60\nprint Krat.KratSpriteManager.morto\nset Statue.Transform.position (0,2,0)\n"
			+ "call Statue.PackedSprite.DoAnim \"Attack Front\"\nframes 20\nprint Krat.KratSpriteManager.morto\n");
		// false after the first strike far away, true after the second one, which shows that the
		// blade strikes again on a replayed animation.
		Assert.Equal("level ROOM\nfalse\ntrue\n", shown);
	}

	// A mover (CurveMovement, on x) and a flickering light (FlickerLightCurve) whose curves of two keys last 4 s: both go to the curve's end.
	[Fact]
	public void TheCurveMoverAndTheFlickeringLightPlayTheirCurvesToTheEnd()
	{
		// keys[1] at time 4 with value 1 sets each curve's end at 4 s. The 300 frames run past
		// that end.
		string shown = Game.Play(World.Scene("""
Mover CurveMovement
Mover.CurveMovement.xAxis: finalMovementPosition=10 movementCurve.keys[1].time=4 movementCurve.keys[1].value=1
Lamp Light FlickerLightCurve
Lamp.FlickerLightCurve: initialIntensity=1 finalIntensity=3 playOnStart=true lightCurve.keys[1].time=4 lightCurve.keys[1].value=1
""") + "frames 300\nprint Mover.Transform.localPosition\nprint Lamp.Light.intensity\n");
		// At the curve's end the mover sits at its finalMovementPosition of 10 on x, and the light
		// is at finalIntensity 3.
		Assert.Equal("(10.0, 0.0, 0.0)\n3\n", shown);
	}

	// A swaying object (SenoidMovement, on x) at 0.5 turns a second swings by its radius around where it started.
	[Fact]
	public void TheSwayingObjectSwingsByItsRadiusAroundWhereItStarted()
	{
		// The object starts at x 2 and only xMovement is turned on, so y and z stay 0.
		string shown = Game.Play("object Buoy\nset Buoy.Transform.position (2,0,0)\nadd Buoy SenoidMovement\nset Buoy.SenoidMovement.xMovement true\n"
			+ "frames 30\nprint Buoy.Transform.position\nframes 60\nprint Buoy.Transform.position\n");
		// The expected 3 and 1 are the start of 2 plus and minus one unit, the two peaks of the
		// swing. The 60 frames between the reads take it from one peak to the other.
		Assert.Equal("(3.0, 0.0, 0.0)\n(1.0, 0.0, 0.0)\n", shown);
	}

	/// <summary>
	/// A single save, save1.data, exists, so Continue starts out interactable.
	/// </summary>
	[Fact]
	public void DeletingTheLastSaveTurnsContinueOff()
	{
		// The menu is kept inactive while its components are added and wired, then activated in
		// the script below.
		string input = World.Scene("""
"RENDER MANAGER" TranslationManager SaveSlotManager
InputController InputController
EventSystem EventSystem StandalonecInputModule
Confirm Animator
	Title
	Message Text
	Yes
Continue Button
SaveSlot1 SaveSlot Button
SaveSlot1.SaveSlot: saveSlotNumber=1
Menu
call Menu.GameObject.SetActive false
add Menu AudioSource Animator MenuController
Menu.MenuController: menuState=1 standaloneInput=@EventSystem.StandalonecInputModule eventSystem=@EventSystem.EventSystem continueButton=@Continue
Menu.MenuController: faderAnimator=@Menu.Animator menuAnimator=@Menu.Animator confirmationScreenAnimator=@Confirm.Animator
Menu.MenuController: loadGameFirstSelected=@SaveSlot1 deleteConfirmationDialogs=["Delete this save?"]
""") + """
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
		// The output lines are, in order: Continue before the delete, the line the delete prints,
		// the dialog text shown by "screen", Continue after the delete, and the empty piece left
		// by the final newline.
		Assert.Equal(new[] { "true", "doing shit", "Message: Delete this save?", "false", "" }, shown);
	}

	/// <summary>
	/// Three controls are placed at x 0, 5 and 10.
	/// </summary>
	[Fact]
	public void TheRebindingScreenBindsTheNextKeyToTheClickedAction()
	{
		// Each entry "n=Name=x" fills {0}, {1} and {2} of the template, giving object cInput{n} at
		// x. Each one is linked into cContoller's cInput{n} and boxCollider{n} fields.
		string controls = World.Each("1=Action=0 2=Investigate=5 3=Cancel=10", "object cInput{0}\nadd cInput{0} BoxCollider cInputControl\nset cInput{0}.Transform.position ({2},0,0)\n"
			+ "set cInput{0}.cInputControl.inputKeyName \"{1}\"\nset Controls.cContoller.cInput{0} @cInput{0}.cInputControl\nset Controls.cContoller.boxCollider{0} @cInput{0}.BoxCollider\n");
		// The camera stands at z -10 looking through the controls. The click at 640,360 lands on
		// cInput1, the one at x 0.
		string shown = Game.Play(World.Menu + World.Scene("""
Cam Camera UICamera
Cam.Transform: position=(0,0,-10)
Label UILabel
Controls cContoller
Controls.cContoller: lbAction=@Label.UILabel lbInteraction=@Label.UILabel lbBoring=@Label.UILabel lbControlGroup=@Label.UILabel
""") + controls + """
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
		// cInput1's collider is off while a key is awaited and back on after D. The gameplay keys
		// of set 1 then list D in fifth place.
		Assert.Equal("false\ntrue\n[UpArrow, DownArrow, LeftArrow, RightArrow, D, S, Space, Return, Tab, Escape]\n", shown);
	}

	/// <summary>
	/// Krat is placed at (10,0,5), so the bars' positions can be read against his.
	/// </summary>
	[Fact]
	public void TheLetterBoxBarsCloseInAroundKrat()
	{
		// Top and Bottom use FollowTransformCamera under the LetterBox, which gets CameraPoint and
		// a GUITexture.
		string shown = Game.Play(World.Scene("""
Krat
Krat.GameObject: tag="Player"
Krat.Transform: position=(10,0,5)
CameraPoint
LetterBox
	Top FollowTransformCamera
	Bottom FollowTransformCamera
add LetterBox GUITexture LetterBox
LetterBox.LetterBox: KratFollowCameraPoint=@CameraPoint skipMsg=@LetterBox.GUITexture
""") + """
frames 120
print LetterBox/Top.Transform.position
call LetterBox.LetterBox.ActivateLetterBox
frames 120
print LetterBox/Top.Transform.position

""");
		// Before activation, Top sits 30 beyond Krat's z (5 to 35). After ActivateLetterBox it
		// sits 20 beyond (25), with x 10 and height 58 unchanged.
		Assert.Equal("(10.0, 58.0, 35.0)\n(10.0, 58.0, 25.0)\n", shown);
	}

	/// <summary>
	/// The room is given as scene A1_R1 with a Player, a target tagged "Alvo" and a LightsManager.
	/// </summary>
	[Fact]
	public void AnInvestigateLightStaysOverItsTarget()
	{
		// Key starts at (4,0,2).
		const string room = "object Krat\nset Krat.GameObject.tag \"Player\"\nobject Key\nset Key.GameObject.tag \"Alvo\"\n"
			+ "set Key.Transform.position (4,0,2)\nobject Lights\nadd Lights LightsManager\n";
		// Key is moved to (6,0,2) one frame after the load, and the light is read one frame later.
		string shown = Game.Play("frames 1\nset Key.Transform.position (6,0,2)\nframes 1\nprint investigateLight.Transform.position\n",
			"A1_R1", new() { ["A1_R1.scene"] = room });
		// The light keeps the target's x and z (6 and 2) and stands 10 above it.
		Assert.Equal("level A1_R1\n(6.0, 10.0, 2.0)\n", shown);
	}

	/// <summary>
	/// The door leads to A2_R5, and Chalk's AlchemicDoor covers it from (0,2,1).
	/// </summary>
	[Fact]
	public void TheAlchemicDoorLetsKratThroughOnlyOnceTheReagentOpensIt()
	{
		// Krat comes in by the door that the alchemic door covers
		string room = World.Door("Door", 0, "(0,2,0)", "(0,0,0)", "A2_R5", 0, "Door2 InnerDoor") + "object Sound Door\nadd Door/Sound SphereCollider EmittedSound\n"
			+ World.AlchemicDoor("Chalk", "(0,2,1)", "Door");
		// destinationRoom is read before and 60 frames after the reagent Alchemic1 is applied.
		string shown = World.Play(room, "frames 5\nprint OverLord.GameManager2.destinationRoom\ncall Chalk.AlchemicDoor.M_Activate Alchemic1\nframes 60\n"
			+ "print OverLord.GameManager2.destinationRoom\n");
		// The empty line shows no destination before the reagent; A2_R5 appears after it.
		Assert.Equal("level ROOM\n\nA2_R5\n", shown);
	}
}
