/*
 * Swaps a UI Text's string and font to match TranslationManager's current language. It refreshes
 * shortly after start or enable, and again whenever EventManager raises LanguageChange.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TranslateableText : MonoBehaviour {

    TranslationManager transManReference;

    /// <summary>
    /// Index 0 holds English. Other languages use ReturnLanguage() + 1.
    /// </summary>
    [SerializeField]
    List<string> stringList;

    Text text;
    int originalTextSize;
    int originalTextMaxSize;

    [SerializeField]
    Font cyrilicFont;

    Font defaultFont;

    [SerializeField]
    bool retainCyrilicSize;

    void Awake()
    {
        // The original size, max size and font are captured here so ChangeFonts can restore them
        // when leaving Russian.
        text = GetComponent<Text>();
        originalTextSize = text.fontSize;
        originalTextMaxSize = text.resizeTextMaxSize;
        defaultFont = text.font;
    }

	void Start () {
        transManReference = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
        StartCoroutine(Initialize());
	}

    IEnumerator Initialize()
    {
        // A brief delay before the first lookup. Until Start finds the manager, UpdateTranslation
        // does nothing.
        yield return new WaitForSeconds(0.01f);
        UpdateTranslation();
    }

    void OnEnable()
    {
        EventManager.LanguageChange += UpdateTranslation;
        StartCoroutine(Initialize());
    }

    void OnDisable()
    {
        EventManager.LanguageChange -= UpdateTranslation;
    }

    void UpdateTranslation()
    {
        if (transManReference != null)
        {
            if (transManReference.currentLanguage == TranslationManager.Languages.en_us)
            {
                ChangeFonts(false);
                text.text = stringList[0];
            }
            else if (transManReference.currentLanguage == TranslationManager.Languages.ru)
            {
                ChangeFonts(true);
                // ReturnLanguage() 2, for example, selects stringList[3].
                text.text = stringList[transManReference.ReturnLanguage() + 1];
            }
            else
            {
                ChangeFonts(false);
                text.text = stringList[transManReference.ReturnLanguage() + 1];
            }
        }
    }

    void ChangeFonts(bool cyrilic)
    {
        if(cyrilic)
        {
            text.font = cyrilicFont;

            if(!retainCyrilicSize)
            {
                // The Cyrillic font is drawn 12 points smaller unless retainCyrilicSize is set. A
                // size of 40 becomes 28.
                text.fontSize = originalTextSize - 12;
                text.resizeTextMaxSize = originalTextMaxSize - 12;
            }
        }
        else
        {
            text.font = defaultFont;
            text.fontSize = originalTextSize;
            text.resizeTextMaxSize = originalTextMaxSize;
        }
    }
        
}
