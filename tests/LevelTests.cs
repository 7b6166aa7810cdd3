using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static void Log(string s) { File.AppendAllText("/tmp/run-level/out.txt", s + "\n"); }
    static void Dump(string tag) { foreach (string l in Game.Screen()) if (!l.Contains("Enemy") && !l.Contains("sprite Sprite") && !l.Contains("Explosion") && !l.Contains("Smoke") && !l.Contains("Spark") && !l.Contains("Pow")) Log(tag + " " + l); }

    [Fact]
    public void Scratch()
    {
        File.WriteAllText("/tmp/run-level/out.txt", "");
        Debug.Output = s => Log("LOG " + s);
        Game.Start();
        Game.Wait(1f);
        MainManagerScript.Instance.StartGame();
        Game.Wait(6f);
        Transform p = PlayerScript.Instance.transform;
        Log("state " + MainManagerScript.Instance.currentGameState + " steer " + PlayerScript.Instance.isPlayerAbleToSteer + " pos " + p.localPosition.x + "," + p.localPosition.y);
        Game.Do("down D"); Game.Wait(0.3f); Log("D0.3 " + p.localPosition.x); Game.Wait(1f); Game.Do("up D"); Log("D " + p.localPosition.x);
        Game.Do("down A"); Game.Wait(2f); Game.Do("up A"); Log("A " + p.localPosition.x);
        Game.Do("down Mouse0"); Game.Wait(0.1f);
        Log("bullets free " + AmmunitionManager.Instance.playerBulletsList.Count + " missiles free " + AmmunitionManager.Instance.playerMisslesList.Count);
        foreach (var b in UnityEngine.Object.FindObjectsOfType<BulletScript>()) if (b.inGame) Log("bullet at " + b.transform.position.x + "," + b.transform.position.y);
        Dump("F");
        Game.Wait(1f); Game.Do("up Mouse0"); Game.Wait(0.5f);
        Log("bullets free " + AmmunitionManager.Instance.playerBulletsList.Count + " missiles free " + AmmunitionManager.Instance.playerMisslesList.Count);
        Game.Press("Space"); Game.Wait(0.05f);
        Dump("S");
        Game.Wait(2f);
        Dump("T");
        Game.Press("Space"); Game.Wait(0.05f);
        Dump("U");
    }
}
