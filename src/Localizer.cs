/*
 * Stores UI text per language and returns the version for the selected one. Each
 * MultiLingualPhrase holds an array of MultiLingualString entries and finds the text for a
 * Language with a linear scan. The phrase-group classes bundle phrases by screen, and
 * LocalizationManager exposes each group as a public field. LocalizationManager owns the selected
 * language: its Awake restores it from PlayerPrefs and sets the static Instance. The parameterless
 * GetPhrase reads the language through that Instance, so it works only after the manager's Awake
 * has run.
 */
using System;
using UnityEngine;

/// <summary>
/// Values are stored in PlayerPrefs as integers, so English is 0 and French is 1. Reordering or
/// inserting members changes what saved numbers mean. A new member also needs an entry in every
/// phrase's translations, or lookups for it fall back to empty text.
/// </summary>
public enum Language
{
    English,
    French
}

[System.Serializable]
public class MultiLingualString
{
    /// <summary>
    /// Entries are matched on this field alone. If two entries share a language, GetPhrase returns
    /// the first one in array order.
    /// </summary>
    public Language language;
    public string text = "DefaultText";
}

[System.Serializable]
public class MultiLingualPhrase
{
    [SerializeField]
    private MultiLingualString[] translations;

    /// <summary>
    /// Walks translations in order and returns the first entry whose language equals the argument.
    /// With entries [English, French] and French, it returns the second entry's text. When nothing
    /// matches, including an empty array, it logs an error and returns string.Empty instead of
    /// throwing, so a missing translation shows as blank text.
    /// </summary>
    public string GetPhrase(Language language)
    {
        for (int i = 0; i < translations.Length; i++)
        {
            if (translations[i].language == language)
            {
                return translations[i].text;
            }
        }

        Debug.LogError("You have not implemented the text for " + language);
        return string.Empty;
    }

    /// <summary>
    /// Does the same lookup as the overload above, but takes the language from
    /// LocalizationManager.Instance. If that instance has not been assigned yet, reading
    /// ChosenLanguage throws a NullReferenceException.
    /// </summary>
    public string GetPhrase()
    {
        Language language = LocalizationManager.Instance.ChosenLanguage;

        for (int i = 0; i < translations.Length; i++)
        {
            if (translations[i].language == language)
            {
                return translations[i].text;
            }
        }

        Debug.LogError("You have not implemented the text for " + language);
        return string.Empty;
    }
}

/// <summary>
/// Groups the phrases for one screen. Every field is built by its initializer, so a new group holds
/// no null phrases, though each phrase's translations array has no initializer in code.
/// </summary>
[System.Serializable]
public class MainMenuPhrases
{
    public MultiLingualPhrase start = new MultiLingualPhrase();
    public MultiLingualPhrase settings = new MultiLingualPhrase();
    public MultiLingualPhrase control = new MultiLingualPhrase();
    public MultiLingualPhrase credits = new MultiLingualPhrase();
    public MultiLingualPhrase exit = new MultiLingualPhrase();

    public MultiLingualPhrase scoreboard = new MultiLingualPhrase();
    public MultiLingualPhrase you = new MultiLingualPhrase();
    public MultiLingualPhrase global = new MultiLingualPhrase();
    public MultiLingualPhrase friends = new MultiLingualPhrase();

    public MultiLingualPhrase stats = new MultiLingualPhrase();
    public MultiLingualPhrase takeoffs = new MultiLingualPhrase();
    public MultiLingualPhrase enemiesKilled = new MultiLingualPhrase();
    public MultiLingualPhrase targetPractice = new MultiLingualPhrase();
    public MultiLingualPhrase bombsUsed = new MultiLingualPhrase();
    public MultiLingualPhrase cleanSheets = new MultiLingualPhrase();
    public MultiLingualPhrase coinsCollected = new MultiLingualPhrase();
}

[System.Serializable]
public class SettingsPhrases
{
    public MultiLingualPhrase title = new MultiLingualPhrase();
    public MultiLingualPhrase music = new MultiLingualPhrase();
    public MultiLingualPhrase sound = new MultiLingualPhrase();
    public MultiLingualPhrase resolution = new MultiLingualPhrase();
    public MultiLingualPhrase fullscreen = new MultiLingualPhrase();
    public MultiLingualPhrase back = new MultiLingualPhrase();
    public MultiLingualPhrase apply = new MultiLingualPhrase();
}

[System.Serializable]
public class ControlsPhrases
{
    public MultiLingualPhrase title = new MultiLingualPhrase();
    public MultiLingualPhrase keyboard = new MultiLingualPhrase();
    public MultiLingualPhrase forward = new MultiLingualPhrase();
    public MultiLingualPhrase back = new MultiLingualPhrase();
    public MultiLingualPhrase left = new MultiLingualPhrase();
    public MultiLingualPhrase right = new MultiLingualPhrase();
    public MultiLingualPhrase shoot = new MultiLingualPhrase();
    public MultiLingualPhrase bomb = new MultiLingualPhrase();
    public MultiLingualPhrase controller = new MultiLingualPhrase();
    public MultiLingualPhrase startPause = new MultiLingualPhrase();
    public MultiLingualPhrase enter = new MultiLingualPhrase();
    public MultiLingualPhrase resetAll = new MultiLingualPhrase();
}

[System.Serializable]
public class CreditsPhrases
{
    public MultiLingualPhrase title = new MultiLingualPhrase();
    public MultiLingualPhrase jalrivoModel = new MultiLingualPhrase();
    public MultiLingualPhrase dradalin = new MultiLingualPhrase();
    public MultiLingualPhrase pelsalix = new MultiLingualPhrase();
    public MultiLingualPhrase melsatix = new MultiLingualPhrase();
    public MultiLingualPhrase producer = new MultiLingualPhrase();
    public MultiLingualPhrase seltaza = new MultiLingualPhrase();
    public MultiLingualPhrase retroFamily1 = new MultiLingualPhrase();
    public MultiLingualPhrase retroFamily2 = new MultiLingualPhrase();
    public MultiLingualPhrase retroFamily3 = new MultiLingualPhrase();
    public MultiLingualPhrase pelvalor = new MultiLingualPhrase();
    public MultiLingualPhrase jalrivo = new MultiLingualPhrase();
    public MultiLingualPhrase additionalArt = new MultiLingualPhrase();
    public MultiLingualPhrase assModBuilder = new MultiLingualPhrase();
    public MultiLingualPhrase addDOP = new MultiLingualPhrase();
    public MultiLingualPhrase addProgrammer = new MultiLingualPhrase();
}

[System.Serializable]
public class UpgradePhrases
{
    public MultiLingualPhrase title = new MultiLingualPhrase();
    public MultiLingualPhrase levelCompleted = new MultiLingualPhrase();
    public MultiLingualPhrase levelScore = new MultiLingualPhrase();
    public MultiLingualPhrase completionBonus = new MultiLingualPhrase();
    public MultiLingualPhrase targetPracticeBonus = new MultiLingualPhrase();
    public MultiLingualPhrase personalHigh = new MultiLingualPhrase();
    public MultiLingualPhrase currentHealth = new MultiLingualPhrase();
    public MultiLingualPhrase interestRate = new MultiLingualPhrase();
    public MultiLingualPhrase upgradeShip = new MultiLingualPhrase();
    public MultiLingualPhrase gun = new MultiLingualPhrase();
    public MultiLingualPhrase bomb = new MultiLingualPhrase();
    public MultiLingualPhrase playNext = new MultiLingualPhrase();
    public MultiLingualPhrase exit = new MultiLingualPhrase();
    public MultiLingualPhrase exitReally = new MultiLingualPhrase();
    public MultiLingualPhrase back = new MultiLingualPhrase();
}

[System.Serializable]
public class GameOverPhrases
{
    public MultiLingualPhrase crashedOnLevel = new MultiLingualPhrase();
    public MultiLingualPhrase personalHigh = new MultiLingualPhrase();
    public MultiLingualPhrase scoreboardRank = new MultiLingualPhrase();
    public MultiLingualPhrase continueConfirm = new MultiLingualPhrase();
}

[System.Serializable]
public class IntroPhrases
{
    public MultiLingualPhrase text1 = new MultiLingualPhrase();
    public MultiLingualPhrase text2 = new MultiLingualPhrase();
}

[System.Serializable]
public class MiscPhrases
{
    public MultiLingualPhrase targetPractice = new MultiLingualPhrase();
    public MultiLingualPhrase exit = new MultiLingualPhrase();
}

public class LocalizationManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake. It is null until then, and a second LocalizationManager waking up would
    /// replace it.
    /// </summary>
    private static LocalizationManager instance;
    // What language are we using right now
    private Language chosenLanguage;


    public MainMenuPhrases mainMenu = new MainMenuPhrases();
    public SettingsPhrases settings = new SettingsPhrases();
    public ControlsPhrases controls = new ControlsPhrases();
    public CreditsPhrases credits = new CreditsPhrases();
    public UpgradePhrases upgrades = new UpgradePhrases();
    public GameOverPhrases gameOver = new GameOverPhrases();
    public IntroPhrases intro = new IntroPhrases();
    public MiscPhrases misc = new MiscPhrases();

    public static LocalizationManager Instance
    {
        get
        {
            return instance;
        }
    }

    public Language ChosenLanguage
    {
        get
        {
            return chosenLanguage;
        }
        // Every assignment writes the value to the "language" PlayerPrefs key as an int and saves
        // at once. The choice therefore persists even if no other save happens before the game
        // closes.
        set
        {
            chosenLanguage = value;
            PlayerPrefs.SetInt("language", (int)chosenLanguage);
            PlayerPrefs.Save();
        }

    }

    void Awake()
    {
        // PlayerPrefs.GetInt returns 0 when the key is absent, so a first launch starts in
        // English. The backing field is set directly rather than through ChosenLanguage, so
        // loading does not write the same value back and save again. A stored number outside the
        // enum still casts, and lookups then end in the logged error and empty text.
        chosenLanguage = (Language)PlayerPrefs.GetInt("language");
        instance = this;
    }


}
