using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The build's scene list: each scene name with the builder that lays out what its scene file
/// would hold. The names equal the Scene enum's (MainManagerScript.ChangeScene uses ToString()).
/// </summary>
public static class SceneTable
{
    public static Dictionary<string, Action> All()
    {
        Dictionary<string, Action> table = new Dictionary<string, Action>();
        table[Scene.Start.ToString()] = StartScene.Create;
        table[Scene.Level1Dag.ToString()] = LevelScene.Create;
        table[Scene.Level2Natt.ToString()] = LevelScene.Create;
        table[Scene.Upgrade.ToString()] = ResultScenes.CreateUpgrade;
        table[Scene.ScoreEnd.ToString()] = ResultScenes.CreateScoreEnd;
        return table;
    }

    /// <summary>Hands the table to the engine and loads the first scene, as the player does.</summary>
    public static void Boot()
    {
        Engine.SetScenes(All());
        Engine.LoadScene(Scene.Start.ToString());
    }
}
