/*
 * Runs a new game in ROOM_A, where the sign's script comes from the file sign.txt, and presses
 * Space through the dialogue. It then leaves for ROOM_B, comes back and presses Space once more.
 * Only the level, balloon, gate and exception lines of the output are compared, so other screen
 * output does not affect the test.
 */
using System.Linq;
using Xunit;

// Dialogue scripts (TextManager) played through Krat's and an NPC's balloons in the world.
public class TextTests
{
	// A room with a sign (a globalRunOnce TextManager), a merchant's balloon and a gate its message line opens.
	static readonly string RoomA = World.Trigger("Sign", "(0,2,-2)", "TextManager", "txtManager") + World.Scene("""
Sign.TextManager: dialogScript=file:sign.txt globalRunOnce=true
Gate
call Gate.GameObject.SetActive false
add Gate TextMesh
Gate.TextMesh: text="The shop opens."
Changer SameRoomChanger
Changer.SameRoomChanger.targetList[0]: target=@Gate message="enable"
Merchant AudioSource PackedSprite TextMesh MeshRenderer dotScript NPCBalloonSpriteTalk
Merchant.NPCBalloonSpriteTalk: referenceName="Merchant" text3D=@Merchant.TextMesh FalaNPCAudioclip=[null]
Merchant.NPCBalloonSpriteTalk.messageUpwardsList[0]: name="OPEN" target=@Changer message="M_Activate"
""");

	const string Sign = "@Krat\nAn old sign.\n#It reads: MERCHANT\n@Merchant\nWelcome, stranger!\nOPEN\n@Krat\nThanks.\n";

	[Fact]
	public void InvestigatePlaysTheSignLineByLineInTheBalloonsOnceInTheWholeGame()
	{
		// Each step advances the dialogue, waits 40 frames, then dumps the screen.
		const string Next = "press Space\nframes 40\nscreen\n";
		// The fourth Space has no screen dump; the last step after coming back checks that the
		// run-once sign stays silent.
		string input = "frames 5\n" + Next + Next + Next + "press Space\nframes 40\n" + World.GoTo("ROOM_B") + "frames 5\n" + World.GoTo("ROOM_A") + "frames 5\n" + Next;
		// ROOM_B's scene is empty, so that room is only a place to leave to and return from.
		string[] shown = World.Play(RoomA, input, new() { ["ROOM_B.scene"] = "", ["sign.txt"] = Sign }, "ROOM_A").Split('\n')
			.Where(l => l.StartsWith("level ") || l.StartsWith("KratTalk:") || l.StartsWith("Merchant:") || l.StartsWith("Gate:") || l.Contains("Exception")).ToArray();
		// After the return, both balloons stay blank, so the sign did not replay.
		Assert.Equal(new[] {
			"level ROOM_A",
			"KratTalk: An old sign.\\nIt reads: MERCHANT", "Merchant: ",
			"KratTalk:  ", "Merchant: Welcome, stranger!",
			"KratTalk: Thanks.", "Gate: The shop opens.", "Merchant:  ",
			"level ROOM_B", "level ROOM_A",
			"KratTalk:  ", "Merchant: ",
		}, shown);
	}
}
