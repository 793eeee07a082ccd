/*
 * Runs the closing cutscene. Random lightning strikes flip the view between two camera-and-light
 * setups. A seal of twelve tinted materials and two animated circles fade in and out, and the
 * player's meshes dissolve. Achievements are then granted and a credit roll plays before the menu
 * scene loads. Start hides the seal and credit planes, and Update schedules strikes, each guarded
 * by isBusy until the Lightning coroutine clears it; VanishKrat leads to EndGame, which starts
 * CreditSequence after eight seconds. FadeMaterial is the alpha tween shared by the seal, circles
 * and credits, and many fades run at once as separate coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class FinalManager : MonoBehaviour {

	private Camera Intro1;
	private Camera Caps;
	private Camera Puzzle;
	
	/// <summary>
	/// Seconds the flash camera stays up before and after the view swap, so one strike lasts about
	/// twice this.
	/// </summary>
	public float lightningDelay = 0.1f;


	/// <summary>
	/// A true value fires one strike on the next Update, ignoring isBusy, and is then reset to
	/// false.
	/// </summary>
	public bool KABOOM;

	/// <summary>
	/// Lightning picks an index from 0 to 5, so the list needs at least six clips.
	/// </summary>
	public List<AudioClip> kaboomSounds;
	public AudioClip circleClip;
	public AudioClip sealClip;
	public AudioClip vooshClip;
	public AudioClip creditsMusic;

	public PackedSprite circle00;
	public PackedSprite circle09;
	/// <summary>
	/// Start and the fades address materials 0 through 11, so this renderer needs at least twelve
	/// materials.
	/// </summary>
	public MeshRenderer seal;

	/// <summary>
	/// Fade-in scales the gap from start alpha to target by fadeInCurve at elapsed/total time;
	/// fade-out sets target alpha times fadeOutCurve and only ends once that curve yields 0 or
	/// less.
	/// </summary>
	public AnimationCurve fadeInCurve;
	public AnimationCurve fadeOutCurve;

	public GameObject lightGlobalRuins;
	public GameObject lightGlobalPalace;

	private KratSpriteManager kratReference;

	/// <summary>
	/// Set by VanishKrat; Update then reapplies pauseControl on the player every frame.
	/// </summary>
	private bool forceStop;

	/// <summary>
	/// Target alphas and durations for the seal's staged fade-in (Ready), its full glow (Max) and
	/// its vanish.
	/// </summary>
	public float alphaSealReady = 0.8f;
	public float alphaNameReady = 0.8f;
	public float alphaMax = 1.0f;

	public float timeNameReady = 1.0f;
	public float timeSealReady = 1.0f;
	public float timeMax = 1.0f;
	public float timeVanish = 1.0f;


	public Transform octagramCensers; // Para ativar as fachas





	/// <summary>
	/// Bounds in seconds for the random gap between automatic strikes; randomTime and startTime
	/// hold the current gap and when it began.
	/// </summary>
	public float minTime;
	public float maxTime;
	private float randomTime;
	private float startTime;

	/// <summary>
	/// Once the player's z drops below this, random strikes stop and a strike is forced only while
	/// Caps is active, which leaves the scene in the ruins view.
	/// </summary>
	public float forceRuinsZPos;
	/// <summary>
	/// True from Kaboom until Lightning finishes, so Update never starts an automatic strike over a
	/// running one.
	/// </summary>
	private bool isBusy;

	/// <summary>
	/// Evaluated with elapsed seconds, not a 0 to 1 fraction, so its time axis is in seconds; the
	/// player's fade ends at the first value at or below 0.
	/// </summary>
	public AnimationCurve kratByeCurve;


	// Serialize Credit
	[System.Serializable]
	public class CutsceneConfigs {
		
		/// <summary>
		/// One credit entry: namePlane stays visible while each object in cargos fades in, holds
		/// and fades out in turn.
		/// </summary>
		[System.Serializable]
		public class Bradelio {
			public string name;
			public GameObject namePlane;
			public List<GameObject> cargos;
		}
		public float nameFadeTime;
		public float cargoFadeTime;

		public float fadeOutTime;

		public float betweenCargosInterval;
		public float betweenNamesInterval;

		public AnimationCurve fadeCurve;

		public List<Bradelio> adugans;

		public GameObject thanks;
		/// <summary>
		/// Scroll speeds for the thanks object; the fast one applies while any key is held.
		/// </summary>
		public float moveUpSpeedNormal;
		public float moveUpSpeedFast;

		/// <summary>
		/// zLimit ends the scroll; passing zThanksForPlaying detaches the zCreditsGaltavik object.
		/// </summary>
		public float zLimit;
		public float zThanksForPlaying;

		public float finalDelay;

		public GameObject fadeBlack;
		public GameObject fadeBlackBlack;
		public float fadeBlackTime = 4.0f;


		/// <summary>
		/// Local z the Player-tagged object is moved back to, and its speed in units per second.
		/// </summary>
		public float cameraFinalZPosition = -110.0f;
		public float cameraMoveSpeed = 1.0f;
	}
	public CutsceneConfigs cutsceneConfigs;


	SteamStats steamWorksReference;
	GuardsManager guardManager;





	/// <summary>
	/// Finds the three cameras under the object tagged Camera Set, hides the seal and caches the
	/// player, SteamStats and GUARDSMANAGER components used later.
	/// </summary>
	void Start(){
		randomTime = Random.Range(minTime, maxTime);
		startTime = Time.time;

		Intro1 = GameObject.FindGameObjectWithTag ("Camera Set").transform.FindChild ("Intro").GetComponent<Camera>();
		Caps = GameObject.FindGameObjectWithTag ("Camera Set").transform.FindChild ("Caps").GetComponent<Camera>();
		Puzzle = GameObject.FindGameObjectWithTag ("Camera Set").transform.FindChild ("Puzzle").GetComponent<Camera>();
	
		// Only alpha is cleared; the tint's colour stays, so later fades bring back the same
		// colour.
		for(int i = 0; i<= 11; ++i){
			seal.materials[i].SetColor("_TintColor", new Color(seal.materials[i].GetColor("_TintColor").r, seal.materials[i].GetColor("_TintColor").g, seal.materials[i].GetColor("_TintColor").b, 0.0f));
		}

		kratReference = GameObject.FindGameObjectWithTag("Player").GetComponent<KratSpriteManager>();
		steamWorksReference = GameObject.Find ("SteamStats").GetComponent<SteamStats>();
		guardManager = GameObject.Find ("GUARDSMANAGER").GetComponent<GuardsManager>();


		// Hides every credit plane up front so the credits can later fade them in from zero.
		CreditInit ();
	}


	void Update(){
		// Past forceRuinsZPos a strike fires only to leave the palace view; otherwise one fires
		// whenever the random gap elapses and a new gap is drawn.
		if(!isBusy){
			if(kratReference.transform.position.z < forceRuinsZPos){
				if(Caps.gameObject.activeSelf){
					Kaboom();
				}
			}else{
				// Example: a gap of 4.2 s drawn at time 10 fires at time 14.2.
				if(startTime + randomTime <= Time.time){
					Kaboom();
					randomTime = Random.Range(minTime, maxTime);
					startTime = Time.time;
				}
			}
		}
		if(KABOOM){
			KABOOM = false;
			Kaboom();
		}

		if(forceStop){
			kratReference.pauseControl = true;
		}
	}

	/// <summary>
	/// One strike shows the Puzzle camera, parked at a far-off point, for lightningDelay, then
	/// swaps the view, holds lightningDelay again, hides Puzzle and clears isBusy so Update may
	/// schedule the next strike.
	/// </summary>
	private IEnumerator Lightning(){
		Puzzle.transform.position = new Vector3(1000f, 1000f, 1000f);
		Puzzle.gameObject.SetActive(true);
		Puzzle.enabled = true;
		audio.PlayOneShot(kaboomSounds[Random.Range(0, 6)]);
		yield return new WaitForSeconds(lightningDelay);
		// Caps being active decides the direction, so each strike toggles between palace and
		// ruins.
		if(Caps.gameObject.activeSelf){
			SetLights("ruins");
			Caps.gameObject.SetActive(false);
			Intro1.gameObject.SetActive(true);
		}else{
			SetLights("palace");
			Caps.gameObject.SetActive(true);
			Intro1.gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(lightningDelay);
		Puzzle.gameObject.SetActive(false);
		Puzzle.enabled = false;
		isBusy = false;
	}

	/// <summary>
	/// The first four Animate steps stage the seal: circle00 plays with a sound, materials 0 to 7
	/// fade, circle09 plays, then materials 8 to 11 fade.
	/// </summary>
	private void Animate_1(){
		circle00.PlayAnim(0);
		circle00.GetComponent<MeshRenderer>().enabled = true;
		circle00.transform.parent.audio.PlayOneShot(circleClip);
	}

	private void Animate_2(){
		// FadeFirst7 runs as its own coroutine, so the seal sound plays at once rather than after
		// the fades.
		StartCoroutine(FadeFirst7());
		circle00.transform.parent.audio.PlayOneShot(sealClip);

	}

	private void Animate_3(){
		circle09.PlayAnim(0);
		circle09.GetComponent<MeshRenderer>().enabled = true;
		circle00.transform.parent.audio.PlayOneShot(circleClip);
	}

	private void Animate_4(){
		StartCoroutine(FadeLast4());
	}

	/// <summary>
	/// Changes volume and pitch on the shared source for this and any later one-shot on it, then
	/// brings seal and both circles to alphaMax over timeMax, all fades starting together.
	/// </summary>
	private void Animate_5(){
		circle00.transform.parent.audio.volume = 0.66f;
		circle00.transform.parent.audio.pitch = 0.8f;
		circle00.transform.parent.audio.PlayOneShot(vooshClip);
		for(int i = 0; i <= 11; ++i){
			StartCoroutine(FadeMaterial(seal.materials[i], alphaMax, timeMax, true));
		}
		StartCoroutine(FadeMaterial(circle00.renderer.material, alphaMax, timeMax, true));
		StartCoroutine(FadeMaterial(circle09.renderer.material, alphaMax, timeMax, true));
	}

	/// <summary>
	/// Fades seal and circles to zero over timeVanish while the player's meshes fade in parallel.
	/// </summary>
	private void Animate_6(){
		for(int i = 0; i <= 11; ++i){
			StartCoroutine(FadeMaterial(seal.materials[i], alphaMax, timeVanish, false));
		}
		StartCoroutine(FadeOutKratMeshs());
		StartCoroutine(FadeMaterial(circle00.renderer.material, alphaMax, timeVanish, false));
		StartCoroutine(FadeMaterial(circle09.renderer.material, alphaMax, timeVanish, false));
	}

	private void VanishKrat(){
		forceStop = true;
		StartCoroutine(EndGame());
	}

	/// <summary>
	/// Each child of octagramCensers needs at least six children: the fifth is switched on and the
	/// sixth's particle emission enabled.
	/// </summary>
	private void ActivateCensers(){
		for(int i = 0; i < octagramCensers.childCount; ++i){
			octagramCensers.GetChild(i).GetChild(4).gameObject.SetActive(true);
			octagramCensers.GetChild(i).GetChild(5).GetComponent<ParticleSystem>().enableEmission = true;
		}

	}



	/// <summary>
	/// Marks a strike as running before starting it; the KABOOM path comes here too.
	/// </summary>
	private void Kaboom(){
		isBusy = true;
		StartCoroutine(Lightning());
	}



	
	/// <summary>
	/// Fades materials 0 through 7 one after another, each waiting for the previous; if fadeInCurve
	/// reaches 1 at its end, the whole run takes about eight times timeSealReady.
	/// </summary>
	private IEnumerator FadeFirst7(){
		for (int i = 0; i <= 7; ++i) {
			yield return StartCoroutine(FadeMaterial(seal.materials[i], alphaSealReady, timeSealReady, true));
		}

	}

	
	/// <summary>
	/// Same staged fade for materials 8 through 11.
	/// </summary>
	private IEnumerator FadeLast4(){
		for (int i = 8; i <= 11; ++i) {
			yield return StartCoroutine(FadeMaterial(seal.materials[i], alphaSealReady, timeSealReady, true));
		}

	}





	/// <summary>
	/// Tweens only the _TintColor alpha of mat, once per frame, keeping its colour.
	/// </summary>
	private IEnumerator FadeMaterial(Material mat, float finalAlpha, float totalTime, bool isFadeIn){
		float startTime = Time.time;
		float startAlpha = mat.GetColor("_TintColor").a;
		// A material already at or above finalAlpha exits at once.
		if (isFadeIn) {
			while(mat.GetColor("_TintColor").a < finalAlpha){
				float currPercentage = (Time.time - startTime) / totalTime;
				// Example: from 0.2 towards 0.8 over 2 s, after 1 s the fraction is 0.5; a curve
				// value of 0.5 there gives 0.5 * 0.6 + 0.2 = 0.5.
				float currAlpha = fadeInCurve.Evaluate(currPercentage) * (finalAlpha - startAlpha) + startAlpha;
				mat.SetColor("_TintColor", new Color(mat.GetColor("_TintColor").r, mat.GetColor("_TintColor").g, mat.GetColor("_TintColor").b, currAlpha));
				yield return null;
			}
		}else{
			// With finalAlpha 0, as in CreditInit, the first pass writes 0 and the loop ends after
			// one frame; an alpha already at 0 skips the loop.
			while(mat.GetColor("_TintColor").a > 0){
				float currPercentage = (Time.time - startTime) / totalTime;
				float currAlpha = fadeOutCurve.Evaluate(currPercentage) * finalAlpha;
				mat.SetColor("_TintColor", new Color(mat.GetColor("_TintColor").r, mat.GetColor("_TintColor").g, mat.GetColor("_TintColor").b, currAlpha));
				yield return null;
			}
		}
	}



	/// <summary>
	/// Any name other than ruins or palace leaves both lights as they are.
	/// </summary>
	public void SetLights(string name){
		if(name == "ruins"){
			lightGlobalRuins.gameObject.SetActive(true);
			lightGlobalPalace.gameObject.SetActive(false);
		}else if(name == "palace"){
			lightGlobalRuins.gameObject.SetActive(false);
			lightGlobalPalace.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Stops the three chorus sources, pauses the player and grants each achievement whose
	/// condition holds and that is not already held, then waits 8 s before the credits.
	/// </summary>
	private IEnumerator EndGame(){

		GameObject.Find ("KratSoundChorun1").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("KratSoundChorun2").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("KratSoundChorun3").GetComponent<AudioSource> ().Stop ();

		kratReference.PauseControl();
		GameManager2 overLord = GameObject.Find("OverLord").GetComponent<GameManager2>();
		if(!steamWorksReference.GetAchievementStatus("ACH_ACTOR")){
			steamWorksReference.BestowAchievement("ACH_ACTOR");
		}
		
		if(overLord.deathCount == 0 && !steamWorksReference.GetAchievementStatus("ACH_IMPERVIOUS")){
			steamWorksReference.BestowAchievement("ACH_IMPERVIOUS");
		}
		if(overLord.alertCount == 0 && !steamWorksReference.GetAchievementStatus("ACH_INVISIBLE")){
			steamWorksReference.BestowAchievement("ACH_INVISIBLE");
		}
		if(overLord.CheckTotalGameTime() < 2401f && !steamWorksReference.GetAchievementStatus("ACH_SPEEDSTER")){
			steamWorksReference.BestowAchievement("ACH_SPEEDSTER");
		}
		// Guard-based achievements ask GuardsManager.TestForKillAchievement with the achievement's
		// own id; the other counters and flags come from the OverLord GameManager2.
		if(guardManager.TestForKillAchievement("ACH_MISANDRYST") && !steamWorksReference.GetAchievementStatus("ACH_MISANDRYST")){
			steamWorksReference.BestowAchievement("ACH_MISANDRYST");
		}
		if(guardManager.TestForKillAchievement("ACH_MISOGYNIST") && !steamWorksReference.GetAchievementStatus("ACH_MISOGYNIST")){
			steamWorksReference.BestowAchievement("ACH_MISOGYNIST");
		}
		if(guardManager.TestForKillAchievement("ACH_CRUEL") && !steamWorksReference.GetAchievementStatus("ACH_CRUEL")){
			steamWorksReference.BestowAchievement("ACH_CRUEL");
		}
		if(guardManager.TestForKillAchievement("ACH_SWORDSMAN") && !steamWorksReference.GetAchievementStatus("ACH_SWORDSMAN")){
			steamWorksReference.BestowAchievement("ACH_SWORDSMAN");
		}
		// ACH_CLEAN needs a poison kill and no tear kill, while ACH_CONSTRAINED needs no poison
		// kill, so one run never earns both.
		if(overLord.killedWithPoison && !overLord.killedWithTear && !steamWorksReference.GetAchievementStatus("ACH_CLEAN")){
			steamWorksReference.BestowAchievement("ACH_CLEAN");
		}
		if(!overLord.killedWithPoison && !steamWorksReference.GetAchievementStatus("ACH_CONSTRAINED")){
			steamWorksReference.BestowAchievement("ACH_CONSTRAINED");
		}
		if(guardManager.TestForKillAchievement("ACH_MERCIFUL") && !steamWorksReference.GetAchievementStatus("ACH_MERCIFUL")){
			steamWorksReference.BestowAchievement("ACH_MERCIFUL");
		}
		if(steamWorksReference.TestForLastAchievement() && !steamWorksReference.GetAchievementStatus("ACH_MAKHOR")){
			steamWorksReference.BestowAchievement("ACH_MAKHOR");
		}

		
		yield return new WaitForSeconds(8.0f);
		
		StartCoroutine(CreditSequence());
		
	}

	/// <summary>
	/// Each frame one kratByeCurve value scales the main material's _BumpAmt from its starting
	/// amount and becomes the alpha of the feedback, key-carrier, chorus-tint and shadow materials;
	/// at 0 or below, the listed renderers are switched off.
	/// </summary>
	private IEnumerator FadeOutKratMeshs(){
		float startTime = Time.time;
		// Reading the curve at 0 first means a curve starting at 0 or below skips straight to
		// disabling renderers.
		float currPercentage = kratByeCurve.Evaluate(Time.time - startTime); // força o fade init
		float kratStartDistortion = kratReference.renderer.material.GetFloat("_BumpAmt");
		KratDirtFeedback feedBackMeshes = kratReference.GetComponentInChildren<KratDirtFeedback>();
		KratKeyCarrier kratKeyCarriers = feedBackMeshes.GetComponentInChildren<KratKeyCarrier>();
		// Indices 0 and 1 are used below, so the player's hierarchy needs at least two
		// KratCastShadow components.
		KratCastShadow[ ] shadowMeshes = kratReference.GetComponentsInChildren<KratCastShadow>();

		while(currPercentage > 0.0f){


			currPercentage = kratByeCurve.Evaluate(Time.time - startTime);

			kratReference.renderer.material.SetFloat("_BumpAmt", kratStartDistortion * currPercentage);
			feedBackMeshes.One.renderer.material.color = new Color(feedBackMeshes.One.renderer.material.color.r,
			                                                       feedBackMeshes.One.renderer.material.color.g,
			                                                       feedBackMeshes.One.renderer.material.color.b, currPercentage);
			feedBackMeshes.Two.renderer.material.color = new Color(feedBackMeshes.Two.renderer.material.color.r,
			                                                       feedBackMeshes.Two.renderer.material.color.g,
			                                                       feedBackMeshes.Two.renderer.material.color.b, currPercentage);
			feedBackMeshes.Three.renderer.material.color = new Color(feedBackMeshes.Three.renderer.material.color.r,
			                                                         feedBackMeshes.Three.renderer.material.color.g,
			                                                         feedBackMeshes.Three.renderer.material.color.b, currPercentage);
			feedBackMeshes.Four.renderer.material.color = new Color(feedBackMeshes.Four.renderer.material.color.r,
			                                                        feedBackMeshes.Four.renderer.material.color.g,
			                                                        feedBackMeshes.Four.renderer.material.color.b, currPercentage);

			kratKeyCarriers.LesserAnim.renderer.material.color = new Color(kratKeyCarriers.LesserAnim.renderer.material.color.r,
			                                                               kratKeyCarriers.LesserAnim.renderer.material.color.g,
			                                                               kratKeyCarriers.LesserAnim.renderer.material.color.b, currPercentage);
			kratKeyCarriers.KiwiAnim.renderer.material.color = new Color(kratKeyCarriers.KiwiAnim.renderer.material.color.r,
			                                                             kratKeyCarriers.KiwiAnim.renderer.material.color.g,
			                                                             kratKeyCarriers.KiwiAnim.renderer.material.color.b, currPercentage);

			feedBackMeshes.Visible.renderer.material.color = new Color(feedBackMeshes.Visible.renderer.material.color.r,
			                                                           feedBackMeshes.Visible.renderer.material.color.g,
			                                                           feedBackMeshes.Visible.renderer.material.color.b, currPercentage);
			feedBackMeshes.Choron.renderer.material.SetColor("_TintColor", new Color(feedBackMeshes.Choron.renderer.material.GetColor("_TintColor").r,
			                                                                         feedBackMeshes.Choron.renderer.material.GetColor("_TintColor").g,
			                                                                         feedBackMeshes.Choron.renderer.material.GetColor("_TintColor").b, currPercentage));

			shadowMeshes[0].renderer.material.SetColor("_TintColor", new Color(shadowMeshes[0].renderer.material.color.r,
			                                                                    shadowMeshes[0].renderer.material.color.g,
			                                                                    shadowMeshes[0].renderer.material.color.b, currPercentage));
			shadowMeshes[1].renderer.material.SetColor("_TintColor", new Color(shadowMeshes[1].renderer.material.color.r,
			                                                                   shadowMeshes[1].renderer.material.color.g,
			                                                                   shadowMeshes[1].renderer.material.color.b, currPercentage));
			yield return null;
		}
		// master switch ^^
		kratReference.renderer.enabled = false;
		feedBackMeshes.One.renderer.enabled = false;
		feedBackMeshes.Two.renderer.enabled = false;
		feedBackMeshes.Three.renderer.enabled = false;
		feedBackMeshes.Four.renderer.enabled = false;
		kratKeyCarriers.LesserAnim.renderer.enabled = false;
		feedBackMeshes.Visible.renderer.enabled = false;
		feedBackMeshes.Choron.renderer.enabled = false;
		shadowMeshes[0].renderer.enabled = false;
		shadowMeshes[1].renderer.enabled = false;
	}






	/// <summary>
	/// Turns pausing off for the whole sequence, rolls the credits and the thanks scroll, then
	/// tears down and loads the menu.
	/// </summary>
	private IEnumerator CreditSequence(){
		GameObject.Find ("PAUSEMANAGER").GetComponent<PauseManager> ().canPause = false;

		// desce a lista de adugans!
		foreach(CutsceneConfigs.Bradelio bradelio in cutsceneConfigs.adugans){
			// fadein name
			yield return StartCoroutine(FadeMaterial(bradelio.namePlane.renderer.material, 1f, cutsceneConfigs.nameFadeTime, true));

			// desce a lista de cargos
			foreach(GameObject cargo in bradelio.cargos){
				// Example: with cargoFadeTime 1, betweenCargosInterval 0.5 and fades taking their
				// full time, one cargo takes about 3.5 s.
				yield return StartCoroutine(FadeMaterial(cargo.renderer.material, 1f, cutsceneConfigs.cargoFadeTime, true));
				yield return new WaitForSeconds(cutsceneConfigs.cargoFadeTime);
				yield return StartCoroutine(FadeMaterial(cargo.renderer.material, 1f, cutsceneConfigs.cargoFadeTime, false));
				yield return new WaitForSeconds(cutsceneConfigs.betweenCargosInterval);
			}
			// fadeout name
			yield return StartCoroutine(FadeMaterial(bradelio.namePlane.renderer.material, 1f, cutsceneConfigs.nameFadeTime, false));
			// After the name fades out, it waits nameFadeTime plus betweenNamesInterval before the
			// next entry.
			yield return new WaitForSeconds(cutsceneConfigs.nameFadeTime);
			yield return new WaitForSeconds(cutsceneConfigs.betweenNamesInterval);
		}
		// toca a musica
		StartCoroutine(PlayMusic());
		
		// fadeio o fundo, do preto pra cinza
			StartCoroutine(MoveCameraDown());
		// Music and the player move run on alongside; this fixed 2.5 s wait comes before the
		// backdrop fade, which is not awaited either.
		yield return new WaitForSeconds(2.5f);

		StartCoroutine(FadeMaterial(cutsceneConfigs.fadeBlack.renderer.material,1, cutsceneConfigs.fadeBlackTime, true));
		
		// faz obrigado por jogar subir
		cutsceneConfigs.thanks.SetActive(true);
		// Moves thanks along its local forward each frame until its local z reaches zLimit.
		while(cutsceneConfigs.thanks.transform.localPosition.z < cutsceneConfigs.zLimit){
			if(Input.anyKey){
				cutsceneConfigs.thanks.transform.Translate(Vector3.forward * cutsceneConfigs.moveUpSpeedFast * Time.deltaTime);
			}else{
				cutsceneConfigs.thanks.transform.Translate(Vector3.forward * cutsceneConfigs.moveUpSpeedNormal * Time.deltaTime);
			}
			if(cutsceneConfigs.thanks.transform.localPosition.z > cutsceneConfigs.zThanksForPlaying){
				GameObject.Find("zCreditsGaltavik").transform.parent = null; // desparenta pra nao ser destruido
			}
			yield return null;
		}
		
		// fade out
		GameObject.Find ("AudioListener").GetComponent<ManagaAudioListener>().SetVolume(0f, 2f);
		
		// The second black plane fades in over 2 s without being awaited; finalDelay is the wait
		// before teardown.
		StartCoroutine(FadeMaterial(cutsceneConfigs.fadeBlackBlack.renderer.material, 1, 2.0f, true));
		yield return new WaitForSeconds(cutsceneConfigs.finalDelay);
		// destroy all existent stuff
		Destroy (GameObject.Find ("RENDER MANAGER").gameObject);
		Destroy (GameObject.Find ("InputController").gameObject);
		Destroy (GameObject.Find ("OverLord").gameObject);
		Destroy (GameObject.Find ("Default Container").gameObject);
		Destroy (GameObject.Find ("GA"));
		
		// load menu level
		Application.LoadLevel("MENU_SCREEN_REBUILD");
	}

	/// <summary>
	/// Zeroes every name, cargo and both black planes; with target 0 each fade-out ends after one
	/// frame, so the 0.1 duration has no effect.
	/// </summary>
	private void CreditInit(){
		// faz os adugans invisiveis, pra prevenir
		foreach(CutsceneConfigs.Bradelio bradelio in cutsceneConfigs.adugans){
			StartCoroutine(FadeMaterial(bradelio.namePlane.renderer.material, 0, 0.1f, false));
			// faz os cargos tambem
			foreach(GameObject cargo in bradelio.cargos){
				StartCoroutine(FadeMaterial(cargo.renderer.material, 0, 0.1f, false));
			}
		}
		// remove o tú sumiu
		StartCoroutine(FadeMaterial(cutsceneConfigs.fadeBlack.renderer.material, 0, 0.1f, false));
		StartCoroutine(FadeMaterial(cutsceneConfigs.fadeBlackBlack.renderer.material, 0, 0.1f, false));
	}
	
	
	/// <summary>
	/// Sets the ambience player to fade out and plays creditsMusic from silence, raising it 0.05
	/// per second while lowering the LightningsManager source by as much; reaching 1 takes about 20
	/// s.
	/// </summary>
	private IEnumerator PlayMusic(){
		GameObject lManager = GameObject.Find("LightningsManager").gameObject;
		AmbienceAudioPlayer aAudioPlayer = GameObject.Find("AmbienceAudioPlayer").GetComponent<AmbienceAudioPlayer>();
		aAudioPlayer.fadeOut = true;
		
		// musiquinha e sobe o volume dela
		audio.volume = 0.0f;
		audio.clip = creditsMusic;
		audio.Play ();
		while(audio.volume < 1f){
			audio.volume += 0.05f * Time.deltaTime;
			lManager.audio.volume -= 0.05f * Time.deltaTime;
			yield return null;
		}

	}

	/// <summary>
	/// Moves the Player-tagged object backwards in its own space until its local z reaches
	/// cameraFinalZPosition; from z 0 with the defaults -110 and 1, that takes about 110 s.
	/// </summary>
	private IEnumerator MoveCameraDown(){
		GameObject kratRef = GameObject.FindGameObjectWithTag("Player");
		while(kratRef.transform.localPosition.z > cutsceneConfigs.cameraFinalZPosition){
			kratRef.transform.Translate(Vector3.back * Time.deltaTime * cutsceneConfigs.cameraMoveSpeed);
			yield return null;
		}
	}
}
