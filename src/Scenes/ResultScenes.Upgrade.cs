using UnityEngine;

/// <summary>The Upgrade scene.</summary>
public static partial class ResultScenes
{
    public static void CreateUpgrade()
    {
    }
}
