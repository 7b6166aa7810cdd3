using UnityEngine;

/// <summary>The level scenes Level1Dag (day) and Level2Natt (night): one builder.</summary>
public static partial class LevelScene
{
    public static void Create()
    {
    }
}
