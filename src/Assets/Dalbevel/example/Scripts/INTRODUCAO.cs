/*
 * Plays an opening cutscene and an optional second one as timed coroutine chains that send
 * animation messages to the Sahir objects and pause or unpause player control. Start runs Cutscene
 * only while GameManager2.isCutsceneOver is false, hiding the player first; Cutscene sets that
 * flag at its end, so later loads skip it. Cutscene2 is started by an incoming M_Activate message
 * and guarded by hasCutscene2Started. In Update the Cancel key cuts either sequence short by
 * applying its end state at once: player visible and controllable, the Sahir object activated and
 * its blob destroyed.
 */
using UnityEngine;
using System.Collections;

public class INTRODUCAO : MonoBehaviour {
	
	public GameObject KratReference;
	public GameObject OverlordReference;
	public GameObject Sahir;
	public GameObject Sahir2;
	
	public GameObject SahirBlob;
	public GameObject SahirBlob2;
	
	/// <summary>
	/// Each timing field is the delay in seconds before the matching step; Cutscene waits thirteen
	/// times, so with the 2-second defaults it lasts 13 × 2 = 26 seconds.
	/// </summary>
	public float siherPipeTime = 2.0f;
	public float invisibleTime = 2.0f;
	public float sahirSmokeTime1 = 2.0f;
	public float sahirSmokeOutTime1 = 2.0f;
	public float sahirReturnToIdle1 = 2.0f;
	public float sahirSmokeTime2 = 2.0f;
	public float sahirSmokeOutTime2 = 2.0f;
	public float sahirReturnToIdle2 = 2.0f;
	public float sahirSmokeTime3 = 2.0f;
	public float sahirSmokeOutTime3 = 2.0f;
	public float sahirReturnToIdle3 = 2.0f;
	public float sahirTeleportTime = 2.0f;
	public float unpauseTime = 2.0f;
	
	/// <summary>
	/// Cutscene2 waits six times, so with the defaults it lasts 6 × 2 = 12 seconds.
	/// </summary>
	public float showCamerasTime = 2.0f;
	public float sahir2SmokeTime = 2.0f;
	public float sahir2SmokeOutTime = 2.0f;
	public float sahir2ReturnToIdle = 2.0f;
	public float sahir2TeleportTime = 2.0f;
	public float pauseTime2 = 2.0f;
	
	public bool debugMode;
	
	/// <summary>
	/// Set by M_Activate and cleared when Cutscene2 ends or is skipped; it blocks a restart while
	/// running and enables the Cancel skip for it.
	/// </summary>
	public bool hasCutscene2Started;
	
	/// <summary>
	/// Makes showCameras send DoFade at most once per instance, though both Cutscene2 and the skip
	/// path call it.
	/// </summary>
	private bool hasChangedCameras;
	
	void Start () {
		OverlordReference = GameObject.Find("OverLord");

		if(!GameObject.Find("OverLord").GetComponent<GameManager2>().isCutsceneOver) {
			KratReference = GameObject.FindGameObjectWithTag("Player");
			KratReference.renderer.enabled = false;
			KratReference.SendMessage("PauseControl");		
			// Started by name because Update stops it with StopCoroutine("Cutscene"), which only
			// stops coroutines started with a string.
			StartCoroutine("Cutscene");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Once isCutsceneOver is true this branch no longer runs, so a later Cancel press only
		// affects Cutscene2.
		if(cInput.GetKeyDown("Cancel") && !GameObject.Find("OverLord").GetComponent<GameManager2>().isCutsceneOver) {
		
				KratReference.renderer.enabled = true;
				KratReference.SendMessage("UnpauseControl");
		
				Sahir.SendMessage("M_Activate");
		
				Destroy(SahirBlob);
		
				StopCoroutine("Cutscene");
				GameObject.Find("OverLord").GetComponent<GameManager2>().isCutsceneOver = true;
			
		}
		
		// Calling showCameras here covers a skip pressed before Cutscene2 reaches its own fade
		// step.
		if(cInput.GetKeyDown("Cancel") && hasCutscene2Started){
			showCameras();
			
			KratReference.SendMessage("UnpauseControl");
			
			Sahir2.SendMessage("M_Activate");
			Destroy (SahirBlob2);

			StopCoroutine("Cutscene2");
			
			hasCutscene2Started = false;
		}
		
		
	}
	
	IEnumerator Cutscene () {
		
		yield return new WaitForSeconds(siherPipeTime);
		//vai apagar os circles particle
		desligaSiherPipe();
		
		yield return new WaitForSeconds(invisibleTime);
		//fazer Krat voltar a ser visível
		KratReference.renderer.enabled = true;
		
		yield return new WaitForSeconds(sahirSmokeTime1);
		//Sahir - Scene_Start_smokecloud
		this.Sahir.SendMessage("BeSmoke");
		
		yield return new WaitForSeconds(sahirSmokeOutTime1);
		//Sahir - Scene_Start_cloudOut
		this.Sahir.SendMessage("BeSmokeOut");
		
		yield return new WaitForSeconds(sahirReturnToIdle1);
		//Sahir - Scene_Start_idle
		this.Sahir.SendMessage("BeIdle");
		
		
		
		yield return new WaitForSeconds(sahirSmokeTime2);
		//Sahir - Scene_Start_smokecloud2
		this.Sahir.SendMessage("BeSmoke");
		
		yield return new WaitForSeconds(sahirSmokeOutTime2);
		//Sahir - Scene_Start_cloudOut2
		this.Sahir.SendMessage("BeSmokeOut");
		
		yield return new WaitForSeconds(sahirReturnToIdle2);
		//Sahir - Scene_Start_idle2
		this.Sahir.SendMessage("BeIdle");
		
		
		
		yield return new WaitForSeconds(sahirSmokeTime3);
		//Sahir - Scene_Start_smokecloud3
		this.Sahir.SendMessage("BeSmoke");
		
		yield return new WaitForSeconds(sahirSmokeOutTime3);
		//Sahir - Scene_Start_cloudOut3
		this.Sahir.SendMessage("BeSmokeOut");
		
		yield return new WaitForSeconds(sahirReturnToIdle3);
		//Sahir - Scene_Start_idle2
		this.Sahir.SendMessage("BeIdle");
		
		
		
		yield return new WaitForSeconds(sahirTeleportTime);
		//Sahir entra
		this.Sahir.SendMessage("M_Activate");
		
		yield return new WaitForSeconds(unpauseTime);
		//Unpause KratControl
		KratReference.SendMessage("UnpauseControl");

		GameObject.Find("OverLord").GetComponent<GameManager2>().isCutsceneOver = true;
	}
	
	IEnumerator Cutscene2 () {
		// Control is paused at once, before the first wait.
		KratReference.SendMessage("PauseControl");

		yield return new WaitForSeconds(showCamerasTime);
		showCameras();

		yield return new WaitForSeconds(sahir2SmokeTime);
		//Sahir - Scene_Start_smokecloud
		Sahir2.SendMessage("BeSmoke");
		
		yield return new WaitForSeconds(sahir2SmokeOutTime);
		//Sahir - Scene_Start_cloudOut
		Sahir2.SendMessage("BeSmokeOut");
		
		yield return new WaitForSeconds(sahir2ReturnToIdle);
		//Sahir - Scene_Start_idle
		Sahir2.SendMessage("BeIdle");
		
		
		yield return new WaitForSeconds(sahir2TeleportTime);
		//Sahir entra
		Sahir2.SendMessage("M_Activate");
		
		yield return new WaitForSeconds(pauseTime2);
		//Unpause KratControl
		KratReference.SendMessage("UnpauseControl");

		hasCutscene2Started = false;
	}
	
	/// <summary>
	/// Stops emission on the ParticleEmitter of every object tagged CircleParticle.
	/// </summary>
	void desligaSiherPipe () {
		GameObject[] siherPipesArray = GameObject.FindGameObjectsWithTag("CircleParticle");
		
		foreach (GameObject siherPipe in siherPipesArray) {
			siherPipe.GetComponent<ParticleEmitter>().emit = false;
		}
		
	}
	
	void showCameras () {
		if(!hasChangedCameras)
			OverlordReference.SendMessage("DoFade");
		hasChangedCameras = true;
	}
	
	
	/// <summary>
	/// Received through SendMessage; repeat calls are ignored while Cutscene2 runs, but after it
	/// ends or is skipped a new M_Activate starts it again.
	/// </summary>
	void M_Activate () {
		if(!hasCutscene2Started) {
			hasCutscene2Started = true;
			StartCoroutine("Cutscene2");
		}
	}
}
