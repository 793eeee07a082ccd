/*
 * Shows the current quality level as a localized label and steps the level up or down. The label
 * is recomputed from QualitySettings.names and the current level at start, after each change, on
 * DefaultSettings, and on each EventManager.LanguageChange event while enabled. ChangeText maps
 * the level names Fast, Fair and Full to a word per language.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualitySettingsSelector : MonoBehaviour
{
    private Text text;

    private string[] qualitySettings;

    private TranslationManager transManReference;

    private void Start ()
    {
        transManReference = GameObject.Find("RENDER MANAGER").GetComponent<TranslationManager>();
        qualitySettings = new string[QualitySettings.names.Length];
        qualitySettings = QualitySettings.names;
        text = transform.GetChild(0).GetComponent<Text>();
        text.text = ChangeText(qualitySettings[QualitySettings.GetQualityLevel()]);
    }

    /// <summary>
    /// Receives the DefaultSettings message that MenuController.RevertDefaults broadcasts after
    /// setting quality level 0, and only refreshes the label.
    /// </summary>
    private void DefaultSettings()
    {
        text.text = ChangeText(qualitySettings[QualitySettings.GetQualityLevel()]);
    }

    public void ChangeQualitySettings(int index)
    {
        // The sign is inverted: a negative index raises the level and a positive one lowers it.
        // Passing true also applies expensive changes such as anti-aliasing. An index of 0 logs
        // and leaves the level unchanged.
        if (index < 0)
        {
            QualitySettings.IncreaseLevel(true);
        }
        else if (index > 0)
        {
            QualitySettings.DecreaseLevel(true);
        }
        else
        {
            Debug.Log("I AM ERROR IN QUALITY SETTINGS CHANGE");
        }

        text.text = ChangeText(qualitySettings[QualitySettings.GetQualityLevel()]);
    }

    private string ChangeText(string qualName)
    {
        // Only the names Fast, Fair and Full are mapped. Any other level name, or a language
        // missing from a switch, falls through to an empty label.
        if (qualName == "Fast")
        {
            switch (transManReference.currentLanguage)
            {
                case TranslationManager.Languages.en_us:
                    return "Low";
                case TranslationManager.Languages.pt_br:
                    return "Baixa";
                case TranslationManager.Languages.fr:
                    return "Basse";
                case TranslationManager.Languages.cz:
                    return "Levný";
                case TranslationManager.Languages.ge:
                    return "Niedrig";
                case TranslationManager.Languages.pl:
                    return "Niskie";
                case TranslationManager.Languages.ru:
                    return "Низкие";
                case TranslationManager.Languages.it:
                    return "Bassi";
            }
        }
        else if (qualName == "Fair")
        {
            switch (transManReference.currentLanguage)
            {
                case TranslationManager.Languages.en_us:
                    return "Medium";
                case TranslationManager.Languages.pt_br:
                    return "Média";
                case TranslationManager.Languages.fr:
                    return "Moyenne";
                case TranslationManager.Languages.cz:
                    return "Střední";
                case TranslationManager.Languages.ge:
                    return "Mittlere";
                case TranslationManager.Languages.pl:
                    return "Średnie";
                case TranslationManager.Languages.ru:
                    return "Cреднее";
                case TranslationManager.Languages.it:
                    return "Media";
            }
        }
        else if (qualName == "Full")
        {
            switch (transManReference.currentLanguage)
            {
                case TranslationManager.Languages.en_us:
                    return "Ultra";
                case TranslationManager.Languages.pt_br:
                    return "Ultra";
                case TranslationManager.Languages.fr:
                    return "Ultra";
                case TranslationManager.Languages.cz:
                    return "Ultra";
                case TranslationManager.Languages.ge:
                    return "Ultra";
                case TranslationManager.Languages.pl:
                    return "Ultra";
                case TranslationManager.Languages.ru:
                    return "Ультра";
                case TranslationManager.Languages.it:
                    return "Ultra";
            }
        }
        
        return "";
    }

    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable ties language updates to the enabled
    /// lifetime, so a disabled or destroyed selector is no longer called.
    /// </summary>
    void OnEnable()
    {
        EventManager.LanguageChange += UpdateTranslation;
    }

    void OnDisable()
    {
        EventManager.LanguageChange -= UpdateTranslation;
    }

    void UpdateTranslation()
    {
        text.text = ChangeText(qualitySettings[QualitySettings.GetQualityLevel()]);
    }
}
