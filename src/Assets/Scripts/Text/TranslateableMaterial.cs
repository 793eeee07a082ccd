/*
 * On Awake, when the TranslationManager's language is not en_us, replaces this renderer's material
 * with one loaded from Resources as the shared material's name plus "_" plus the language name.
 */
using UnityEngine;

public class TranslateableMaterial : MonoBehaviour {

    private TranslationManager transManRef;
	
	// Use this for initialization
	void Awake () {
        transManRef = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
        if (transManRef.currentLanguage != TranslationManager.Languages.en_us)
        {
            // If no such resource exists, an error is logged and Debug.Break pauses the editor,
            // leaving the original material in place.
            if (Resources.Load(renderer.sharedMaterial.name + "_" + transManRef.currentLanguage.ToString()) != null)
            {
                renderer.material = Resources.Load(renderer.sharedMaterial.name + "_" + transManRef.currentLanguage.ToString()) as Material;
            }
            else
            {
                Debug.LogError(gameObject.name + " - Error: Translated material is missing for this language!");
                Debug.Break();
            }
        }
	}
}
