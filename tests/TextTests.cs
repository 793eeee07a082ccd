using System.Collections.Generic;
using System.Linq;
using Xunit;

public class TextTests
{
	// Krat (KratAttackScript, KratAttackArea, his thought and speech balloons) kept under the OverLord (GameManager2).
	const string Boot = """
object OverLord
call OverLord.GameObject.SetActive false
object Input OverLord
add Input InputController
object "RENDER MANAGER" OverLord
add "RENDER MANAGER" TranslationManager
object Volume OverLord
set Volume.GameObject.tag "VolumeManager"
add Volume VolumeManager
object SteamStats OverLord
add SteamStats SteamStats
object GUARDSMANAGER OverLord
add GUARDSMANAGER GuardsManager
set GUARDSMANAGER.GuardsManager.enabled false
object Effect OverLord
add Effect BloomAndLensFlares
object AudioListener OverLord
add AudioListener ManagaAudioListener
object Krat OverLord
set Krat.GameObject.tag "Player"
add Krat BoxCollider CharacterMotor PlatformInputController fixYPosition PackedSprite AudioSource KratEmittedSound KratSpriteManager KratAttackScript
set Krat.KratEmittedSound.audioSource @Krat.AudioSource
set Krat.KratSpriteManager.enabled false
object Dirt Krat
add Dirt MeshRenderer KratDirtFeedback
set Dirt.KratDirtFeedback.One @Dirt
set Dirt.KratDirtFeedback.Two @Dirt
set Dirt.KratDirtFeedback.Three @Dirt
set Dirt.KratDirtFeedback.Four @Dirt
object KratPureSound Krat
add KratPureSound SphereCollider EmittedSound
object Area Krat
set Area.GameObject.tag "KratAttackArea"
add Area BoxCollider AudioSource MeshRenderer KratAttackArea
set Area.BoxCollider.isTrigger true
set Area.MeshRenderer.material.name "AttackArea" # a blank material for KratAttackArea to tint
set Krat.KratAttackScript.cubeAttackArea @Area
object Thought Krat
set Thought.GameObject.tag "KratBalloon"
add Thought AudioSource PackedSprite TextMesh MeshRenderer dotScript KratBalloonSpriteThought
object KratTalk Krat
add KratTalk PackedSprite TextMesh MeshRenderer dotScript KratBalloonSpriteTalk
set KratTalk.KratBalloonSpriteTalk.referenceName "Krat"
add OverLord GameManager2
set OverLord.GameManager2.managaAudioListener @AudioListener
set OverLord.GameManager2.roomToLoad "ROOM_A"
call OverLord.GameObject.SetActive true
""";

	// A room with a sign (a globalRunOnce TextManager), a merchant's balloon and a gate its message line opens.
	const string RoomA = """
object Gate
call Gate.GameObject.SetActive false
add Gate TextMesh
set Gate.TextMesh.text "The shop opens."
object Changer
add Changer SameRoomChanger
set Changer.SameRoomChanger.targetList[0].target @Gate
set Changer.SameRoomChanger.targetList[0].message "enable"
object Merchant
add Merchant AudioSource PackedSprite TextMesh MeshRenderer dotScript NPCBalloonSpriteTalk
set Merchant.NPCBalloonSpriteTalk.referenceName "Merchant"
set Merchant.NPCBalloonSpriteTalk.text3D @Merchant.TextMesh
set Merchant.NPCBalloonSpriteTalk.FalaNPCAudioclip [null]
set Merchant.NPCBalloonSpriteTalk.messageUpwardsList[0].name "OPEN"
set Merchant.NPCBalloonSpriteTalk.messageUpwardsList[0].target @Changer
set Merchant.NPCBalloonSpriteTalk.messageUpwardsList[0].message "M_Activate"
object Sign
set Sign.GameObject.tag "txtManager"
set Sign.Transform.position (0,2,-2)
add Sign BoxCollider TextManager
set Sign.BoxCollider.isTrigger true
set Sign.TextManager.dialogScript file:sign.txt
set Sign.TextManager.globalRunOnce true
""";

	const string Sign = "@Krat\nAn old sign.\n#It reads: MERCHANT\n@Merchant\nWelcome, stranger!\nOPEN\n@Krat\nThanks.\n";

	[Fact]
	public void InvestigatePlaysTheSignLineByLineInTheBalloonsOnceInTheWholeGame()
	{
		const string Next = "press Space\nframes 40\nscreen\n";
		const string Travel = "set OverLord.GameManager2.destinationRoom \"{0}\"\ncall OverLord.GameManager2.M_LoadLevel\nframes 5\n";
		string input = Boot + "\nframes 5\n" + Next + Next + Next + "press Space\nframes 40\n"
			+ string.Format(Travel, "ROOM_B") + string.Format(Travel, "ROOM_A") + Next;
		var files = new Dictionary<string, string> { { "ROOM_A.scene", RoomA }, { "ROOM_B.scene", "" }, { "sign.txt", Sign } };
		string[] shown = Game.Play(input, null, files).Split('\n')
			.Where(l => l.StartsWith("level ") || l.StartsWith("KratTalk:") || l.StartsWith("Merchant:") || l.StartsWith("Gate:")).ToArray();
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
