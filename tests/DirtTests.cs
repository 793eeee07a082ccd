using System.Collections.Generic;
using Xunit;

public class DirtTests
{
	// Krat under the OverLord (GameManager2), his dirt overlays (KratDirtFeedback) and what the save keeps (SaveManager).
	const string Boot = """
object RESETER
add RESETER Reseter
object OverLord
call OverLord.GameObject.SetActive false
object Input OverLord
add Input InputController
object "RENDER MANAGER" OverLord
add "RENDER MANAGER" TranslationManager SaveSlotManager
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
object CameraSet OverLord
set CameraSet.GameObject.tag "Camera Set"
add CameraSet CameraController
set CameraSet.CameraController.enabled false
object GameOver CameraSet
add GameOver Camera
object Krat OverLord
set Krat.GameObject.tag "Player"
add Krat CharacterController CharacterMotor PlatformInputController fixYPosition PackedSprite AudioSource KratEmittedSound KratSpriteManager KratAttackScript
set Krat.KratEmittedSound.audioSource @Krat.AudioSource
object KratPureSound Krat
add KratPureSound SphereCollider EmittedSound
set Krat.KratSpriteManager.makeSound.soundCollider @KratPureSound
object Area Krat
add Area BoxCollider AudioSource MeshRenderer KratAttackArea
set Area.BoxCollider.isTrigger true
set Area.MeshRenderer.material.name "AttackArea"
set Krat.KratAttackScript.cubeAttackArea @Area
object Thought Krat
set Thought.GameObject.tag "KratBalloon"
add Thought AudioSource PackedSprite TextMesh MeshRenderer dotScript KratBalloonSpriteThought
set Thought.KratBalloonSpriteThought.managaAudioListener @AudioListener
object Dirt Krat
object One Dirt
object Two Dirt
object Three Dirt
object Four Dirt
object Visible Dirt
object Choron Dirt
add One MeshRenderer PackedSprite
add Two MeshRenderer PackedSprite
add Three MeshRenderer PackedSprite
add Four MeshRenderer PackedSprite
add Visible MeshRenderer PackedSprite
add Choron MeshRenderer
call Choron.GameObject.SetActive false
set One.PackedSprite.animations[0].name "Run Side"
add Dirt KratDirtFeedback
set Dirt.KratDirtFeedback.One @One
set Dirt.KratDirtFeedback.Two @Two
set Dirt.KratDirtFeedback.Three @Three
set Dirt.KratDirtFeedback.Four @Four
set Dirt.KratDirtFeedback.Visible @Visible
set Dirt.KratDirtFeedback.Choron @Choron
object Key Dirt
add Key MeshRenderer PackedSprite KratKeyCarrier
set Key.KratKeyCarrier.AgAnim @Key
set Key.KratKeyCarrier.AuAnim @Key
set Key.KratKeyCarrier.CuAnim @Key
set Key.KratKeyCarrier.FeAnim @Key
set Key.KratKeyCarrier.HgAnim @Key
set Key.KratKeyCarrier.PbAnim @Key
set Key.KratKeyCarrier.SnAnim @Key
set Key.KratKeyCarrier.KiwiAnim @Key
set Key.KratKeyCarrier.LesserAnim @Key
set Key.KratKeyCarrier.kratSpriteManagerReference @Krat
object PAUSEMANAGER OverLord
add PAUSEMANAGER PauseManager
set PAUSEMANAGER.PauseManager.enabled false
object Fader OverLord
add Fader GUITexture FadeTexture
set Fader.FadeTexture.theTexture @Fader
set Fader.FadeTexture.pauseManagerReference @PAUSEMANAGER
add OverLord GameManager2
set OverLord.GameManager2.managaAudioListener @AudioListener
set OverLord.GameManager2.roomToLoad "ROOM"
set OverLord.GameManager2.a3GambitGuardDead [false,false,false,false,false,false]
object SAVEMANAGER OverLord
add SAVEMANAGER Camera KeyManager ChangeMan InvestigationManager MapInGame MObjectsInGame SaveIcon SaveManager
set SAVEMANAGER.MapInGame.enabled false
set SAVEMANAGER.MObjectsInGame.enabled false
set SAVEMANAGER.SaveIcon.enabled false
set SAVEMANAGER.KeyManager.keyList[6].guardId -1
set SAVEMANAGER.MObjectsInGame.menuObjectList []
set SAVEMANAGER.SaveManager.overLordReference @OverLord
set SAVEMANAGER.SaveManager.keyManagerReference @SAVEMANAGER
set SAVEMANAGER.SaveManager.investigationManagerReference @SAVEMANAGER
set SAVEMANAGER.SaveManager.changeManReference @SAVEMANAGER
set SAVEMANAGER.SaveManager.kratReference @Krat
set SAVEMANAGER.SaveManager.kratDirtfeedback @Dirt
set SAVEMANAGER.SaveManager.kratBallonThoughtReference @Thought
set SAVEMANAGER.SaveManager.mapInGameReference @SAVEMANAGER
set SAVEMANAGER.SaveManager.mObjectsInGameReference @SAVEMANAGER
set SAVEMANAGER.SaveManager.caps @GameOver
set SAVEMANAGER.SaveManager.floor @GameOver
set SAVEMANAGER.SaveManager.wall @GameOver
set SAVEMANAGER.SaveManager.intro @GameOver
set SAVEMANAGER.SaveManager.saveIcon @SAVEMANAGER
call OverLord.GameObject.SetActive true
""";

	// A room left and entered again by its own door, with two splashes of blood on Krat's way from the door.
	const string Room = """
object Door
set Door.GameObject.tag "Door"
set Door.Transform.position (6,2,0)
add Door BoxCollider Door2
set Door.BoxCollider.isTrigger true
set Door.Door2.destinationRoom "ROOM"
object Spawn Door
add Spawn InnerSpawnPoint
set Spawn.Transform.position (4,2,0)
object Blood
set Blood.Transform.position (2,2,0)
add Blood BoxCollider SplashBlood
set Blood.BoxCollider.isTrigger true
object Blood2
set Blood2.Transform.position (0,2,0)
add Blood2 BoxCollider SplashBlood
set Blood2.BoxCollider.isTrigger true
""";

	// The seal whose breaking (its animation's ActivateChoron4) gives Krat the choron.
	const string Seal = """
object Seal
call Seal.GameObject.SetActive false
object KratSoundChorun1 Seal
object KratSoundChorun2 Seal
object KratSoundChorun3 Seal
add KratSoundChorun1 AudioSource
add KratSoundChorun2 AudioSource
add KratSoundChorun3 AudioSource
object shineLightChoron1 Seal
object shineLightChoron2 Seal
add shineLightChoron1 Light
add shineLightChoron2 Light
object Sahir Seal
add Sahir PackedSprite Sahir
set Sahir.Sahir.enabled false
add Seal MeshRenderer PackedSprite BrokenSeal
set Seal.MeshRenderer.materials [null,null,null]
set Seal.BrokenSeal.sealChoron @Seal
set Seal.BrokenSeal.sealChoronHalo @Seal
set Seal.BrokenSeal.sahirReference @Sahir
call Seal.GameObject.SetActive true
""";

	// Krat runs into the first splash (25), is saved, runs into the second (50), is loaded (SaveManager.Died) and
	// goes out by the door and in again.
	const string Play = """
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
		string input = string.Join("\n", Boot, Play, Seal, "frames 1", "call Seal.BrokenSeal.ActivateChoron4", "print Choron.GameObject.activeSelf\n");
		string shown = Game.Play(input, null, new Dictionary<string, string> { ["ROOM.scene"] = Room });
		Assert.Equal("level ROOM\n25\ntrue\nRun Side\ntrue\nlevel ROOM\ntrue\nfalse\nfalse\ntrue\n", shown);
	}
}
