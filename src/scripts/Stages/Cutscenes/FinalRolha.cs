using UnityEngine;
using System.Collections;

public class FinalRolha : MonoBehaviour {

	public GameObject crossFade1;
	public GameObject crossFade2;
	public GameObject crossFade3;
	public GameObject crossFade4;
	public GameObject crossFade5;
	public GameObject crossFade6;

	public string[] falas;

	public GUIText guiText;
	public AudioSource audioSource;

	public GameObject balloonopen;
	public float balloonz = -5.0f;
	public float fadeSpeed = 0.2f;
	public GameObject dot;
	private bool isFadeEffect;

	public bool appear;
	private float fadeVolume;
	
	void Start () {
		StartCoroutine(startSlideShow());	  
		audioSource = GetComponent<AudioSource>();
		isFadeEffect = true;
		StartCoroutine(startSoundFade());
	}

	void Update () {
		if(cInput.GetKey("Cancel")){
			Application.LoadLevel("MENU_SCREEN_REBUILD");
		}

		// The balloon moves along z at 3 units per second, upward while appear is set and downward
		// otherwise, stopping once it passes balloonz.
		if(appear){
			if(balloonopen.transform.position.z < balloonz){
				balloonopen.transform.position = new Vector3(balloonopen.transform.position.x, 
				                                             balloonopen.transform.position.y, 
				                                             balloonopen.transform.position.z + Time.deltaTime * 3f);
			}
		}else if (balloonopen.transform.position.z > balloonz){
			balloonopen.transform.position = new Vector3(balloonopen.transform.position.x, 
			                                             balloonopen.transform.position.y , 
			                                             balloonopen.transform.position.z - Time.deltaTime * 3f);
		}
	}

	/// <summary>
	/// Fades only from exactly 0 up or exactly 1 down, in 0.1 steps every fadeSpeed seconds; with
	/// fadeSpeed 0.2 that is ten steps, about 2 s. Any other volume does nothing.
	/// </summary>
	IEnumerator startSoundFade(){
		if(isFadeEffect){
			if(audioSource.volume == 0f){
				while(fadeVolume < 1f){
					fadeVolume = fadeVolume + 0.1f;
					audioSource.volume = fadeVolume;
					yield return new WaitForSeconds(fadeSpeed);
				}
				// Snapped to 1 because repeated 0.1 additions need not land exactly on it.
				fadeVolume = 1f;
				isFadeEffect = false;
			}else if(audioSource.volume == 1f){
				while(fadeVolume > 0f){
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
		guiText.transform.position = new Vector3(guiText.transform.position.x, 0.25f, guiText.transform.position.z);
		crossFade1.SendMessage("DoFade");
		yield return new WaitForSeconds(0.8f);
		balloonopen.SetActive(true);
		appear = true;
		balloonz = -3.2f;
		yield return new WaitForSeconds(0.8f);
		dot.transform.position = new Vector3(dot.transform.position.x, dot.transform.position.y, -3.15f);
		guiText.text = falas [1];
		yield return new WaitForSeconds(0.2f);
		dot.SetActive(true);
		yield return StartCoroutine("keyPress");
		guiText.text = " ";
		yield return new WaitForSeconds(0.1f);
		// Shows falas[2] and falas[3]; falas[0] is never shown, and the array needs at least five
		// entries.
		for(int i = 2; i<4;i++){
			guiText.text = falas [i];
			yield return StartCoroutine("keyPress");
			guiText.text = " ";
			yield return new WaitForSeconds(0.1f);
		}
		guiText.text = falas [4];
		yield return StartCoroutine("keyPress");
		guiText.text = " ";
		dot.SetActive(false);
		appear = false;
		balloonz = -6f;
		yield return new WaitForSeconds(0.7f);
		crossFade6.SendMessage("DoFade");
		yield return new WaitForSeconds(0.25f);
		crossFade3.SendMessage("DoFade");
		yield return new WaitForSeconds(0.15f);
		// Called again here, this fades out only if the volume is exactly 1 by then.
		isFadeEffect = true;
		StartCoroutine(startSoundFade());
		crossFade4.SendMessage("DoFade");
		yield return new WaitForSeconds(0.6f);
		crossFade5.SendMessage("DoFade");
		yield return new WaitForSeconds(0.8f);
		Application.LoadLevel("MENU_SCREEN_REBUILD");
  }

/// <summary>
/// Waits until a frame in which Investigate is pressed.
/// </summary>
IEnumerator keyPress(){
  while (true){
    if (cInput.GetKeyDown("Investigate")){
      break;
      }
    yield return null;
    }
  }
}
