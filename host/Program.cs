// The host: the player's part. Hands the project's scene table to the engine stand-in, loads the
// first scene, then runs frames while it reads commands, one a line, from an input script (or
// standard input): wait S, down KEY, up KEY, press KEY, click NAME, screen, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Host
{
    /// <summary>Starts the game as the player does: the scene table, then the Start scene.</summary>
    public static void Boot()
    {
        Engine.Reset();
        SceneTable.Boot();
    }

    /// <summary>Runs S seconds of frames; false once the game has quit.</summary>
    public static bool Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / Time.FrameLength));
        for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
        return !Engine.QuitRequested;
    }

    /// <summary>One command line; false when the run ends.</summary>
    public static bool Execute(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait": return Wait(float.Parse(arg, CultureInfo.InvariantCulture));
            case "down": Input.Press(Key(arg)); return true;
            case "up": Input.Release(Key(arg)); return true;
            case "press":
                Input.Press(Key(arg));
                Engine.Frame();
                Input.Release(Key(arg));
                return !Engine.QuitRequested;
            case "click": Click(arg); return !Engine.QuitRequested;
            case "screen": foreach (string l in Screen()) Console.WriteLine(l); return true;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + line); return true;
        }
    }

    static KeyCode Key(string name)
    {
        KeyCode key;
        if (Enum.TryParse(name, true, out key)) return key;
        Console.WriteLine("unknown key " + name);
        return KeyCode.None;
    }

    /// <summary>A mouse click on the active object NAME, as NGUI's camera sends it.</summary>
    public static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null) { Console.WriteLine("no active object " + name); return; }
        target.SendMessage("OnClick");
        Engine.Frame();
    }

    // Widgets parked far out of view (pooled shots and effects, screens slid away) are not drawn.
    static bool OnScreen(UIWidget widget)
    {
        Vector3 p = widget.transform.position;
        return Math.Abs(p.x) < 2000f && Math.Abs(p.y) < 2000f;
    }

    /// <summary>What would be drawn and heard: the scene, the visible labels and sprites, the
    /// playing clips.</summary>
    public static List<string> Screen()
    {
        List<string> lines = new List<string>();
        lines.Add("scene: " + Application.loadedLevelName);
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
            if (label.enabled && label.alpha > 0f && !string.IsNullOrEmpty(label.text) && OnScreen(label))
                lines.Add("label " + label.name + ": " + label.text.Replace("\n", " / "));
        foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType<UISprite>())
            if (sprite.enabled && sprite.alpha > 0f && OnScreen(sprite))
                lines.Add("sprite " + sprite.name + ": " + sprite.spriteName
                    + (sprite.fillAmount < 1f ? " fill " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            if (source.isPlaying && source.clip != null) lines.Add("audio " + source.name + ": " + source.clip.name);
        return lines;
    }
}

class Program
{
    static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Host.Boot();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (!Host.Execute(line) || Engine.QuitRequested) break;
        }
        if (Engine.QuitRequested) Console.WriteLine("application quit");
        return 0;
    }
}
