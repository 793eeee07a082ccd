using System.Linq;
using Xunit;

// Texts and menus in play: examine icon and clues, Krat's thoughts, the pause menu, the map's icons, the tutorial prompts.
public class PauseTests
{
	// A sign in front of Krat: a text (TextManager) with its examine icon (InvestigationArea), shown above Krat.
	static readonly string Sign = World.Trigger("Sign", "(0,0,-2)", "TextManager InvestigationArea", "txtManager") + World.Scene("""
Sign.TextManager: dialogScript=file:sign.txt
Sign.InvestigationArea: followingOffset=(0,3,0)
Icon MeshRenderer
Icon.MeshRenderer: materials=["Icon","Back"] material.shader="Transparent/VertexLit"
""", "Sign");

	/// <summary>
	/// Only the lines starting with one of the given prefixes are kept, in their order. The
	/// prefixes "true" and "false" keep bare printed bools.
	/// </summary>
	static string[] Only(string shown, params string[] starts) { return shown.Split('\n').Where(l => starts.Any(l.StartsWith)).ToArray(); }

	// The icon fades in, and out while the sign is read; its line RECIPE goes from Krat's balloon to the InvestigationManager, whose
	// room GenericFlagger of alchemic clues (not the trap one) notes the recipe of Alchemic2: the shelf waiting for it opens.
	[Fact]
	public void TheSignsIconHidesWhileItIsReadAndItsRecipeLineSetsTheAlchemicClue()
	{
		// Both flaggers carry the GenericFlagger tag. Only the alchemic one may act, which is why
		// the trap flag must stay false.
		string room = Sign + World.Scene("""
Recipe GenericFlagger
Recipe.GenericFlagger: flagType=AlchemicFlags alchemicFlagToChange.alchemicResult=Alchemic2 alchemicFlagToChange.hasRecipe=true
Spikes GenericFlagger
Spikes.GenericFlagger: flagToChange.flagName="Spikes" flagToChange.flagState=true
Recipe.GameObject: tag="GenericFlagger"
Spikes.GameObject: tag="GenericFlagger"
Shelf A2R2AlchemicChanger SameRoomChanger
Gate TextMesh
call Gate.GameObject.SetActive false
Gate.TextMesh: text="The shelf slides open."
Shelf.A2R2AlchemicChanger: changerToMessage=@Shelf
Shelf.SameRoomChanger: targetList[0].target=@Gate targetList[0].message="enable"
""");
		const string Im = "\"INVESTIGATION MANAGER\".InvestigationManager", Color = "print Icon.MeshRenderer.material.color\n";
		// The balloon's RECIPE line is routed to the InvestigationManager, and alchemicFlags[1]
		// there is Alchemic2's.
		string shown = World.Play(room, World.Scene($"""
KratTalk.KratBalloonSpriteTalk.messageUpwardsList[0]: name="RECIPE" target=@{Im.Split('.')[0]} message="InvestigateAlchemicPuzzle"
{Im}: alchemicFlags[1].alchemicResult=Alchemic2 trapInfos[0].flagName="Spikes"
""") + "frames 80\n" + Color + "print Icon.Transform.position\npress Space\nframes 40\n" + Color + "press Space\nframes 120\n" + Color + "screen\n"
			+ $"print {Im}.alchemicFlags[1].hasRecipe\nprint {Im}.trapInfos[0].flagState\n", new() { ["sign.txt"] = "@Krat\nAn alchemist's note.\nRECIPE\n" });
		// While the sign is being read, the icon's alpha drops to -0.000. After the reading it is
		// back at 1.
		Assert.Equal(new[] { "level ROOM", "RGBA(1.000, 1.000, 1.000, 1.000)", "(0.0, 5.0, 0.0)", "RGBA(1.000, 1.000, 1.000, -0.000)",
			"RGBA(1.000, 1.000, 1.000, 1.000)", "Gate: The shelf slides open.", "true", "false" }, Only(shown, "level", "RGBA", "(", "Gate", "true", "false"));
	}

	// Investigate with nothing to examine: Krat thinks the room's thought (KratAttackArea -> M_Pense with the level's name). The hall's
	// lines (balloon size 0) wait for Investigate; the chapel's (size 1) go by after their time.
	[Fact]
	public void KratThinksTheThoughtOfTheRoomHeIsIn()
	{
		const string Next = "press Space\nframes 60\nscreen\n";
		// The hall's "@ 0 0" waits for Space. A line starting with "#" joins the line before it in
		// the same balloon, after a line break. The chapel's "@ 1500 1" passes on its own.
		string shown = World.Play("", World.Scene("""
Thought.KratBalloonSpriteThought: DEBUG_PENSAMENTOSALAS=true
Thought.KratBalloonSpriteThought: thoughtList[0].name="HALL" thoughtList[0].txt=file:hall.txt thoughtList[0].enable=true
Thought.KratBalloonSpriteThought: thoughtList[1].name="CHAPEL" thoughtList[1].txt=file:chapel.txt thoughtList[1].enable=true
""") + "frames 60\n" + Next + Next + Next + World.GoTo("CHAPEL") + "frames 60\n" + Next + "frames 90\nscreen\n",
			new() { ["CHAPEL.scene"] = "", ["hall.txt"] = "@ 0 0\nA dusty hall.\n#Nobody here.\nStill nobody.\n", ["chapel.txt"] = "@ 1500 1\nIncense...\n" }, "HALL");
		// A blank "Thought:  " closes each text once its lines run out.
		Assert.Equal(new[] { "level HALL", "Thought: A dusty hall.\\nNobody here.", "Thought: Still nobody.", "Thought:  ", "level CHAPEL",
			"Thought: Incense...", "Thought:  " }, Only(shown, "level", "Thought"));
	}

	// A blank line in a thought's text is passed over: the lines after it are thought too.
	[Fact]
	public void ABlankLineInAThoughtLeavesTheLinesAfterIt()
	{
		// The empty line between the two thoughts must be skipped. It must not end the text or
		// show as an empty balloon.
		string shown = World.Play("", World.Scene("""
Thought.KratBalloonSpriteThought: thoughtList[0].name="HALL" thoughtList[0].txt=file:hall.txt thoughtList[0].enable=true
""") + "frames 5\ncall Thought.KratBalloonSpriteThought.M_Pense \"HALL\"\nframes 40\nscreen\nframes 60\nscreen\n",
			new() { ["hall.txt"] = "@ 1000 1\nA dusty hall.\n\nStill nobody.\n" });
		Assert.Equal(new[] { "Thought: A dusty hall.", "Thought: Still nobody." }, Only(shown, "Thought"));
	}

	// The pause menu's journal (MObjectsInGame) with one remark, the twin riddles, and its options page (MOptionsInGame).
	static readonly string Journal = World.Scene("""
Part TextMesh MeshRenderer
Text TextMesh MeshRenderer
PopName TextMesh
Riddles MeshRenderer
Options MOptionsInGame
object L0 "RENDER MANAGER"
object L1 "RENDER MANAGER"
add L0 Light
add L1 Light
add "RENDER MANAGER" RenderSettingsManager
"RENDER MANAGER".RenderSettingsManager: renderDefinitions[1].defaultInsideRoomIllumination=rgba(1,1,1,1)
MenuInGame.MenuInGame: MOptionsInGameReference=@Options defaultNote=file:note.txt
MObjectsInGame.MObjectsInGame: enabled=true text=@Text popName=@PopName twinRiddleReferences.textSouth=file:south.txt
MObjectsInGame.MObjectsInGame.menuObjectList[0]: name="The Twin Riddles" gameObject=@Riddles textList=[file:sign.txt] textToDisplay=[]
""", "MObjectsInGame") + World.Each("balloon pageCountLeft pageCountBotton dotL dotM dotR dotHas sliderDot menuSeta menuCaption", "set MObjectsInGame.MObjectsInGame.{0} @Part\n")
			+ World.Each("VolumeOn VolumeOff LightsOn LightsOff ResumeOn ResumeOff VolumeSliderOn VolumeSliderOff LightSliderOn LightSliderOff volumeDot lightDot",
			"set Options.MOptionsInGame.{0} @Part\n");

	// In A2_R9b a letter's lines check the twin riddles (OverLordMessenger -> OverLord) and pop up the journal (MObjectsInGame), paused,
	// on the south riddle; Right: the menu (its status page has the note); Options (MOptionsInGame): Right raises the room light (a
	// RenderSettingsManager); Resume; Quit: the title, without the OverLord.
	[Fact]
	public void ALetterOpensTheJournalOnTheRiddleThenTheMenuSetsTheLightAndQuits()
	{
		// The letter's TWIN line sends M_Activate to the letter itself, and its OverLordMessenger
		// forwards M_CheckTwin. READ opens the journal on "The Twin Riddles".
		string room = Sign + World.Scene("""
Letter AudioSource PackedSprite TextMesh MeshRenderer dotScript NPCBalloonSpriteTalk PopUpTrigger OverLordMessenger
Letter.NPCBalloonSpriteTalk: referenceName="Letter" text3D=@Letter.TextMesh FalaNPCAudioclip=[null]
Letter.NPCBalloonSpriteTalk.messageUpwardsList[0]: name="TWIN" target=@Letter message="M_Activate"
Letter.NPCBalloonSpriteTalk.messageUpwardsList[1]: name="READ" target=@Letter message="M_ShowPopPup"
Letter: PopUpTrigger.popName="The Twin Riddles" OverLordMessenger.messagesToOverlord=["M_CheckTwin"]
""");
		string Key(string key, int frames) => $"press {key}\nframes {frames}\n";
		// The two Spaces read Krat's line and then the letter's lines. By then the journal popup
		// has paused the game.
		string shown = World.Play(room, Journal + "frames 70\n" + Key("Space", 60) + Key("Space", 60) + "print PAUSEMANAGER.PauseManager.isPaused\nscreen\n"
			+ Key("Space", 5) + Key("RightArrow", 30) + Key("DownArrow", 3) + Key("Space", 30) + Key("RightArrow", 3) + "print L0.Light.color\n"
			+ Key("DownArrow", 3) + Key("DownArrow", 3) + Key("Space", 30) + Key("DownArrow", 3) + Key("Space", 5) + "print OverLord.GameObject.activeSelf\n",
			new() { ["sign.txt"] = "@Krat\nA letter.\n@Letter\nTWIN\nREAD\n", ["south.txt"] = "South: the sun.", ["note.txt"] = "Find the vizier.",
			["MENU_SCREEN_REBUILD.scene"] = "" }, "A2_R9b", true);
		// The room light comes from renderDefinitions[1]'s inside-room illumination. Quitting to
		// MENU_SCREEN_REBUILD destroys the OverLord, so its print ends in an error.
		Assert.Equal(new[] { "level A2_R9b", "true", "mtextNotes: Find the vizier.", "Text: South: the sun.", "PopName: The Twin Riddles",
			"RGBA(1.000, 1.000, 1.000, 1.000)", "level MENU_SCREEN_REBUILD", "error: unknown object OverLord" },
			Only(shown, "level", "true", "Text", "PopName", "mtextNotes", "RGBA", "error"));
	}

	// A remark that the journal does not have (one a save still names) leaves the journal on the remark it was on.
	[Fact]
	public void ARemarkTheJournalDoesNotHaveLeavesItOnTheRemarkItWasOn()
	{
		const string Seen = "call MObjectsInGame.MObjectsInGame.SetSeened ";
		// The first call marks the only remark as seen. "Gone" is not in menuObjectList, so
		// currObjId must stay 0 and nothing may throw.
		string shown = World.Play("", Journal + $"frames 70\n{Seen}\"The Twin Riddles\" true\n{Seen}\"Gone\" true\nframes 2\nprint MObjectsInGame.MObjectsInGame.currObjId\n",
			new() { ["sign.txt"] = "@Krat\nA letter.\n", ["south.txt"] = "South: the sun.", ["note.txt"] = "Find the vizier." }, "ROOM", true);
		Assert.Equal("level ROOM\nachievement ACH_DETECTIVE\n0\n", shown);
	}

	// The map of R0 and R1 with their icons (DynamicMapIcon) and its chart (SupernaturalMap, another look in R1). The key Au and a ruby
	// lie in R0, the key Fe in R1: Tab shows R0's icons in turn, none for R1 until Krat has been there.
	[Fact]
	public void TheMapShowsTheKeysAndItemsOfVisitedRoomsAndItsChartChangesInR1()
	{
		// Chart is created under MapInGame. R1 is the only room in alternateImages, so the
		// Underworld material shows only there.
		string map = "object Chart MapInGame\n" + World.Scene("""
Chart MeshRenderer SupernaturalMap
Chart.SupernaturalMap: defaultMaterial="Palace" alternateImages[0].roomsToCheck=["R1"] alternateImages[0].materialToChange="Underworld"
MenuInGame.MenuInGame: defaultNote=file:R1.scene
R0 MeshRenderer
	Icon0 SpriteRenderer DynamicMapIcon
R1 MeshRenderer
	Icon1 SpriteRenderer DynamicMapIcon
Icon0.DynamicMapIcon: keyIcons=["Ag","Au","Cu","Fe"] itemIcons=["A3","AR","Bi","Fi","He","A2","A1","Ruby"]
Icon1.DynamicMapIcon: keyIcons=["Ag","Au","Cu","Fe"]
MapInGame.MapInGame: mapRoomList[0].name="R0" mapRoomList[1].name="R1"
KEYMANAGER.KeyManager: keyList[1].roomName="R0" keyList[3].roomName="R1"
OverLord.GameManager2: MOHList[0].MOHroomName="R0" MOHList[0].miniObject=Ruby
""", "Rooms");
		const string Chart = "print Chart.MeshRenderer.material\n", Icons = "print Icon0.SpriteRenderer.sprite\nprint Icon1.SpriteRenderer.sprite\n";
		// Icon0 cycles through R0's key Au and then the ruby 60 frames later. Icon1 stays null
		// until R1 has been visited.
		string shown = World.Play("", map + "frames 70\n" + Chart + "press Tab\nframes 5\n" + Icons + "frames 60\n" + Icons + "press Tab\nframes 5\n"
			+ World.GoTo("R1") + "frames 70\n" + Chart + "press Tab\nframes 5\n" + Icons, new() { ["R1.scene"] = "" }, "R0", true);
		// Au is keyIcons[1] because keyList[1] lies in R0, and Fe is keyIcons[3], from keyList[3]
		// in R1.
		Assert.Equal("level R0\nPalace\nAu\nnull\nRuby\nnull\nlevel R1\nUnderworld\nAu\nFe\n", shown);
	}

	// 0_INTRO_1 with the tutorial prompts (TutorialManager on InstructionPuzzles, kept): the sign shows the Investigate prompt once its
	// icon is full and, read, registers the controls remark and shows the Movement prompt; a LESSON area before Krat shows the Action
	// prompt and, sent M_Activate, the Stealth one. Only in a new game (SaveSlotManager.isNewGame).
	static string Tutorial(bool isNew, string lesson)
	{
		string room = Sign + lesson + World.Scene("""
add Sign PopUpTrigger TutorialInvestigate TutorialMovement
Sign: PopUpTrigger.popName="Controls" TutorialMovement.popUpTrigger=@Sign.PopUpTrigger
""");
		// isNewGame alone decides whether any prompt shows. The reading still registers the
		// Controls remark either way.
		return World.Play(room, World.Scene($"""
InstructionPuzzles Animator TutorialManager
InstructionPuzzles.TutorialManager: tutorialAnimator=@InstructionPuzzles.Animator krat=@Krat.KratSpriteManager
"RENDER MANAGER".SaveSlotManager: isNewGame={(isNew ? "true" : "false")}
""", "OverLord") + "frames 90\npress Space\nframes 60\npress Space\nframes 200\ncall Lesson.TutorialStealth.M_Activate\n",
			new() { ["sign.txt"] = "@Krat\nPress the keys.\n" }, "0_INTRO_1");
	}

	[Fact]
	public void ANewGameShowsEachTutorialPromptWhenItsMomentComes()
	{
		// Action shows first because the lesson area is in front of Krat. Investigate waits for
		// the icon, Movement for the reading, and Stealth for M_Activate.
		Assert.Equal("level 0_INTRO_1\n" + World.Each("Action Investigate", "Showing this animation: {0}\n") + "registering pop up\n"
			+ World.Each("Movement Stealth", "Showing this animation: {0}\n"), Tutorial(true, World.Trigger("Lesson", "(0,0,-2)", "TutorialAction TutorialStealth")));
	}

	[Fact]
	public void AContinuedGameShowsNoTutorialPrompt()
	{
		// The continued game is checked with and without a lesson trigger. Neither case may show a
		// prompt.
		Assert.Equal("level 0_INTRO_1\nregistering pop up\n", Tutorial(false, "object Lesson\nadd Lesson TutorialStealth\n"));
		Assert.Equal("level 0_INTRO_1\nregistering pop up\n", Tutorial(false, World.Trigger("Lesson", "(0,0,-2)", "TutorialAction TutorialStealth")));
	}
}
