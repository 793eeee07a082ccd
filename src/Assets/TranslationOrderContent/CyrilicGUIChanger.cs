/*
 * Does the same mirroring for GUIText. Start shows either the normal text or its copy, depending
 * on whether the current language is Russian. Update then copies the text, position, active state
 * and enabled flag to the copy each frame.
 */
using UnityEngine;

public class CyrilicGUIChanger : MonoBehaviour {
	
	[SerializeField]
	private GUIText normalText;
	
	[SerializeField]
	private GUIText myText;
	
	private TranslationManager translationManager;
	
	// Use this for initialization
	void Start () {
		translationManager = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
		if(translationManager.currentLanguage == TranslationManager.Languages.ru){
			// Only alpha changes here, so each text keeps its own RGB color.
			normalText.color = new Color(normalText.color.r,normalText.color.g,normalText.color.b,0);
			myText.color = new Color(myText.color.r,myText.color.g,myText.color.b,1);
		}else{
			normalText.color = new Color(normalText.color.r,normalText.color.g,normalText.color.b,1);
			myText.color = new Color(myText.color.r,myText.color.g,myText.color.b,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		myText.text = normalText.text;
		myText.transform.position=normalText.transform.position;
		myText.gameObject.SetActive(normalText.gameObject.activeSelf);
		myText.enabled =normalText.enabled;
	}
}
