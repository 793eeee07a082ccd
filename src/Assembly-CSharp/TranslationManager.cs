/*
 * Holds the current language and announces every change through EventManager.LanguageChangedEvent.
 * ReturnLanguage maps each enum member to its underlying value: English to 99, the others to 0
 * through 6.
 */
using UnityEngine;

public class TranslationManager : MonoBehaviour
{
    public enum Languages
	{
		en_us = 99,
		pt_br = 0,
		fr    = 1,
		cz    = 2,
		ge    = 3,
		ru    = 4,
        pl    = 5,
        it    = 6
	}

    public TranslationManager.Languages currentLanguage = Languages.en_us;

    //Function to return the proper language index to plot in the right spot
    public int ReturnLanguage () {
        if (currentLanguage == Languages.en_us)
        {
            return 99;
        }
        else if (currentLanguage == Languages.pt_br)
        {
            return 0;
        }
        else if (currentLanguage == Languages.fr)
        {
            return 1;
        }
        else if (currentLanguage == Languages.cz)
        {
            return 2;
        }
        else if (currentLanguage == Languages.ge)
        {
            return 3;
        }
        else if (currentLanguage == Languages.ru)
        {
            return 4;
        }
        else if (currentLanguage == Languages.pl)
        {
            return 5;
        }
        else if (currentLanguage == Languages.it) {
            return 6;
        }

        // Reached only for a value outside the named members, such as (Languages)7, which is
        // reported as English.
        return 99;
    }

	/// <summary>
	/// Resets to English and notifies listeners, with the same effect as
	/// ChangeLanguage(Languages.en_us).
	/// </summary>
	void SetDefaultLanguage ()
	{
		currentLanguage = Languages.en_us;
		EventManager.LanguageChangedEvent();
	}

    public void ChangeLanguage (Languages language)
    {
        currentLanguage = language;
        EventManager.LanguageChangedEvent();
    }
}
