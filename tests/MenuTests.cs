/*
 * Drives the title screen through scripted input and checks everything the run prints. Title
 * builds the prefabs that MenuController instantiates, the event system, the confirm dialog, the
 * buttons and a Menu object that is only turned on after all its references are set. Video is a
 * reusable script of option changes. Each test appends commands such as press, click, call, print,
 * frames and screen, then compares the whole output string, so one extra or missing log line fails
 * it. One test chains two runs to see options return, and the last builds the legacy Menu
 * component instead of MenuController.
 */
using System.Linq;
using Xunit;

// The title menus and the options: the main menu (MenuController) with its RENDER MANAGER and InputController made
// from prefabs, the video options, opt.data between runs, rebinding, the language switch, and the legacy 3D menu.
public class MenuTests
{
	/// <summary>
	/// Prefabs is deactivated before its children are added, so RenderPrefab and InputPrefab stay
	/// inert templates; the tests then address the instances as "RENDER MANAGER" and
	/// InputController. Menu is also built inactive and switched on last, so MenuController starts
	/// with every field assigned. darkRooms holding "0_0" and the illumination of
	/// renderDefinitions[1] are what the video test reads back in room 0_0. The trailing two frames
	/// let the menu start before any test command runs.
	/// </summary>
	static readonly string Title = World.Scene("""
Prefabs
call Prefabs.GameObject.SetActive false
	RenderPrefab TranslationManager SaveSlotManager
		Sun Light
		Moon Light
add RenderPrefab RenderSettingsManager OptionsManager
	InputPrefab InputController InputReader
RenderPrefab.RenderSettingsManager: darkRooms=["0_0"]
RenderPrefab.RenderSettingsManager.renderDefinitions[1]: darkRoomIllumination=rgba(0.5,0.5,0.5,1)
EventSystem EventSystem StandalonecInputModule
BGM Animator
SteamManager
Fader Animator
PressAny Animator
	PressText Animator
Confirm Animator
	Head
	Message Text
	Yes
Continue Button
Options Button
NewGame Button MainMenuNavigationChanger
NewGame.MainMenuNavigationChanger: buttonToChange=@Continue.Button navigationToChange="Down" buttonToSubstitute=@Options.Button
keyboard
	Action Button ButtonSetup
	Stealth Button ButtonSetup
keyboard/Action.ButtonSetup: inputType=1
keyboard/Stealth.ButtonSetup: inputType=1
keyboard/Action.Button.onClick.calls[0]: target=@keyboard/Action methodName="InputSetUp"
Menu
call Menu.GameObject.SetActive false
add Menu AudioSource Animator MenuController
	Quality QualitySettingsSelector
		QualityText Text
	Resolution ResolutionSelector
		ResolutionText Text
Menu.MenuController: standaloneInput=@EventSystem.StandalonecInputModule eventSystem=@EventSystem.EventSystem continueButton=@Continue
Menu.MenuController: renderManagerPrefab=@RenderPrefab inputControllerPrefab=@InputPrefab pressAnyButtonAnimator=@PressAny.Animator
Menu.MenuController: faderAnimator=@Fader.Animator menuAnimator=@Menu.Animator confirmationScreenAnimator=@Confirm.Animator
Menu.MenuController: quitConfirmationDialogs=["Quit?","Sair?","Quitter?"] defaultConfirmationDialogs=["Defaults?"]
NewGame.Button.onClick.calls[0]: target=@Menu methodName="StartGame"
call Menu.GameObject.SetActive true
""") + "frames 2\n";

	/// <summary>
	/// Quality goes down two steps, resolution up one, and the light to definition 1; the video
	/// test expects "Low" and 1366x768, and the next run expects currDefinitionLvl 1.
	/// </summary>
	const string Video = "call Quality.QualitySettingsSelector.ChangeQualitySettings -1\ncall Quality.QualitySettingsSelector.ChangeQualitySettings -1\n"
		+ "call Resolution.ResolutionSelector.ChangeResolution 1\ncall \"RENDER MANAGER\".RenderSettingsManager.M_ChangeLight 1\n";

	[Fact]
	public void AnyButtonOpensTheMenuWithoutContinueThenNewGameFadesIntoTheFirstRoom()
	{
		// No save file is given, so Continue must stay non-interactable and NewGame's down
		// navigation must skip to Options, as the MainMenuNavigationChanger in Title asks.
		string shown = Game.Play(Title + "press Space\nframes 3\nprint Menu.Animator.state\nprint Continue.Button.interactable\n"
			+ "print NewGame.Button.navigation.selectOnDown\nclick NewGame\nframes 2\nprint Fader.Animator.state\nframes 60\n");
		// After 60 frames the fade has finished and room 0_0 has loaded.
		Assert.Equal("TitleFirstLayer\nfalse\nOptions\nFadeOut\nlevel 0_0\n", shown);
	}

	[Fact]
	public void QuitAsksInTheChosenLanguageThenQuits()
	{
		// The language is switched to fr before ConfirmQuit, so the message shown is the third
		// entry of quitConfirmationDialogs.
		string shown = Game.Play(Title + "call \"RENDER MANAGER\".TranslationManager.ChangeLanguage fr\ncall Menu.MenuController.ConfirmQuit\n"
			+ "frames 1\nprint Message.Text.text\ncall Menu.MenuController.ConfirmYes\nframes 90\nprint Menu.MenuController.menuState\n");
		// The same first line also comes before the delete and defaults confirmations in the other
		// tests.
		Assert.Equal("doing shit\nQuitter?\nOpa, saindo aqui.\n", shown);
	}

	[Fact]
	public void TheVideoOptionsSetTheFirstRoomsEffectsAndLight()
	{
		// Room 0_0 gets an effect camera with Vignetting and a PerformanceManager pointing at it,
		// so entering the room applies the chosen quality.
		string room = "object Effect\nadd Effect Camera Vignetting BloomAndLensFlares\nobject Performance\nadd Performance PerformanceManager\n"
			+ "set Performance.PerformanceManager.effectCamera @Effect\n";
		// The third argument supplies files by name; here it is the scene loaded for room 0_0.
		string shown = Game.Play(Title + Video + "frames 1\nscreen\nclick NewGame\nframes 70\nprint Effect.Vignetting.enabled\nprint Sun.Light.color\n",
			null, new() { ["0_0.scene"] = room });
		// With quality Low, Vignetting ends disabled, and Sun takes the 0.5 grey
		// darkRoomIllumination because 0_0 is listed in darkRooms.
		Assert.Equal("3\nQualityText: Low\nResolutionText: 1366x768\nlevel 0_0\nfalse\nRGBA(0.500, 0.500, 0.500, 1.000)\n", shown);
	}

	[Fact]
	public void TheOptionsSavedInOptDataComeBackAtTheNextRun()
	{
		// The first run changes the video options, switches to pt_br, rebinds Action to S
		// (Action's onClick calls InputSetUp, then S is pressed), and closes the options with
		// HideOptions.
		string first = Title + Video + "call \"RENDER MANAGER\".TranslationManager.ChangeLanguage pt_br\nclick keyboard/Action\nframes 2\npress S\nframes 2\n"
			+ "call Menu.MenuController.HideOptions\n";
		// The second run sets nothing itself, so every value it prints must come from the first
		// run.
		string next = Title + "screen\nprint \"RENDER MANAGER\".RenderSettingsManager.currDefinitionLvl\ncall InputController.InputController.GetGameplayKeys 1\n";
		// The swap line belongs to the first run. The rest is the second run: options loaded, the
		// quality text in pt_br, definition 1, and S and A swapped in fifth and sixth place.
		Assert.Equal("3\nSwapping: Stealth to A & Action to S\nLoadingOptionsData\nChanging Controls\nQualityText: Baixa\nResolutionText: 1366x768\n1\n"
			+ "[UpArrow, DownArrow, LeftArrow, RightArrow, S, A, Space, Return, Tab, Escape]\n", Game.Play(first, null, null, next));
	}

	[Fact]
	public void TheSavesDeleteKeyAsksOnlyWhenASaveSlotIsSelectedThenDeletesThatSlot()
	{
		// Three slots numbered 0 to 2; only save1.data exists, so slot 1 is the one with a save.
		// The MenuAlternate button calls DeleteSelectedSaveSlot.
		string saves = World.Scene("""
MenuAlternate Button
MenuAlternate.Button.onClick.calls[0]: target=@Menu methodName="DeleteSelectedSaveSlot"
Menu.MenuController: deleteConfirmationDialogs=["Delete?"] saveLowbarButtons=[@MenuAlternate]
""") + World.Each("0 1 2", "object SaveSlot{0}\nadd SaveSlot{0} Button SaveSlot\nset SaveSlot{0}.SaveSlot.saveSlotNumber {0}\n");
		// Return asks, ConfirmYes accepts, and 40 frames let the confirm screen close.
		const string Delete = "press Return\nframes 2\ncall Menu.MenuController.ConfirmYes\nframes 40\n";
		// With Options selected the Delete steps must ask nothing; with SaveSlot1 selected they
		// ask once and remove the only save.
		string shown = Game.Play(Title + saves + "call Menu.MenuController.ShowSaveSlots\nframes 40\ncall EventSystem.EventSystem.SetSelectedGameObject @Options\n" + Delete
			+ "call EventSystem.EventSystem.SetSelectedGameObject @SaveSlot1\n" + Delete + "print Message.Text.text\nprint \"RENDER MANAGER\".SaveSlotManager.hasSaves\n",
			null, new() { ["save1.data"] = "" });
		// the lines of the saves' dates that SaveSlotManager prints at its start are left out
		Assert.Equal("doing shit\nDelete?\nfalse\n", string.Join("\n", shown.Split('\n').Where(l => !l.Contains("      "))));
	}

	[Fact]
	public void RebindingAKeyInUseSwapsThemAndDefaultsRevertOnlyTheKeysTab()
	{
		// The panels are Quality, keyboard, gamepad and Lowbar; tab 1 is the keys tab. Its
		// MenuDefaults button calls ConfirmDefaults.
		string tabs = World.Scene("""
Lowbar
	MenuDefaults Button
MenuDefaults.Button.onClick.calls[0]: target=@Menu methodName="ConfirmDefaults"
Menu.MenuController: optionsLowbarButtons=[@MenuDefaults]
gamepad
Tabs OptionsTabManager
	VideoTab Animator Button
	KeysTab Animator Button
	PadTab Animator Button
Tabs.OptionsTabManager: menuController=@Menu.MenuController tabAnimators=[@VideoTab.Animator,@KeysTab.Animator,@PadTab.Animator]
Tabs.OptionsTabManager: panels=[@Quality,@keyboard,@gamepad,@Lowbar]
""");
		// Prints the gameplay key set 1 in slot order, as the expected lists show.
		const string Keys = "call InputController.InputController.GetGameplayKeys 1\n";
		// On the keys tab: rebind Action to S, press a joystick button to switch to gamepad input,
		// press Tab, confirm defaults, then rebind again on the reverted keys.
		string shown = Game.Play(Title + Video + tabs + "frames 1\ncall Tabs.OptionsTabManager.ChangeTab 1\nframes 10\nclick keyboard/Action\nframes 2\npress S\nframes 2\n" + Keys
			+ "press JoystickButton3\nframes 2\nprint InputController.InputReader.isUsingGamepad\npress Tab\nframes 2\n"
			+ "call Menu.MenuController.ConfirmYes\nframes 40\n" + Keys + "screen\nclick keyboard/Action\nframes 2\npress S\nframes 2\n" + Keys);
		// Defaults put A and S back in their places while ResolutionText still reads 1366x768, so
		// only the keys tab was reset; the second rebind swaps them again.
		Assert.Equal("3\n0\ndisabling joystick tab\nhas no joysticks: True\nSwapping: Stealth to A & Action to S\n"
			+ "[UpArrow, DownArrow, LeftArrow, RightArrow, S, A, Space, Return, Tab, Escape]\nwe should be here\ntrue\ndoing shit\nwe should be here\n"
			+ "[UpArrow, DownArrow, LeftArrow, RightArrow, A, S, Space, Return, Tab, Escape]\nResolutionText: 1366x768\nSwapping: Stealth to A & Action to S\n"
			+ "[UpArrow, DownArrow, LeftArrow, RightArrow, S, A, Space, Return, Tab, Escape]\n", shown);
	}

	[Fact]
	public void ALanguageButtonTranslatesTheMenuTextsSpritesAndMaterials()
	{
		// NewGame has six translations at font size 40, Logo a sprite, and pt_br a button that
		// calls ChangeLanguage on "RENDER MANAGER".
		string scene = World.Scene("""
"RENDER MANAGER" TranslationManager
NewGame Text
NewGame.Text: fontSize=40
add NewGame TranslateableText
NewGame.TranslateableText: stringList=["New Game","Novo Jogo","Nouveau jeu","Nova hra","Neues Spiel","Novaya igra"]
Logo SpriteRenderer
Logo.SpriteRenderer: sprite="Logo"
add Logo TranslateableSprite
pt_br Button
pt_br.Button.onClick.calls[0]: target=@"RENDER MANAGER" methodName="ChangeLanguage" argument="pt_br"
""");
		// Sign gets its TranslateableMaterial only after pt_br is chosen. The files provided are
		// the pt_br and ru logos and the pt_br Sign material.
		string shown = Game.Play(scene + "frames 2\nclick pt_br\nframes 1\nscreen\nobject Sign\nadd Sign MeshRenderer\nset Sign.MeshRenderer.material.name \"Sign\"\n"
			+ "add Sign TranslateableMaterial\nprint Sign.MeshRenderer.material\ncall \"RENDER MANAGER\".TranslationManager.ChangeLanguage ru\nframes 1\nscreen\n"
			+ "print NewGame.Text.fontSize\n", null, new() { ["Resources/pt_br_Logo.png"] = "", ["Resources/ru_Logo.png"] = "", ["Resources/Sign_pt_br.mat"] = "" });
		// Under ru the sprite is ru_Logo, the text is the sixth entry, and fontSize drops from 40
		// to 28.
		Assert.Equal("pt_br_Logo\nNewGame: Novo Jogo\nSign_pt_br\nru_Logo\nNewGame: Novaya igra\n28\n", shown);
	}

	[Fact]
	public void ADialogueIsReadFromTheChosenLanguagesText()
	{
		// currentLanguage is set directly instead of through ChangeLanguage. The TextManager reads
		// Resources/sign_pt_br.txt in place of sign.txt.
		string shown = World.Play(World.Trigger("Sign", "(0,2,-2)", "TextManager", "txtManager") + "set Sign.TextManager.dialogScript file:sign.txt\n",
			"set \"RENDER MANAGER\".TranslationManager.currentLanguage pt_br\nframes 5\ncall Sign.TextManager.M_Activate\nframes 40\nscreen\n",
			new() { ["sign.txt"] = "@Krat\nAn old sign.\n", ["Resources/sign_pt_br.txt"] = "@Krat\nUma placa velha.\n" });
		// The printed line is the pt_br text, not the one in sign.txt.
		Assert.Equal("level ROOM\nThought:  \nKratTalk: Uma placa velha.\n", shown);
	}

	[Fact]
	public void TheLegacyMenuAsksBeforeANewGameOverASave()
	{
		// SaveSlotManager is disabled with currentSaveSlot 1 and save1.data present, so starting a
		// new game meets an existing save. Each mesh named in the list is created and assigned to
		// the Menu field of the same name.
		string scene = World.Scene("""
InputController InputController
"RENDER MANAGER" TranslationManager SaveSlotManager
"RENDER MANAGER".SaveSlotManager: enabled=false currentSaveSlot=1
Fader GUITexture FadeTextureMenu
Fader.FadeTextureMenu: theTexture=@Fader.GUITexture
pressEnter MeshRenderer PressEnter
Ambience
call Ambience.GameObject.SetActive false
add Ambience AmbienceAudioPlayer
Cam Camera
Guards AudioSource GuardMenuJukebox
Guards.GuardMenuJukebox: defaultAudioSource=@Guards.AudioSource walk=["Step"]
Menu
call Menu.GameObject.SetActive false
add Menu AudioSource Menu
Menu.Menu: audioSource=@Menu.AudioSource ambienceAudioPlayer=@Ambience.AmbienceAudioPlayer menuCamera=@Cam titleScreenCameraPos=(0,10,0) menuScreenCameraPos=(0,20,0)
""") + World.Each("newGameMesh continueMesh optionsMesh creditsMesh quitMesh confirmMulti confirmQuit confirmNew confirmYes00 confirmYes01 confirmNo00 confirmNo01",
			"object {0}\nadd {0} MeshRenderer\nset Menu.Menu.{0} @{0}\n") + "call Menu.GameObject.SetActive true\n";
		// Space leaves the title, and option starts at 1. UpArrow moves to 0, and Space there
		// opens the new-game confirmation with No highlighted. RightArrow moves to Yes with a
		// guard step sound, and a last Space starts the game.
		string shown = Game.Play(scene + "frames 5\npress Space\nframes 5\nprint Menu.Menu.option\npress UpArrow\nframes 3\nprint Menu.Menu.option\n"
			+ "press Space\nframes 5\nprint Menu.Menu.currentMenuState\nprint confirmNo01.GameObject.activeSelf\npress RightArrow\nframes 3\n"
			+ "print confirmYes01.GameObject.activeSelf\nprint Guards.AudioSource.clip\npress Space\nframes 60\n", null, new() { ["save1.data"] = "" });
		// The final line shows the OPENING level loaded once Yes is taken.
		Assert.Equal("1\n0\nnewGameConfirm\ntrue\ntrue\nStep\nlevel OPENING\n", shown);
	}
}
