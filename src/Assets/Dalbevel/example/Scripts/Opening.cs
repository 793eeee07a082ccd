/*
 * Runs the opening slideshow: keeps its object across loads, fades the music in, and steps through
 * the lines in falas, waiting for the Investigate key before each next line while cross-fade
 * objects and a speech balloon animate. Start swaps in the current language's lines unless it is
 * en_us, before the first line appears 1.5 seconds later. Update removes this component once
 * another level is loaded, moves the balloon toward balloonz, and lets Cancel jump to level 0_0
 * through GoToIntro. Both the end of the slideshow and GoToIntro load 0_0.
 */
using UnityEngine;
using System.Collections;

public class Opening : MonoBehaviour {
	
	
	/// <summary>
	/// falas is read at indices 0 to 13, and each translation array must have at least 14 entries
	/// because SubstituteTranslateableText copies indices 0 to 13 from it.
	/// </summary>
	[Multiline]
	public string[] falas;
	[Multiline]
	public string[] falas_pt_br;
	[Multiline]
	public string[] falas_fr;
	[Multiline]
	public string[] falas_cz;
	[Multiline]
	public string[] falas_pl;
	[Multiline]
	public string[] falas_ge;
	[Multiline]
	public string[] falas_ru;
	
	public GameObject crossFade1;
	public GameObject crossFade2;
	public GameObject crossFade3;
	public GameObject crossFade4;
	public GameObject crossFade5;
	public GameObject crossFade6;
	public GUIText guiText;
	public AudioSource audioSource;
	
	public GameObject balloonopen;
	
	public GameObject dot;
	
	public bool appear = false;
	
	/// <summary>
	/// Target z for the balloon; Update moves it 3 units per second toward this value, forward
	/// while appear is true and backward while false.
	/// </summary>
	public float balloonz = -5;
	
	public float fadeSpeed = 0.2f;
	
	private bool isFadeEffect;
	private float fadeVolume;
	private float maxVolume;
		
	void Start () {
		// The object survives into the next level, where Update removes this component and
		// deactivates its child cameras.
		DontDestroyOnLoad(gameObject);
		transManRef = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
		// Started by name so GoToIntro can stop it with StopCoroutine("startSlideShow").
		StartCoroutine("startSlideShow");
		audioSource = GetComponent<AudioSource>();
		// The inspector volume becomes the fade-in target before the source is muted.
		maxVolume = audioSource.volume;
		audioSource.volume = 0f;
		isFadeEffect = true;
		StartCoroutine(startSoundFade());
		if(transManRef.currentLanguage != TranslationManager.Languages.en_us)
			SubstituteTranslateableText(transManRef.currentLanguage);
		
		
	}
	
	void Update () {
		// Destroy(this) takes effect at the end of the frame, so the camera loop below still runs
		// in this pass.
		if(!Application.isLoadingLevel && Application.loadedLevelName != "OPENING") {
			Destroy(this);
			
			foreach(Camera child in transform.GetComponentsInChildren<Camera>()){
				child.gameObject.SetActive(false);
			}
		}
		
		// canceled makes the skip fire only once.
		if (cInput.GetKeyDown("Cancel") && !canceled) {
			canceled = true;
			StartCoroutine(GoToIntro());
		}
		
		if(balloonopen != null) {
			if(appear){
				// At 60 fps each frame adds 3/60 = 0.05 to z until it is no longer below balloonz.
				if(balloonopen.transform.position.z < balloonz){
					balloonopen.transform.position = new Vector3(balloonopen.transform.position.x,balloonopen.transform.position.y,balloonopen.transform.position.z + ((Time.deltaTime) * 3));
				}
			}
			//call disappear balloon
			else {
				if (balloonopen.transform.position.z > balloonz){
					balloonopen.transform.position = new Vector3(balloonopen.transform.position.x,balloonopen.transform.position.y,balloonopen.transform.position.z - ((Time.deltaTime) * 3));
					
				}
			}
		}
	}
	
	bool canceled;
	
	IEnumerator GoToIntro () {
		StopCoroutine("startSlideShow");
	
		// Fades to black and waits 0.5 seconds before loading.
		GameObject.Find("Fader").SendMessage("DoTheFade",Color.black);
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("0_0");		
	}
	
	TranslationManager transManRef;
	
	IEnumerator startSoundFade () {
		if (isFadeEffect) {
			// Start mutes the source first, so this branch is the one taken; it adds 0.01 every
			// fadeSpeed seconds, e.g. a target of 1.0 at the default 0.2 takes 100 steps, about 20
			// seconds.
			if (audioSource.volume == 0f) {
				while (fadeVolume < maxVolume) {
					fadeVolume = fadeVolume + 0.01f;
					audioSource.volume = fadeVolume;
					yield return new WaitForSeconds(fadeSpeed);
				}
				// fadeVolume is set to 1 here, while audioSource.volume keeps the last value set
				// in the loop.
				fadeVolume = 1f;
				isFadeEffect = false;
			}
			else if (audioSource.volume == 1f) {
				while (fadeVolume > 0f) {
					fadeVolume = fadeVolume - 0.1f;
					audioSource.volume = fadeVolume;
					yield return new WaitForSeconds(fadeSpeed);
				}
				fadeVolume = 0f;
				isFadeEffect = false;
			}
		}
	}

	
	IEnumerator startSlideShow () {
		
		yield return new WaitForSeconds(1.5f);
		guiText.text = falas[0];
		yield return new WaitForSeconds(0.2f);
		dot.SetActive(true);
		// keyPress is yielded on, so the slideshow waits here until Investigate is pressed.
		yield return StartCoroutine("keyPress");
		dot.SetActive(false);
		guiText.text = " ";
		yield return new WaitForSeconds(0.1f);
		guiText.transform.position = new Vector3(guiText.transform.position.x,0.26f,guiText.transform.position.z);
		crossFade1.SendMessage("DoFade");
		yield return new WaitForSeconds(0.8f);
		balloonopen.SetActive(true);
		appear = true;
		balloonz = -3.2f;
		yield return new WaitForSeconds(1.2f);
		dot.transform.position = new Vector3(dot.transform.position.x,dot.transform.position.y,-3.15f);
		guiText.text = falas[1];
		yield return new WaitForSeconds(0.2f);
		dot.SetActive(true);
		yield return StartCoroutine("keyPress");
		guiText.text = " ";
		yield return new WaitForSeconds(0.1f);
		for (int i = 2; i < 13; i++) {
			if (i != 4 && i != 5 && i != 7 && i != 9 && i != 11) {
				crossFade2.SendMessage("DoFade");
				yield return new WaitForSeconds(1f);
			}
		
			guiText.text = falas[i];
			yield return StartCoroutine("keyPress");
			guiText.text = " ";
			yield return new WaitForSeconds(0.1f);
		}
		guiText.text = falas[13];
		yield return StartCoroutine("keyPress");
		guiText.text = " ";
		dot.SetActive(false);
		appear = false;
		balloonz = -6;
		yield return new WaitForSeconds(0.15f);
		crossFade6.SendMessage("DoFade");
		yield return new WaitForSeconds(0.1f);
		crossFade3.SendMessage("DoFade");
		yield return new WaitForSeconds(0.4f);
		crossFade4.SendMessage("DoFade");
		yield return new WaitForSeconds(0.8f);
		crossFade5.SendMessage("DoFade");
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("0_0");
	}
	
	/// <summary>
	/// Polls once per frame; GetKeyDown is true only on the frame the key goes down, so a key held
	/// over from a previous line does not advance the next one.
	/// </summary>
	IEnumerator keyPress () {
		while(true){
			if (cInput.GetKeyDown("Investigate")) {
				break;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Copies entries 0 to 13 of the matching array into falas in place; a language with no case,
	/// such as en_us, leaves falas unchanged.
	/// </summary>
	void SubstituteTranslateableText(TranslationManager.Languages targetLanguage){
		for(int i = 0; i < 14; i++) {
			switch(targetLanguage){
				case TranslationManager.Languages.pt_br:
					falas[i] = falas_pt_br[i];
					break;
				case TranslationManager.Languages.fr:
					falas[i] = falas_fr[i];
					break;
				case TranslationManager.Languages.cz:
					falas[i] = falas_cz[i];
					break;
				case TranslationManager.Languages.pl:
					falas[i] = falas_pl[i];
					break;
				case TranslationManager.Languages.ge:
					falas[i] = falas_ge[i];
					break;
				case TranslationManager.Languages.ru:
					falas[i] = falas_ru[i];
					break;
			}
		}
	}
	
}
