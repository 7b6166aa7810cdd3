/*
 * Creates the ScoreEnd scene object with its ScoreEndScene component and sets its movie as
 * EndSceneVideo.
 */
using UnityEngine;

/// <summary>The ScoreEnd scene.</summary>
public static partial class ResultScenes
{
    public static void CreateScoreEnd()
    {
        GameObject scene = Build.Go("ScoreEndScene");
        Build.Set(Build.Add<ScoreEndScene>(scene), "EndSceneVideo", Build.Movie(scene, "ScoreEndMovie"));
    }
}
