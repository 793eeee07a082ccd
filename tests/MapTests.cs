using Xunit;

// The map page of the pause menu (MapInGame): the rooms Krat visited, his room, the warps; kept by a save, shut by death and dial puzzles.
public class MapTests
{
	// The map of three rooms R0-R2 and a warp W, a blank note, and the help of the dial puzzles (DialHelp).
	static readonly string Map = "object W Warps\nadd W MeshRenderer\n"
		+ "set MapInGame.MapInGame.warpZonesList[0].name \"W\"\nset MenuInGame.MenuInGame.defaultNote file:R0.scene\n"
		+ World.Each("0 1 2", "object R{0} Rooms\nadd R{0} MeshRenderer\nset R{0}.Transform.position ({0}0,0,7)\nobject Icon R{0}\nadd R{0}/Icon SpriteRenderer DynamicMapIcon\n"
			+ "set MapInGame.MapInGame.mapRoomList[{0}].name \"R{0}\"\n")
		+ "object DialHelp OverLord\nadd DialHelp Canvas Animator DialHelp\n"
		+ "set DialHelp.DialHelp.helpCanvas @DialHelp.Canvas\nset DialHelp.DialHelp.puzzleHelpAnimator @DialHelp.Animator\n";

	/// <summary>
	/// The activator unlocks W when R0 loads, so entering R0 is enough.
	/// </summary>
	const string R0 = "object Warp\nadd Warp MapWarpActivator\nset Warp.MapWarpActivator.activationMethod onLevelLoaded\nset Warp.MapWarpActivator.targetRoom \"W\"\n";

	// R0 unlocks warp W on entry; the game is saved in R1; Krat dies in R2 (the map is locked), the save is loaded back and he is
	// in R1 again: Tab (Map) opens the pause menu on the map, with R0 and R1 shown, R2 not, W unlocked and the arrow on R1.
	[Fact]
	public void MapShowsTheSavedVisitsAndWarpsAndStaysShutDuringDeathAndDialPuzzles()
	{
		string open = "press Tab\nframes 5\nprint MenuInGame.MenuInGame.isActive\n";
		// Each room sits at (N0,0,7), so R1 is at (10,0,7), where the arrow ends. The map stays
		// shut right after death, opens once GAME_OVER returns Krat to R1, and shuts again during
		// the dial puzzle.
		string shown = World.Play(R0, Map + "frames 3\n" + World.GoTo("R1") + "frames 3\ncall SAVEMANAGER.SaveManager.SaveGameState\n"
			+ World.GoTo("R2") + "frames 3\ncall Krat.KratSpriteManager.activateMessage 0\nframes 2\n" + open + "frames 600\n" + open
			+ World.Each("R0 R1 R2 W", "print {0}.MeshRenderer.enabled\n") + "print Arrow.Transform.position\n" + open
			+ "call DialHelp.DialHelp.SetIsInPuzzle true \"Dial\" 0\n" + open,
			new() { ["R1.scene"] = "", ["R2.scene"] = "", ["GAME_OVER.scene"] = "object Screen\nadd Screen GameOver\n" }, "R0", true);
		// R2 was visited only after the save, so it stays hidden once the save is loaded.
		Assert.Equal("level R0\nlevel R1\nlevel R2\nfalse\nlevel GAME_OVER\ntime to go!\nlevel R1\ntrue\ntrue\ntrue\nfalse\ntrue\n(10.0, 0.0, 7.0)\nfalse\nfalse\n", shown);
	}
}
