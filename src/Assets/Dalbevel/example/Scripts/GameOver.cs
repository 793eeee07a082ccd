/*
 * When loaded after the player dies, moves the object tagged Player to (-100,-100,-100), turns the
 * death cameras back on, waits for the save manager's Died coroutine, resets the player's death
 * state, then after waitTime loads the room stored in GameManager2.roomToLoad. Awake caches the
 * audio listener and pause manager, and Start launches CleanUp, which chains into
 * GoBackToLastRoom, so the steps run in that fixed order across frames. Most lookups use
 * GameObject.Find by name, so each named object must exist when its step runs.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {
	
	GameManager2 gameManager;
	KratSpriteManager kratSpriteManager;
	
	public float waitTime;
	
	GameObject kratzord;
	GameObject chave;
	KratKeyCarrier kratKeyCarrierReference;
	ManagaAudioListener managaAudioListener;
	PauseManager pauseManager;
	
	void Awake () {
		kratzord = GameObject.FindGameObjectWithTag("Player");
		// The player is parked here before any cleanup step runs.
		kratzord.transform.position = new Vector3(-100,-100,-100);
		
		managaAudioListener = GameObject.Find("AudioListener").GetComponent<ManagaAudioListener>();
		pauseManager = GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>();
	}
	
	void Start () {
		StartCoroutine(CleanUp());
	}
	
	IEnumerator CleanUp () {
		
		kratzord.GetComponent<KratSpriteManager>().deathConfigs.textCamera.GetComponent<Camera>().enabled = true;
		kratzord.GetComponent<KratSpriteManager>().deathConfigs.wallCamera.GetComponent<Camera>().enabled = true;
		kratzord.GetComponent<KratSpriteManager>().deathConfigs.capsCamera.GetComponent<Camera>().enabled = true;
		kratzord.GetComponent<KratSpriteManager>().deathConfigs.wallInutilCamera.camera.enabled = false;
		
		// Yielding on the Coroutine returned by StartCoroutine suspends CleanUp until the save
		// manager's Died coroutine finishes; the volume, pause and player resets below wait for
		// it.
		yield return GameObject.Find("SAVEMANAGER").GetComponent<SaveManager>().StartCoroutine("Died");
		
		managaAudioListener.targetVolume = 1f;
		pauseManager.canPause = true;
		
		gameManager = GameObject.Find("OverLord").GetComponent<GameManager2>();
		kratSpriteManager = kratzord.GetComponent<KratSpriteManager>();
		kratSpriteManager.morto = false;
		
		kratSpriteManager.deathConfigs.ResetValues();
		
		kratSpriteManager.GetComponent<CharacterController>().isTrigger = false;
		
		kratSpriteManager.GetComponent<KratEmittedSound>().OnWater = false;
		
		kratSpriteManager.SetFullVisibility(false);
		
		StartCoroutine(GoBackToLastRoom());
	}
		
	IEnumerator GoBackToLastRoom () {
		GameObject.Find("MapInGame").SendMessage("UnlockMap");
		
		// waitTime seconds pass between unlocking the map and giving control back.
		yield return new WaitForSeconds(waitTime);
		
		kratSpriteManager.slashTime = 0f;
		
		kratSpriteManager.GetComponent<CharacterMotor>().canControl = true;
		kratSpriteManager.GetComponent<PackedSprite>().Hide(false);
		
		chave = GameObject.FindGameObjectWithTag("KeyWithMe");
		Destroy(chave);
		
		
		// The carried key is reset only when an object named KratKeyCarrier exists in the scene.
		if(GameObject.Find("KratKeyCarrier")){
			kratKeyCarrierReference = GameObject.Find("KratKeyCarrier").GetComponent<KratKeyCarrier>();
			kratKeyCarrierReference.SetKeyCarried("noKey");
		}
		
		if (kratzord.audio.isPlaying == true) {
			kratzord.audio.Stop();
		}
		
		print("time to go!");
		
		// These resets run in the current scene, before LoadLevel replaces it.
		GameObject.Find("MObjectsInGame").GetComponent<MObjectsInGame>().currObjId = 0;
		GameObject.Find("MapInGame").GetComponent<MapInGame>().UpdateRoomsReference();
		
		// gameManager is only assigned in CleanUp, which is why this coroutine is started from
		// CleanUp's last step.
		Application.LoadLevel(gameManager.roomToLoad);
	}
}
