using System;
using UnityEngine;
using Xunit;

public class PauseTests
{
    [Fact]
    public void Scratch()
    {
        Game.Start();
        Game.Wait(1f);
        try { NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.PauseView); } catch (Exception) { }
        Game.Wait(2f);
        foreach (string l in Game.Screen()) Console.WriteLine("P " + l);
        Game.Do("down S");
        Game.Wait(0.5f);
        Game.Do("up S");
        Game.Wait(0.5f);
        foreach (string l in Game.Screen()) Console.WriteLine("Q " + l);
        MainManagerScript.Instance.ChangeScene(Scene.ScoreEnd);
        Game.Wait(2f);
        foreach (string l in Game.Screen()) Console.WriteLine("S " + l);
        Game.Press("Return");
        Game.Wait(2f);
        foreach (string l in Game.Screen()) Console.WriteLine("T " + l);
    }
}
