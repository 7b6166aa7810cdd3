using UnityEngine;

// Owner: combat issue. LevelManagerScript's 23 levels, upgrade costs and completion bonus.
public static partial class ManagerPrefab
{
    static void Levels(LevelManagerScript levels)
    {
    }
}
