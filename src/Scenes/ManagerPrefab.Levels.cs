/*
 * Turns the compact level tables into LevelManagerScript's data. Each table becomes a child
 * LevelClassScript named Level1 upward, holding three parallel arrays (enemy table number, side,
 * wait in seconds) with one slot per token. Each token is split at its side letter, and Side maps
 * that letter to a ForceSide. After the tables come the fixed upgrade cost lists, the completion
 * bonuses and the single enemy speed, all written into the script passed in.
 */
using System.Globalization;
using UnityEngine;

// LevelManagerScript's 23 levels, upgrade costs and completion bonus.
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
        "1N1.5 2L2 11C3.5 3L3 12C3.5 1R1.5 11N3.5 12C3.5 12L3.5 3R3 12C3.5 1L1.5 1C1.5 12R3.5 1L1.5 11L3.5 3L3", // 1
        "4C2.5 7N1 13N4 6L2 15L2.5 14R4 13R4 12R3 12N3 6N2 2L2 4L2.5 1R1 14N4 11L3 14L4 2R2 2N2", // 2
        "10R2 9N3 16R3 29N3 8C3.5 5B3.5 1C1 10C2 6L2 2R1.5 11N3 4N2.5 7N1.5 2C1.5 13L3.5 1R1 15C2.5 12N3", // 3
        "3L2.5 5L3.5 10C2 6L2 11R3 15L2.5 9L3 4C2 1N1 13C3.5 29R3 8R3 16R3 5L3.5 7L1 16N3 12N3 14N3.5 2N1.5", // 4
        "12R2.5 2C1.5 3R2.5 8C3 10R2 5N3.5 7C1 13C3.5 11N2.5 3C2.5 16C3 14N3.5 5L3.5 1L1 10R2 6N2 15R2.5 9C2.5 29R2.5 4N2", // 5
        "3R2.5 5B3 11N2.5 11N2.5 16L3 12C2.5 8C3 9C2.5 2L1.5 6C1.5 14N3 1C1 13N3 10R2 3C2.5 11C2.5 29L2.5 7L1 15L2 8C3 4N2", // 6
        "4N2 12C3 14L3.5 7C1 2C1.5 5B3.5 7L1 7L1 9R3 1N1 6L2 11L3 1C1 3C2.5 15R2.5 13L3.5 9L3 29N3 7L1 8L3 16N3 10R2", // 7
        "6C1.5 5L3 11C2.5 13R3 1C1 29R2.5 12C2.5 10N1.5 2C1.5 7L1 3N2 9N2.5 4C2 7C1 14C3 9N2.5 16N3 8R3 14N3 15C2 16R3 16R3", // 8
        "8N2.5 9C2.5 13N3 6R1.5 15L2 1R1 7L1 14C3 3N2 5T3 11L2.5 14L3 4R2 29L2.5 2C1.5 3L2 11R2.5 10L1.5 16N2.5 29L2.5 12R2.5 1N1 14R3", // 9
        "13C3 4N1.5 12L2.5 9N2.5 15N2 5N3 8R2.5 2C1.5 11C2.5 1R1 6C1.5 5B3 3R2 29L2.5 9C2.5 14L3 16L2.5 4R1.5 16N2.5 8C2.5 10L1.5 7L1 6N1.5 2R1.5", // 10
        "4L1.5 12R2.5 13L3 2C1.5 16N2.5 6L1.5 9N2.5 5T3 10R1.5 14C3 15L2 14C3 14N3 3R2 6N1.5 7C1 10R1.5 2C1.5 8L2.5 6N1.5 8C2.5 29L2.5 11C2.5 9L2.5 1L1", // 11
        "11L2 13C2.5 11L2 6C1.5 2R1.5 7R1 1R1 8C2.5 10L1.5 29N2 4L1.5 14N2.5 2R1.5 12L2 5B2.5 8R2.5 5B2.5 4N1.5 12N2 2L1.5 16C2.5 3R2 14L2.5 1N1 9L2 15R2", // 12
        "2N1.5 14R2.5 16N2.5 10R1.5 15L2 14R2.5 6L1.5 12R2 29R2 7N1 1L1 7C1 13L2.5 8R2.5 3R2 14R2.5 4L1.5 9N2 12N2 7L1 11R2 9N2 16R2.5 5T2.5 3L2 3L2", // 13
        "9R2 11R2 8N2.5 15C2 6R1.5 4N1.5 29N2 16L2.5 13C2.5 8C2.5 5R2.5 29N2 5B2.5 16R2.5 10N1.5 14N2.5 13C2.5 2C1 3C2 7L1 13C2.5 10R1.5 12L2 9R2 7C1 11R2 1R1", // 14
        "2N1.5 7N1 2N1.5 13C2.5 12L2 6C1.5 4C1.5 10C1.5 9L2 1N1 7L1 14L2.5 12L2 29C2 13C2.5 12L2 8R2.5 29C2 3R2 7N1 16L2.5 16L2.5 13L2.5 5N2.5 11C2 1N1 9R2 15C2", // 15
        "1C1 1N1 5T2.5 29C2 15C2 12N2 11C2 16R2.5 8R2.5 9L2 8N2.5 16C2.5 4C1.5 6N1.5 14N2.5 10L1.5 8C2.5 9N2 3L2 1C1 8L2.5 15C2 7N1 1L1 2L1 10C1.5 14N2.5 29N2 13R2.5", // 16
        "29L2 15N1.5 29C2 16N2 16L2 14N2.5 5B2.5 11L2 29L2 8R2 10C1.5 2L1 3R2 6R1.5 7R1 10R1.5 6L1.5 12R2 7R1 4R1.5 12R2 13L2.5 11L2 2L1 9C2 3L2 1N1 4N1.5 6N1.5 14R2.5", // 17
        "11N2 29N2 1C1 6L1 13R2.5 14R2.5 9R2 14R2.5 4R1.5 10R1.5 10R1.5 5B2.5 15C1.5 15C1.5 5R2.5 1C1 29R2 15C1.5 2R1 29L2 13N2.5 8R2 6C1 12C2 7L1 16N2 3L1.5 5L2.5 11N2 8C2", // 18
        "6L1.5 3C2 12L2 11N2 3N2 8L2 16N2 6L1.5 14N2.5 13C2.5 10L1.5 14C2.5 15N1.5 11R2 7N1 5T2.5 29N2 2L1 2R1 7R1 11N2 4N1.5 14L2.5 10R1.5 4C1.5 1N1 8N2 16C2 7L1 9N2 2C1", // 19
        "9C2 14L2 1N1 14C2 3N1.5 8R2 4L1.5 6C1 5R2 13L2 13L2 12R2 2L1 3N1.5 1N1 16R2 11N2 2R1 11C2 12N2 7N1 15R1.5 12N2 4N1.5 3C1.5 5L2 16N2 6N1 10C1.5 11N2 5R2 29N2", // 20
        "2N1 14C2 11R1.5 13C2 11R1.5 9R1.5 8L2 13C2 4C1.5 12N1.5 5T2 16R2 11N1.5 16C2 29R1.5 3L1.5 10L1 15R1.5 2N1 7L1 4R1.5 3N1.5 3R1.5 1R1 5T2 14C2 5T2 12L1.5 16N2 3C1.5 2C1 6L1 29R1.5", // 21
        "8N2 10R1 12L1.5 15L1.5 6R1 14N2 9N1.5 29C1.5 13C2 2L1 15L1.5 8L2 2L1 1N1 10C1 5R2 7L1 5L2 29C1.5 13C2 11N1.5 13C2 8N2 16C2 16R2 16L2 5L2 10N1 11L1.5 9N1.5 1N1 4N1.5 2L1 3N1.5", // 22
        "29C2 8L2 3L1.5 4L1.5 14L2 2C1 10R1 5L2 4L1.5 8L2 6C1 3L1.5 11L2 9L2 13L2 16R2 15C1.5 9L2 16N2 2L1 12C2 9C2 10C1 9L2 6L1 7L1 4L1.5 2R1 8N2 13L2 9C2 29L2 1C1 7R1", // 23
    };

    static void Levels(LevelManagerScript levels)
    {
        // The array is sized from the table list, so myLevels[n] is the child named Level(n + 1).
        // Adding a table string adds a level with no other change here.
        levels.myLevels = new LevelClassScript[LevelTables.Length];
        for (int n = 0; n < LevelTables.Length; n++)
        {
            // Tokens are separated by single spaces. A double or trailing space yields an empty
            // token, for which IndexOfAny returns -1 and Substring then throws.
            string[] units = LevelTables[n].Split(' ');
            LevelClassScript level = Build.Add<LevelClassScript>(Build.Go("Level" + (n + 1), levels.gameObject));
            // The three arrays share one index: slot i of each describes the same token.
            level.enemyType = new int[units.Length];
            level.Side = new ForceSide[units.Length];
            level.timeToNextSpawn = new float[units.Length];
            for (int i = 0; i < units.Length; i++)
            {
                // The first side letter splits the token. For "12C3.5", letter is 2, so the table
                // number is "12", the side is Center and the wait is "3.5". A token with none of
                // these letters makes letter -1, and Substring(0, -1) throws
                // ArgumentOutOfRangeException.
                int letter = units[i].IndexOfAny("LCRNTB".ToCharArray());
                level.enemyType[i] = int.Parse(units[i].Substring(0, letter));
                level.Side[i] = Side(units[i][letter]);
                // InvariantCulture keeps "." as the decimal point. Under a culture such as French
                // or German, a plain float.Parse would reject or misread "1.5".
                level.timeToNextSpawn[i] = float.Parse(units[i].Substring(letter + 1), CultureInfo.InvariantCulture);
            }
            levels.myLevels[n] = level;
        }
        // Ten ascending costs in each list, one list for the primary weapon and one for the bomb.
        levels.upgradeCostPrimary = new[] { 150, 300, 450, 600, 800, 1000, 1250, 1500, 1800, 2100 };
        levels.upgradeCostBomb = new[] { 200, 400, 600, 800, 1000, 1300, 1600, 2000, 2400, 2800 };
        levels.completionBonus = new int[20];
        // Bonuses rise by 50 from 100: i = 0 gives 100 and i = 19 gives 1050.
        for (int i = 0; i < 20; i++) levels.completionBonus[i] = 100 + 50 * i;
        // Every enemy's moveSpeed: path progress is moveSpeed / path length per second.
        levels.enemySpeedLevel = 300f;
    }

    /// <summary>
    /// Only L, C, R, T and B have cases; N, like any other character, falls through to None. The
    /// letters searched in Levels and these cases must agree, since a searched letter missing here
    /// parses without error as None.
    /// </summary>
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
