/*
 * Switches a UI Text between its default font and a Cyrillic font whenever the language changes,
 * shrinking the sizes by fontSizeOffset for Russian.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CyrilicMenuChanger : MonoBehaviour
{
	private TranslationManager transManReference;
	private Text text;

	private int originalTextSize;
	private int originalTextMaxSize;

	[SerializeField]
	private Font cyrilicFont;

	private Font defaultFont;

	[SerializeField]
	private int fontSizeOffset = 12;

	void Awake()
	{
		// The originals are captured before any swap, so ChangeFonts always works from them and
		// repeated calls never shrink the text twice; e.g. size 40 with offset 12 gives 28.
		text = GetComponent<Text>();
		originalTextSize = text.fontSize;
		originalTextMaxSize = text.resizeTextMaxSize;

		defaultFont = text.font;
	}

	// Use this for initialization
	void Start ()
	{
		transManReference = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
		StartCoroutine(Initialize());
	}

	IEnumerator Initialize()
	{
		// On first activation OnEnable runs before Start, so this short wait lets Start assign
		// transManReference before UpdateTranslation checks it.
		yield return new WaitForSeconds(0.01f);
		UpdateTranslation();
	}
	
	void OnEnable()
	{
		// The handler is removed again in OnDisable, so a disabled text is not changed.
		EventManager.LanguageChange += UpdateTranslation;
		StartCoroutine(Initialize());
	}

	void OnDisable()
	{
		EventManager.LanguageChange -= UpdateTranslation;
	}

	void UpdateTranslation()
	{
		if(transManReference != null)
		{
			if(transManReference.currentLanguage == TranslationManager.Languages.ru)
			{
				ChangeFonts(true);
			}
			else
			{
				ChangeFonts(false);
			}
		}
	}

	void ChangeFonts(bool cyrilic)
	{
		if(cyrilic)
		{
			text.font = cyrilicFont;
			text.fontSize = originalTextSize - fontSizeOffset;
			text.resizeTextMaxSize = originalTextMaxSize - fontSizeOffset;
		}
		else
		{
			text.font = defaultFont;
			text.fontSize = originalTextSize;
			text.resizeTextMaxSize = originalTextMaxSize;
		}
	}
}
