using UnityEngine;

/// <summary>The ScoreEnd scene.</summary>
public static partial class ResultScenes
{
    public static void CreateScoreEnd()
    {
    }
}
