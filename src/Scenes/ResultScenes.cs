using UnityEngine;

/// <summary>The Upgrade and ScoreEnd scenes.</summary>
public static class ResultScenes
{
    public static void CreateUpgrade()
    {
    }

    public static void CreateScoreEnd()
    {
    }
}
