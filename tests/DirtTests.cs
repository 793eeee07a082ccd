using Xunit;

// Krat's dirt overlays (KratDirtFeedback) in the world: blood dirties him, the overlay lasts over rooms, saves and the choron.
public class DirtTests
{
	// A room left and entered again by its own door, with two splashes of blood on Krat's way from the door.
	static readonly string Room = World.Door("Door", 0, "(6,2,0)", "(-2,0,0)", "ROOM", 0) + World.Trigger("Blood", "(2,2,0)", "SplashBlood") + World.Trigger("Blood2", "(0,2,0)", "SplashBlood");

	// The seal whose breaking (its animation's ActivateChoron4) gives Krat the choron.
	static readonly string Seal = World.Scene("""
Seal
call Seal.GameObject.SetActive false
	Sahir PackedSprite Sahir
	KratSoundChorun1 AudioSource
	KratSoundChorun2 AudioSource
	KratSoundChorun3 AudioSource
	shineLightChoron1 Light
	shineLightChoron2 Light
Sahir.Sahir: enabled=false
add Seal MeshRenderer PackedSprite BrokenSeal
Seal.MeshRenderer: materials=[null,null,null]
Seal.BrokenSeal: sealChoron=@Seal sealChoronHalo=@Seal sahirReference=@Sahir
""")
		+ "call Seal.GameObject.SetActive true\n";

	// Krat runs into the first splash (25), is saved, runs into the second (50), is loaded (SaveManager.Died) and
	// goes out by the door and in again.
	const string Play = """
set One.PackedSprite.animations[0].name "Run Side"
hold LeftArrow
frames 20
release LeftArrow
print Krat.KratSpriteManager.currDirt
print One.MeshRenderer.enabled
print One.PackedSprite.cur.name
call SAVEMANAGER.SaveManager.SaveGameState
hold LeftArrow
frames 12
release LeftArrow
print Two.MeshRenderer.enabled
call SAVEMANAGER.SaveManager.Died
hold RightArrow
frames 60
release RightArrow
frames 120
print One.MeshRenderer.enabled
print Two.MeshRenderer.enabled
print Choron.GameObject.activeSelf

""";

	[Fact]
	public void BloodDirtiesKratAndTheOverlayLastsOverRoomsSavesAndTheChoron()
	{
		// The seal is built only after Play has run, so the choron's first print comes before any
		// seal exists and the second comes after ActivateChoron4.
		string shown = World.Play(Room, Play + Seal + "frames 1\ncall Seal.BrokenSeal.ActivateChoron4\nprint Choron.GameObject.activeSelf\n");
		// 25 is the dirt after the first splash. After the load, only One shows: Two's splash came
		// after the save, so its overlay is gone. The choron stays inactive until ActivateChoron4.
		Assert.Equal("level ROOM\n25\ntrue\nRun Side\ntrue\nlevel ROOM\ntrue\nfalse\nfalse\ntrue\n", shown);
	}
}
