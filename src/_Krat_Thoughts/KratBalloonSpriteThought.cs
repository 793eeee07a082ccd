using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

/// <summary>
/// Shows one thought balloon at a time. busy blocks new requests and clears as soon as StopText
/// runs; activeBusy stays true 0.5 s longer, until unbusy.
/// </summary>
public class KratBalloonSpriteThought : MonoBehaviour
{
	private PackedSprite balloon;
	private TextMesh text3D;
	public bool busy;
	public bool activeBusy = false;
	public string lastAnimation = "Thought Out";
	
	[System.Serializable]
	public class Thought{
		public string name;
		public TextAsset txt;
		public bool enable;//pro serializing
		public bool isRandom;
		public List<SingularThought> singularThought;

		/// <summary>
		/// English keeps txt as assigned. Other languages load "&lt;txt.name&gt;_&lt;language enum
		/// name&gt;" from Resources. If that asset is missing, the English asset stays and an error
		/// is logged.
		/// </summary>
		public void SetUpTranslationTexts(TranslationManager.Languages currLang) {
			if(currLang != TranslationManager.Languages.en_us) {
				//Sets up a language-dependent textasset for this NPC...
				//... retrieved based on the currentLanguage option
				if (txt != null) {
					if (Resources.Load(txt.name + "_" + currLang.ToString()) != null) {
						txt = Resources.Load(txt.name + "_" + currLang.ToString()) as TextAsset;
					} else {
						Debug.LogError("KratThought " + name + ": Failed to find " + txt.name + "_" + currLang.ToString() + ".txt!");
					}
				}
			}
		}


		public void ExtractTought(){
			// Blank lines are dropped, so s[0] below always exists.
			string[] wordFragment = txt.ToString().Split("\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);			
			string[] tokens;
			
			// Placeholder that is never added to the list, so a '#' line before any plain line
			// does not throw.
			SingularThought lastThought =  new SingularThought();
			int tempoDeFala = 0;
			int balloonSize = 0;

			singularThought = new List<SingularThought>();

			// Format: "@ <ms> <size>" sets timing for the lines after it; "#text" continues the
			// previous thought on a new line; any other line starts a new thought.
			foreach(string s in wordFragment){

				if(s[0]=='@'){
					
					tokens = s.Split(" ".ToCharArray());
					// Throws on a malformed '@' line. ExtractToughts swallows the exception,
					// keeping the thoughts added before it.
					tempoDeFala = int.Parse(tokens[1]);
					balloonSize = int.Parse(tokens[2]);
					continue;
				}
				if(s[0]=='#'){
					
					lastThought.texto += "\n"+s.Remove(0,1);
					continue;
				}
				if(true){

					lastThought = new SingularThought(s, tempoDeFala, balloonSize);
					singularThought.Add(lastThought);
					continue;
				}
			}


		}

		public SingularThought GetRandomThought(){
			
			// The int overload excludes the max. Needs at least one entry, or the indexer throws.
			return singularThought[UnityEngine.Random.Range(0,singularThought.Count)];

		}

	}
	
	[System.Serializable]
	public class SingularThought{
		public string texto;
		public int balloonSize;
		public int tempoDeFala;
		
		public SingularThought(string txt, int qtoTempo, int sz)
		{
			this.texto = txt;
			this.balloonSize = sz;
			this.tempoDeFala = qtoTempo;
		}
		
		public SingularThought(){
			
		}
		
	}
	
	public List<Thought> thoughtList;
	public List<NPCBalloon.MessageUpwards> messageUpwardsList; //Array with text to signal

	private dotScript dotReference; //Reference to dot animator for talking-style text

	//CODEC SOUND FIELDS----------------------------------------------
	public AudioClip codecSound; //Sound to use when pseudo-codec text is displayed
	public AudioSource audioSource; //Reference to prefab sound source (Snake's chest)
	public ManagaAudioListener managaAudioListener;
	private bool isTransitioningSound; //Is it already playing the balloon transition sound effect?
	private VolumeManager volumeManager;

	public float balloonStepLimit = 100f;
	public float stepWalkIncrement = 10f;
	public float stepRunIncrement = 50f;
	public bool singThought;
	
	public float balloonStepCount; // Step counter. When this variable reaches stepLimit, the thought stops and announces ending.
	public bool stepLimitReached; // Variable showing that the step limit was reached. The check only needs to be true once per thought.
	public bool paused;
	
	public bool cutsceneLocked;
	
	public bool DEBUG_PENSAMENTOSALAS = false;


	private void OnLevelWasLoaded(int level) {
		//Stop texts when level is loaded
		StopText();
	}
	
	void Awake ()
	{
		text3D = GetComponentInChildren<TextMesh>();
		dotReference = GetComponentInChildren<dotScript>();
	}
	
	void Start ()
	{
		TranslationManager transManager = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
		
		volumeManager = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>();
		audioSource = GetComponentInChildren<AudioSource>();
		balloon = GetComponentInChildren<PackedSprite>();
		dotReference.renderer.enabled = false;
		
		foreach(Thought t in thoughtList) {
			t.SetUpTranslationTexts(transManager.currentLanguage);
		}
	
		// Runs after translation so the parsed text is in the chosen language.
		ExtractToughts();

		managaAudioListener = GameObject.Find("AudioListener").GetComponent<ManagaAudioListener>();
	}

	void Update ()
	{
	}
	
	private void ExtractToughts(){
		foreach(Thought t in thoughtList){ 
			// Also catches a null txt. In that case singularThought keeps its serialized contents.
			try {
				t.ExtractTought();
			} catch{ //Loading errors are to be ignored if thought is still not in the thought list as per the user's setlanguage choice.
			}
		}
	}
	
	/// <summary>
	/// "SHOW" and "HIDE" are control words, never displayed. Each displayed text restarts the step
	/// count.
	/// </summary>
	public void SetText(string text) {
		if (text == "SHOW") {
			managaAudioListener.SetVolume(managaAudioListener.volumeThough, managaAudioListener.speedThough);
			ShowBalloon("Thought In");
		} else if (text == "HIDE") {
			managaAudioListener.SetVolume(managaAudioListener.volumeMax, managaAudioListener.speedThough);
			ShowBalloon("Thought Out");
		} else {
			if (!checkMessage(text)) {
				balloonStepCount = 0;
				text3D.text = text;
			}
		}
	}

	/// <summary>
	/// The first matching name wins, and its text is not displayed.
	/// </summary>
	public bool checkMessage(string msg) { //Look for any message that is meant to trigger something.
		if (messageUpwardsList != null) {
			foreach(NPCBalloon.MessageUpwards msgThing in messageUpwardsList) {
				if (msg == msgThing.name) {
					msgThing.target.SendMessage(msgThing.message);
					return true;
				}
			}
		}
		return false;
	}
	
	void M_Pense(string pensamento)
	{

		// Only checks busy. The coroutines also require !activeBusy, so a request within 0.5 s of
		// StopText silently shows nothing.
		if(!busy)
		{
			foreach(Thought thought in thoughtList) {
				if (thought.name == pensamento) {
					if (thought.isRandom) {
						StartCoroutine(showRandomThought(thought));
					} else {
						StartCoroutine(showLinearThought(thought));
					}
					
					break;
				}
				
			}
		}
		
	}
	
	//BANG BANG BANG BANG BANG - Balão aparece com fala gradativa
	IEnumerator showLinearThought(Thought thought)
	{
		

		if(thought.enable && !activeBusy){

			// One-shot thoughts are disabled on first show, and this state is persisted through
			// GetEnablersList. Names need at least two characters, or Substring throws.
			if (thought.name == "Key")
				thought.enable = false;
			if (thought.name == "PoisonFill")
				thought.enable = false;
			if (thought.name.Substring(0, 2) == "MO") {
				thought.enable = false;
			}
		
			singThought = true;
			busy = true;
			activeBusy = true;
			ShowBalloon("Thought In");
			managaAudioListener.SetVolume(managaAudioListener.volumeThough, managaAudioListener.speedThough);
			//Loop para seguir pensamento
			yield return new WaitForSeconds(0.4f);
			//Loop do texto
			
			foreach(SingularThought singThoughtI in thought.singularThought){
				SetText(singThoughtI.texto);
				ShowDot();
				// Size 0 waits for "Investigate" or tempoDeFala ms (1500 → 1.5 s). Other sizes
				// wait the fixed time with the dot hidden.
				if(singThoughtI.balloonSize==0){
					yield return new WaitForSeconds(0.25f);
					yield return StartCoroutine(keyPress(singThoughtI.tempoDeFala * 0.001f)); //Waits for input OR thought time
					HideDot();
					continue;
				}else{
					HideDot();
				yield return new WaitForSeconds(singThoughtI.tempoDeFala * 0.001f);
				}

			}
			
			activeBusy = true;
			// StopAllCoroutines inside StopText ends this coroutine too, so it must stay the last
			// step.
			StopText();
		}
		
		

	}
	
	//BANG BANG BANG BANG BANG - Balão aparece com fala randomica
	IEnumerator showRandomThought(Thought thought)
	{
		if(thought.enable && !activeBusy){

			if (thought.name == "Key")
				thought.enable = false;
		
			singThought = true;
			busy = true;
			activeBusy = true;	
			//Seleciona~ao randomica:
			SingularThought singTought = thought.GetRandomThought();
			
			ShowBalloon("Thought In");
			managaAudioListener.SetVolume(managaAudioListener.volumeThough, managaAudioListener.speedThough);
			//Loop para seguir pensamento
			yield return new WaitForSeconds(0.5f);			
			//Loop do texto
			ShowDot();
			SetText(singTought.texto);
			
			if(singTought.balloonSize==0){
				yield return new WaitForSeconds(0.25f);
				yield return StartCoroutine(keyPress(singTought.tempoDeFala * 0.001f)); //Waits for input OR thought time
				HideDot();
			}else{
				HideDot();
				yield return new WaitForSeconds(singTought.tempoDeFala * 0.001f);
			}
		
			activeBusy = true;
			StopText();
		}
		
		

	}
	
	//Espera por uma entrada do jogador OU o previsto tempoDeFala em segundos.
	IEnumerator keyPress(float orTime){
		float startTime = Time.time;

		while(true){
			
			if(cInput.GetKeyDown("Investigate")){
				break;
			}
			
			// An orTime of 0 or less waits for the key only.
			if(orTime > 0 && startTime+orTime < Time.time){
				break;
			}
			
			yield return null;
			
		}
		
		
	}
	
	public void StopText()
	{
		// While cutsceneLocked is set, StopText does nothing, including on level load.
		if(!cutsceneLocked)
		{
			// Must come before StartCoroutine(unbusy) below, or unbusy would be cancelled. It also
			// cancels transitionSound, which can leave isTransitioningSound true.
			StopAllCoroutines();
			
			
			// Only an "In" animation plays its "Out", so repeated calls do not replay the closing
			// animation.
			if(lastAnimation == "Thought In"){
				balloon.DoAnim("Thought Out");
				managaAudioListener.SetVolume(managaAudioListener.volumeMax, managaAudioListener.speedThough);
				lastAnimation = "Thought Out";
			}

			if(lastAnimation == "Idea In"){
				balloon.DoAnim("Idea Out");
				lastAnimation = "Idea Out";
			}
			managaAudioListener.SetVolume(managaAudioListener.volumeMax, managaAudioListener.speedThough);


			HideDot();
			// Goes through SetText, which also zeroes balloonStepCount.
			SetText(" ");
			
			StartCoroutine(unbusy());
			
			busy = false;
			singThought = false;
		}
	}
	
	IEnumerator unbusy(){
		yield return new WaitForSeconds(0.5f);
		activeBusy = false;
		stepLimitReached = false; // Thought isn't busy anymore, so reset step limit reached status.
		balloonStepCount = 0; // Reset thought balloon steps.
	}
	
	public void ShowBalloon(string ball)
	{
		balloon.DoAnim(ball);
		lastAnimation = ball;
	}
	
	public string GetCurrAnim(){
		
		return lastAnimation;
	}
	
	
	public void ShowDot()
	{
		dotReference.renderer.enabled = true;
	}
	
	
	public void HideDot()
	{
		dotReference.renderer.enabled = false;
	}
	
	public void PlayTransitionSound(){
		StartCoroutine("transitionSound");
	}
	
	private IEnumerator WriteText(string txt)
	{
		
		text3D.text = " ";
		
		
		
		// Reveals one character every 0.02 s after a leading space: "Hello" takes about 0.1 s.
		for (int i = 0; i <= txt.Length-1;i++)
		{
			text3D.text += txt.Substring(i,1);
			yield return new WaitForSeconds(0.02f);
			
		}
		
		
		
	}
	
	public void PlayCodecSound(){
		// Never interrupts a clip that is already playing.
		if(!audioSource.isPlaying){
			audioSource.clip = codecSound;
			audioSource.volume = volumeManager.kratVolumes.codec;			
			audioSource.Play();
		}
	}
	
	
	private IEnumerator transitionSound(){
		isTransitioningSound = true;
		yield return new WaitForSeconds(managaAudioListener.transitionSoundDuration);
		isTransitioningSound = false;
	}
	
	/// <summary>
	/// Index-aligned with thoughtList, so saved order must match the inspector order. A longer list
	/// throws; a shorter one leaves the remaining entries unchanged.
	/// </summary>
	public void SetThoughtEnablers(List<bool> enablersList) { // used for saving things
		for (int i = 0; i < enablersList.Count; i++) {
			thoughtList[i].enable = enablersList[i];
		}

	}
	
	public List<bool> GetEnablersList() {

		List<bool> enablers = new List<bool>();

		foreach (Thought t in thoughtList) {
			enablers.Add(t.enable);
		}

		return enablers;
		
	}
}
