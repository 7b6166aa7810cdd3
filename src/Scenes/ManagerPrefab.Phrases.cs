/*
 * Fills every phrase group the screens read on the localization manager with an English and a
 * French text, each built by Phrase. It writes into groups the manager already holds, so they must
 * exist before this runs; a null group would throw at its first assignment. Each call to Phrase
 * makes a new object, so groups whose texts match still hold separate phrases.
 */
using UnityEngine;

// Every phrase group that a screen reads, in English and French.
public static partial class ManagerPrefab
{
    static void Phrases(LocalizationManager localization)
    {
        MainMenuPhrases mainMenu = localization.mainMenu;
        mainMenu.start = Phrase("START", "COMMENCER");
        mainMenu.settings = Phrase("SETTINGS", "PARAMÈTRES");
        mainMenu.control = Phrase("CONTROLS", "COMMANDES");
        mainMenu.credits = Phrase("CREDITS", "CRÉDITS");
        mainMenu.scoreboard = Phrase("SCOREBOARD", "CLASSEMENT");
        mainMenu.you = Phrase("YOU", "VOUS");
        mainMenu.global = Phrase("GLOBAL", "MONDIAL");
        mainMenu.friends = Phrase("FRIENDS", "AMIS");
        mainMenu.stats = Phrase("STATS", "STATISTIQUES");
        mainMenu.takeoffs = Phrase("Takeoffs", "Décollages");
        mainMenu.enemiesKilled = Phrase("Enemies killed", "Ennemis abattus");
        mainMenu.targetPractice = Phrase("Target practice", "Tir sur cible");
        mainMenu.bombsUsed = Phrase("Bombs used", "Bombes utilisées");
        mainMenu.cleanSheets = Phrase("Clean sheets", "Sans-faute");
        mainMenu.coinsCollected = Phrase("Coins collected", "Pièces ramassées");

        SettingsPhrases settings = localization.settings;
        settings.title = Phrase("SETTINGS", "PARAMÈTRES");
        settings.music = Phrase("MUSIC", "MUSIQUE");
        settings.sound = Phrase("SOUND", "SON");
        settings.resolution = Phrase("RESOLUTION", "RÉSOLUTION");
        settings.fullscreen = Phrase("FULLSCREEN", "PLEIN ÉCRAN");
        settings.back = Phrase("BACK", "RETOUR");
        settings.apply = Phrase("APPLY", "APPLIQUER");

        ControlsPhrases controls = localization.controls;
        controls.title = Phrase("CONTROLS", "COMMANDES");
        controls.keyboard = Phrase("KEYBOARD", "CLAVIER");
        controls.forward = Phrase("FORWARD", "AVANCER");
        // controls.back shares the English BACK with settings.back but not the French: RECULER
        // here means move backwards, RETOUR there means return.
        controls.back = Phrase("BACK", "RECULER");
        controls.left = Phrase("LEFT", "GAUCHE");
        controls.right = Phrase("RIGHT", "DROITE");
        controls.shoot = Phrase("SHOOT", "TIRER");
        controls.bomb = Phrase("BOMB", "BOMBE");
        controls.controller = Phrase("CONTROLLER", "MANETTE");
        controls.startPause = Phrase("START / PAUSE", "DÉMARRER / PAUSE");
        controls.enter = Phrase("ENTER", "VALIDER");
        controls.resetAll = Phrase("RESET ALL", "TOUT RÉINITIALISER");

        // Fields that stand for people carry their own name; the job titles are plain titles.
        CreditsPhrases credits = localization.credits;
        credits.jalrivoModel = Phrase("jalrivoModel", "jalrivoModel");
        credits.dradalin = Phrase("dradalin", "dradalin");
        credits.pelsalix = Phrase("pelsalix", "pelsalix");
        credits.melsatix = Phrase("melsatix", "melsatix");
        // PRODUCER and the four titles below are the only credits entries whose French text
        // differs from the English.
        credits.producer = Phrase("PRODUCER", "PRODUCTEUR");
        credits.seltaza = Phrase("seltaza", "seltaza");
        credits.retroFamily1 = Phrase("retroFamily1", "retroFamily1");
        credits.retroFamily2 = Phrase("retroFamily2", "retroFamily2");
        credits.retroFamily3 = Phrase("retroFamily3", "retroFamily3");
        credits.pelvalor = Phrase("pelvalor", "pelvalor");
        credits.jalrivo = Phrase("jalrivo", "jalrivo");
        credits.additionalArt = Phrase("ADDITIONAL ART", "GRAPHISMES ADDITIONNELS");
        credits.assModBuilder = Phrase("ASSISTANT MODEL BUILDER", "ASSISTANT MODÉLISATEUR");
        credits.addDOP = Phrase("ADDITIONAL DIRECTOR OF PHOTOGRAPHY", "DIRECTEUR DE LA PHOTOGRAPHIE ADDITIONNEL");
        credits.addProgrammer = Phrase("ADDITIONAL PROGRAMMER", "PROGRAMMEUR ADDITIONNEL");

        // The first '%' of levelCompleted is replaced by the level number.
        UpgradePhrases upgrades = localization.upgrades;
        // Both languages keep exactly one '%', so the number lands between the same words in each.
        upgrades.levelCompleted = Phrase("LEVEL % COMPLETED", "NIVEAU % TERMINÉ");
        upgrades.levelScore = Phrase("LEVEL SCORE", "SCORE DU NIVEAU");
        upgrades.completionBonus = Phrase("Completion bonus", "Bonus de fin de niveau");
        upgrades.targetPracticeBonus = Phrase("Target practice bonus", "Bonus de tir sur cible");
        upgrades.personalHigh = Phrase("Personal highscore", "Meilleur score personnel");
        upgrades.currentHealth = Phrase("Current health", "Santé actuelle");
        upgrades.interestRate = Phrase("Interest", "Intérêts");
        upgrades.upgradeShip = Phrase("UPGRADE SHIP", "AMÉLIORER L'AVION");
        upgrades.gun = Phrase("GUN", "MITRAILLEUSE");
        upgrades.bomb = Phrase("BOMB", "BOMBE");
        upgrades.playNext = Phrase("PLAY NEXT LEVEL", "NIVEAU SUIVANT");
        // The French keeps a space before the question mark, as French typography sets it.
        upgrades.exitReally = Phrase("EXIT TO MENU?", "QUITTER VERS LE MENU ?");
        upgrades.back = Phrase("BACK", "RETOUR");

        // crashedOnLevel is followed by the level number, the other two by ". " and a number.
        GameOverPhrases gameOver = localization.gameOver;
        // The trailing space in both texts keeps the appended level number apart from the last
        // word.
        gameOver.crashedOnLevel = Phrase("CRASHED ON LEVEL ", "ÉCRASÉ AU NIVEAU ");
        // Same texts as upgrades.personalHigh but a separate object, so changing one leaves the
        // other as it is.
        gameOver.personalHigh = Phrase("Personal highscore", "Meilleur score personnel");
        gameOver.scoreboardRank = Phrase("Scoreboard rank", "Rang au classement");
        gameOver.continueConfirm = Phrase("CONTINUE", "CONTINUER");

        IntroPhrases intro = localization.intro;
        intro.text1 = Phrase("Intro text 1", "Texte d'introduction 1");
        intro.text2 = Phrase("Intro text 2", "Texte d'introduction 2");

        MiscPhrases misc = localization.misc;
        // Upper case, unlike mainMenu.targetPractice, which holds the same words in sentence case.
        misc.targetPractice = Phrase("TARGET PRACTICE", "TIR SUR CIBLE");
        misc.exit = Phrase("EXIT", "QUITTER");
    }

    /// <summary>One phrase in English and French, as the inspector's translations list holds it.</summary>
    static MultiLingualPhrase Phrase(string english, string french)
    {
        // Translations go in English then French, one entry per language. Build.Set's result is
        // returned as the phrase.
        MultiLingualPhrase phrase = new MultiLingualPhrase();
        return Build.Set(phrase, "translations", new MultiLingualString[]
        {
            new MultiLingualString { language = Language.English, text = english },
            new MultiLingualString { language = Language.French, text = french },
        });
    }
}
