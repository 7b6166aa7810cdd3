using System.Globalization;
using UnityEngine;

// Owner: combat issue. LevelManagerScript's 23 levels, upgrade costs and completion bonus.
public static partial class ManagerPrefab
{
    /// <summary>
    /// The 23 level tables, one unit a token: the handler's table number (1-10 and 29 the enemy
    /// types, 11 12 13 14 15 16 the formations of types 1 2 4 6 7 10), the side (Left, Center,
    /// Right, None, Type5 Top or Bottom center) and the seconds to wait after it. Levels 1 to 3
    /// bring in every type and formation; from level 4 on each level holds them all.
    /// </summary>
    static readonly string[] LevelTables =
    {
        "1C1.5 2L2.5 11N4 3L3.5 12C4 1L1.5 11C4 1R1.5 3N3.5 12C4 1L1.5 11R4 11C4 12L4 2C2.5 12R4 1L1.5", // 1
        "4R3 7L1.5 13L5 6N2.5 15C3.5 14R5 4C3 14N5 7N1.5 11L4 13L5 6R2.5 4R3 12R4 13N5 6N2.5 15L3.5 14L5", // 2
        "10N2.5 9N4 16N4.5 29L4 8C4.5 5B5 8R4.5 10C2.5 9N4 16R4.5 2N2.5 5B5 29C4 9C4 16L4.5 7C1.5 9C4 10C2.5 5L5", // 3
        "29N4 15L3.5 2N2.5 4N3 15L3.5 12C4 7L1.5 8C4.5 6N2.5 16C4.5 9L4 3R3.5 6L2.5 14L5 9L4 11C4 13L5 5N5 1L1.5 10L2.5", // 4
        "7L1.5 7C1.5 9R4 10C2.5 29L4 6R2.5 1L1.5 3R3.5 2R2.5 5T4.5 12C4 12R4 14C4.5 8C4.5 13C4.5 16N4.5 4C3 15C3.5 9N4 5L4.5 11L4", // 5
        "7N1.5 9C3.5 2N2 5L4.5 9N3.5 15N3.5 12N3.5 29L3.5 1C1.5 10C2.5 11C3.5 13L4.5 6C2.5 16N4 15C3.5 9N3.5 4R3 8C4 3C3.5 7L1.5 11L3.5 14L4.5", // 6
        "4N3 12C3.5 14L4.5 16C4 2C2 5B4.5 7L1.5 7L1.5 13R4.5 5L4.5 6L2.5 11C3.5 1C1.5 3R3.5 15L3 13L4.5 1N1.5 29L3.5 8L4 16N4 10R2.5 7C1.5 9R3.5", // 7
        "9N3.5 1C1.5 10L2.5 6N2.5 3N3.5 8C4 11C3.5 15C3 16N4 9N3.5 16R4 16N4 16C4 15R3 2R2 29L3.5 8R4 12L3.5 4R2.5 13N4.5 5L4.5 14N4.5 7R1.5 14R4.5", // 8
        "8L4 4R2.5 14L4.5 4N2.5 8L4 29R3.5 10N2.5 3R3 7C1.5 3L3 1C1.5 16L4 9C3.5 9R3.5 11L3.5 15C3 16C4 4R2.5 12R3.5 3C3 13R4.5 5N4.5 9C3.5 6R2.5 2R2", // 9
        "29N3.5 15C3 2L2 5B4.5 9R3.5 2C2 1R1.5 16L4 7N1.5 3C3 9C3.5 6R2.5 16N4 7L1.5 11R3.5 10R2.5 16R4 12R3.5 1C1.5 15L3 13R4.5 1C1.5 1R1.5 4C2.5 14L4.5 8R4", // 10
        "16L4 15N3 13C4.5 11L3.5 16C4 4L2.5 16L4 6L2 7C1.5 14R4.5 29L3.5 15N3 9N3.5 3L3 12L3.5 1C1.5 8N4 7R1.5 10L2.5 1N1.5 8L4 2L2 3L3 12N3.5 5L4.5 3R3 9C3.5", // 11
        "11R3.5 12L3.5 3N3 7L1.5 6R2 7N1.5 12L3.5 10N2.5 13R4 14N4 4C2.5 16C4 2L2 15L3 8C4 2R2 15R3 1C1.5 7R1.5 8L4 3R3 10C2.5 3N3 15N3 9N3.5 29L3.5 5L4 14N4", // 12
        "8N4 29R3.5 12C3.5 15R3 14N4 1L1.5 10N2.5 14C4 13L4 5B4 12N3.5 6C2 2R2 5L4 13C4 16C4 4N2.5 3N3 11R3.5 9R3.5 10R2.5 1R1.5 11R3.5 7N1.5 4C2.5 12R3.5 29N3.5 29N3.5 29L3.5", // 13
        "2L2 8R3.5 15C3 15N3 10N2.5 14N4 16N3.5 29R3.5 13L4 5L4 14N4 4N2.5 7N1.5 16L3.5 3L3 12N3.5 13N4 1N1.5 7C1.5 6L2 9C3.5 11C3.5 7C1.5 14L4 5L4 6L2 29L3.5 6C2 3C3 8L3.5", // 14
        "3N3 13R4 2C2 8N3.5 4L2.5 3R3 6N2 5B4 4C2.5 12L3 9R3 5R4 4N2.5 11C3 7R1.5 7C1.5 16C3.5 13N4 16C3.5 15R3 8R3.5 16L3.5 29N3 9C3 14C4 10N2.5 10N2.5 12L3 1C1.5 9N3 10L2.5", // 15
        "2C2 29R3 5R4 3R3 12R3 8N3.5 15L3 4N2.5 7C1.5 9N3 13L4 7N1.5 1L1.5 14N4 5L4 3R3 1C1.5 4L2.5 6R2 29R3 29R3 7R1.5 12L3 2R2 10R2 2R2 14R4 6L2 16L3.5 6L2 13C4 11L3", // 16
        "11N3 14N4 1C1.5 6L2 29R3 8R3.5 9R3 14R4 4R2.5 5T4 10C2 5R4 15C2.5 13C4 14C4 10C2 1R1.5 29C3 12R3 15L2.5 15N2.5 2R2 9C3 3C3 13L4 8N3.5 29L3 15L2.5 12L3 7N1.5 16C3.5 6N2 5L4", // 17
        "8C3.5 14N4 16R3.5 7N1 5T4 4N2.5 6L2 10R2 15R2.5 14N4 11N3 9L3 8R3.5 12C3 7N1 16N3.5 3C3 11L3 6N2 11C3 13N4 29L3 1L1 1N1 2R2 2N2 4C2.5 4C2.5 9L3 7L1 2C2 10N2 7L1 3R3", // 18
        "5B4 16R3.5 14C4 10N2 15N2.5 11R3 13N4 9N3 1C1 5L4 29N3 3N2.5 10C2 6N2 15N2.5 10C2 16N3.5 7N1 2L2 16L3.5 6C2 2R2 15N2.5 7R1 4L2.5 12N3 5L4 8C3.5 12L3 3R2.5 11L3 29L3 6N2 6C2 4L2.5", // 19
        "1R1 6C2 10R2 3R2.5 3L2.5 8N3.5 9C3 5N3.5 9L3 14R3.5 4R2 8R3.5 7R1 15L2.5 10L2 29C3 16C3.5 4R2 6N2 3N2.5 11R3 29L3 15C2.5 9N3 14C3.5 9L3 12L3 6L2 7L1 2R2 11R3 5N3.5 15R2.5 5B3.5 16R3.5 13C3.5", // 20
        "16N3.5 5B3.5 14C3.5 4C2 11L3 8R3.5 14C3.5 1L1 11L3 5T3.5 11L3 9R3 1N1 10R2 14R3.5 6C2 5N3.5 13L3.5 5T3.5 7C1 12C3 15C2.5 9R3 16C3.5 2N1.5 3R2.5 8C3.5 6N2 12N3 2N1.5 7L1 4L2 3N2.5 1C1 29R3 15C2.5 9N3", // 21
        "12R3 5B3.5 3L2.5 3N2.5 1L1 4R2 29N3 9L3 11C3 2L1.5 1R1 6C2 16N3 14L3.5 6C2 1R1 7L1 5T3.5 5L3.5 4N2 11C3 10N2 4R2 5N3.5 2C1.5 2R1.5 2C1.5 3C2.5 11N3 1C1 2L1.5 3L2.5 8N3 3L2.5 13R3.5 15R2.5 7L1 6N2", // 22
        "1N1 9R3 12C3 12L3 13L3.5 15R2.5 3C2.5 10N2 29N3 2L1.5 2L1.5 13N3.5 6N2 4C2 3R2.5 11N3 16L3 29C3 6R2 14N3.5 5R3.5 13N3.5 5R3.5 10C2 11C3 7L1 16N3 8N3 7R1 5L3.5 1N1 14C3.5 11N3 9C3 14R3.5 16N3 12N3 8N3 29L3", // 23
    };

    static void Levels(LevelManagerScript levels)
    {
        levels.myLevels = new LevelClassScript[LevelTables.Length];
        for (int n = 0; n < LevelTables.Length; n++)
        {
            string[] units = LevelTables[n].Split(' ');
            LevelClassScript level = Build.Add<LevelClassScript>(Build.Go("Level" + (n + 1), levels.gameObject));
            level.enemyType = new int[units.Length];
            level.Side = new ForceSide[units.Length];
            level.timeToNextSpawn = new float[units.Length];
            for (int i = 0; i < units.Length; i++)
            {
                int letter = units[i].IndexOfAny("LCRNTB".ToCharArray());
                level.enemyType[i] = int.Parse(units[i].Substring(0, letter));
                level.Side[i] = Side(units[i][letter]);
                level.timeToNextSpawn[i] = float.Parse(units[i].Substring(letter + 1), CultureInfo.InvariantCulture);
            }
            levels.myLevels[n] = level;
        }
        levels.upgradeCostPrimary = new[] { 150, 300, 450, 600, 800, 1000, 1250, 1500, 1800, 2100 };
        levels.upgradeCostBomb = new[] { 200, 400, 600, 800, 1000, 1300, 1600, 2000, 2400, 2800 };
        levels.completionBonus = new int[20];
        for (int i = 0; i < 20; i++) levels.completionBonus[i] = 100 + 50 * i;
        // Every enemy's moveSpeed: path progress is moveSpeed / path length per second.
        levels.enemySpeedLevel = 300f;
    }

    static ForceSide Side(char letter)
    {
        switch (letter)
        {
            case 'L': return ForceSide.Left;
            case 'C': return ForceSide.Center;
            case 'R': return ForceSide.Right;
            case 'T': return ForceSide.Type5TopCenter;
            case 'B': return ForceSide.Type5BottomCenter;
            default: return ForceSide.None;
        }
    }
}
