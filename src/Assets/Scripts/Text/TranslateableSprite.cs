/*
 * Swaps a SpriteRenderer's sprite for the current language, both on Awake and whenever
 * EventManager.LanguageChange fires while the component is enabled. The sprite present at Awake is
 * kept as the en_us version. Its name is also used to build the resource name for other languages.
 */
using UnityEngine;

public class TranslateableSprite : MonoBehaviour {

    private TranslationManager transManRef;
    public Sprite sprite_en_us;

	// Use this for initialization
	void Awake ()
    {
        // Captured before any translation is applied, so the sprite assigned in the scene must be
        // the English one.
        sprite_en_us = GetComponent<SpriteRenderer>().sprite;
        transManRef = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
        UpdateTranslation();
	}

    /// <summary>
    /// OnEnable runs after Awake, so transManRef is set before any subscribed call; unsubscribing
    /// in OnDisable keeps inactive objects off the event.
    /// </summary>
    void OnEnable()
    {
        //forward to language change
        EventManager.LanguageChange += UpdateTranslation;
    }

    void OnDisable()
    {
        //forward to language change
        EventManager.LanguageChange -= UpdateTranslation;
    }
	
	void UpdateTranslation()
    {
        if (transManRef.currentLanguage == TranslationManager.Languages.en_us)
        {
            GetComponent<SpriteRenderer>().sprite = sprite_en_us;
        }
        else
        {
            // Sprite.ToString() yields "name (UnityEngine.Sprite)", and the suffix is stripped:
            // language value L with sprite Title gives "L_Title", a prefix unlike the suffix used
            // by TranslateableMaterial.
            string currentName = transManRef.currentLanguage.ToString() + "_" + sprite_en_us.ToString();
            string fixedName = currentName.Replace(" (UnityEngine.Sprite)", string.Empty);
            print(fixedName);
            // A missing resource logs an error and pauses the editor; the sprite stays unchanged.
            if (Resources.Load(fixedName) != null)
            {
                GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(fixedName);
            }
            else
            {
                Debug.LogError(gameObject.name + " - Error: Translated material is missing for this language!  Tried to load " + fixedName);
                Debug.Break();
            }
        }
	}
}
