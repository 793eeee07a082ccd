/*
 * Keeps a second TextMesh in step with the normal one, so that the copy is what the player sees
 * when TranslationManager reports Russian. Start makes one of the pair transparent black and gives
 * the other the normal text's original color. Update then copies the text, active state and
 * renderer visibility to the copy every frame.
 */
using UnityEngine;

public class CyrilicBalloonChanger : MonoBehaviour {
	
	[SerializeField]
	private TextMesh normalText;
	
	[SerializeField]
	private TextMesh myText;
	
	private TranslationManager translationManager;
	
	// Use this for initialization
	void Start () {
		translationManager = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
		
		Color normalColor = normalText.color;
		
		if(translationManager.currentLanguage == TranslationManager.Languages.ru){
			normalText.color = new Color(0,0,0,0);
			myText.color = normalColor;
		}else{
			normalText.color = normalColor;
			myText.color = new Color(0,0,0,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		myText.text = normalText.text;
		myText.gameObject.SetActive(normalText.gameObject.activeSelf);
		myText.renderer.enabled =normalText.renderer.enabled;
	}
}
