// Stand-in for the cInput key-binding asset (static class cInput): a table of named inputs, each with up to two key
// names (KeyCode names such as "W", "UpArrow", "Mouse0"; names that are not KeyCodes, e.g. joystick axes, read
// nothing), axes built from two inputs, rebinding by name or by scanning for the next key pressed, and the bindings
// kept in PlayerPrefs ("cInput_keys", "cInput_axes") on every change and read back by Init().
// Init hooks cInput.UpdateScan() to the engine's frame loop, once per frame before the scripts' Update.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class cInput
{
    const string KeysPref = "cInput_keys";
    const string AxesPref = "cInput_axes";
    const string NoKey = "None";

    class KeyInput { public string name, primary, secondary; }
    class AxisInput { public string name, negative, positive; public float sensitivity, gravity, deadzone, value; }

    static readonly List<KeyInput> keys = new List<KeyInput>();
    static readonly Dictionary<string, KeyInput> keyByName = new Dictionary<string, KeyInput>();
    static readonly List<AxisInput> axes = new List<AxisInput>();
    static readonly Dictionary<string, AxisInput> axisByName = new Dictionary<string, AxisInput>();
    static readonly HashSet<KeyCode> forbidden = new HashSet<KeyCode>();
    static readonly HashSet<string> reported = new HashSet<string>();
    static readonly Dictionary<string, KeyCode?> keyCodes = new Dictionary<string, KeyCode?>();
    static KeyCode[] allKeyCodes;

    static KeyInput scanInput;
    static int scanSlot;
    static int scanStartFrame = -1;

    /// <summary>When false, ChangeKey takes the new key away from any other slot holding it (that slot becomes None).</summary>
    public static bool allowDuplicates = false;
    static bool hooked;

    /// <summary>True from ChangeKey(name, slot) until the next allowed key press becomes the binding.</summary>
    public static bool scanning { get { return scanInput != null; } }

    /// <summary>Clears the table and reads the saved bindings back from PlayerPrefs.</summary>
    public static void Init()
    {
        if (!hooked) { Engine.BeforeUpdate += UpdateScan; hooked = true; }
        keys.Clear(); keyByName.Clear(); axes.Clear(); axisByName.Clear();
        forbidden.Clear(); reported.Clear();
        scanInput = null;
        scanStartFrame = -1;
        allowDuplicates = false;

        foreach (string entry in Saved(KeysPref).Split(';'))
        {
            string[] p = entry.Split('|');
            if (p.Length == 3 && !keyByName.ContainsKey(p[0])) AddKey(p[0], p[1], p[2]);
        }
        foreach (string entry in Saved(AxesPref).Split(';'))
        {
            string[] p = entry.Split('|');
            if (p.Length == 6 && !axisByName.ContainsKey(p[0]))
                AddAxis(p[0], p[1], p[2], ParseFloat(p[3]), ParseFloat(p[4]), ParseFloat(p[5]));
        }
    }

    /// <summary>Defines an input; an input already defined (e.g. from saved bindings) keeps its keys. Returns its index.</summary>
    public static int SetKey(string name, string primary) { return SetKey(name, primary, NoKey); }

    public static int SetKey(string name, string primary, string secondary)
    {
        KeyInput k;
        if (!keyByName.TryGetValue(name, out k))
        {
            k = AddKey(name, Clean(primary), Clean(secondary));
            Save();
        }
        return keys.IndexOf(k);
    }

    /// <summary>Defines (or redefines) an axis from a negative and a positive input. Returns its index.</summary>
    public static int SetAxis(string name, string negativeInput, string positiveInput, float sensitivity, float gravity, float deadzone)
    {
        if (!keyByName.ContainsKey(negativeInput) || !keyByName.ContainsKey(positiveInput))
        {
            Debug.LogError("cInput.SetAxis(" + name + "): define the inputs " + negativeInput + " and " + positiveInput + " with SetKey first");
            return -1;
        }
        AxisInput a;
        if (axisByName.TryGetValue(name, out a))
        {
            a.negative = negativeInput; a.positive = positiveInput;
            a.sensitivity = sensitivity; a.gravity = gravity; a.deadzone = deadzone;
        }
        else a = AddAxis(name, negativeInput, positiveInput, sensitivity, gravity, deadzone);
        Save();
        return axes.IndexOf(a);
    }

    public static void ChangeKey(string name, string primary) { ChangeKey(name, primary, NoKey); }

    public static void ChangeKey(string name, string primary, string secondary)
    {
        KeyInput k = FindKey(name);
        if (k == null) return;
        k.primary = Clean(primary);
        k.secondary = Clean(secondary);
        RemoveDuplicates(k, 1);
        RemoveDuplicates(k, 2);
        Save();
    }

    /// <summary>Starts scanning: the next key pressed that is not forbidden becomes slot 1 (primary) or 2 (secondary).</summary>
    public static void ChangeKey(string name, int slot)
    {
        KeyInput k = FindKey(name);
        if (k == null) return;
        if (slot != 1 && slot != 2)
        {
            Debug.LogError("cInput.ChangeKey(" + name + ", " + slot + "): slot must be 1 or 2");
            return;
        }
        scanInput = k;
        scanSlot = slot;
        scanStartFrame = Time.frameCount;
    }

    public static void ForbidKey(KeyCode key) { forbidden.Add(key); }

    public static bool GetKey(string name)
    {
        KeyInput k = FindKey(name);
        return k != null && (Held(k.primary) || Held(k.secondary));
    }

    public static bool GetKeyDown(string name)
    {
        KeyInput k = FindKey(name);
        return k != null && (Down(k.primary) || Down(k.secondary));
    }

    /// <summary>The axis value in -1..1, moved toward the pressed direction at sensitivity/s and back to 0 at gravity/s.</summary>
    public static float GetAxis(string name)
    {
        AxisInput a;
        if (!axisByName.TryGetValue(name, out a))
        {
            Report("cInput.GetAxis: no axis named " + name);
            return 0f;
        }
        return Math.Abs(a.value) < a.deadzone ? 0f : a.value;
    }

    /// <summary>Slot 0: the input's name; 1: primary key; 2: secondary key ("..." while that slot is being scanned).</summary>
    public static string GetText(string name, int slot)
    {
        KeyInput k = FindKey(name);
        if (k == null) return "";
        if (slot == 0) return k.name;
        if (scanInput == k && scanSlot == slot) return "...";
        if (slot == 1) return k.primary;
        if (slot == 2) return k.secondary;
        Debug.LogError("cInput.GetText(" + name + ", " + slot + "): slot must be 0, 1 or 2");
        return "";
    }

    /// <summary>Once per frame, before scripts' Update: finishes a pending scan and moves the axes.</summary>
    public static void UpdateScan()
    {
        if (scanInput != null && Time.frameCount != scanStartFrame)
        {
            if (allKeyCodes == null) allKeyCodes = (KeyCode[])Enum.GetValues(typeof(KeyCode));
            foreach (KeyCode code in allKeyCodes)
            {
                if (code == KeyCode.None || forbidden.Contains(code) || !Input.GetKeyDown(code)) continue;
                if (scanSlot == 1) scanInput.primary = code.ToString(); else scanInput.secondary = code.ToString();
                RemoveDuplicates(scanInput, scanSlot);
                scanInput = null;
                Save();
                break;
            }
        }

        float dt = Time.deltaTime;
        foreach (AxisInput a in axes)
        {
            KeyInput neg, pos;
            keyByName.TryGetValue(a.negative, out neg);
            keyByName.TryGetValue(a.positive, out pos);
            float target = (Pressed(pos) ? 1f : 0f) - (Pressed(neg) ? 1f : 0f);
            if (target != 0f)
            {
                if (a.value * target < 0f) a.value = 0f;
                a.value = MoveTowards(a.value, target, a.sensitivity * dt);
            }
            else a.value = MoveTowards(a.value, 0f, a.gravity * dt);
        }
    }

    static KeyInput AddKey(string name, string primary, string secondary)
    {
        KeyInput k = new KeyInput { name = name, primary = primary, secondary = secondary };
        keys.Add(k);
        keyByName[name] = k;
        return k;
    }

    static AxisInput AddAxis(string name, string negative, string positive, float sensitivity, float gravity, float deadzone)
    {
        AxisInput a = new AxisInput { name = name, negative = negative, positive = positive, sensitivity = sensitivity, gravity = gravity, deadzone = deadzone };
        axes.Add(a);
        axisByName[name] = a;
        return a;
    }

    static KeyInput FindKey(string name)
    {
        KeyInput k;
        if (name != null && keyByName.TryGetValue(name, out k)) return k;
        Report("cInput: no input named " + name);
        return null;
    }

    // Unknown names are logged once each, not every frame.
    static void Report(string message)
    {
        if (reported.Add(message)) Debug.LogError(message);
    }

    static void RemoveDuplicates(KeyInput owner, int slot)
    {
        if (allowDuplicates) return;
        string key = slot == 1 ? owner.primary : owner.secondary;
        if (key == NoKey) return;
        foreach (KeyInput k in keys)
        {
            if (k.primary == key && !(k == owner && slot == 1)) k.primary = NoKey;
            if (k.secondary == key && !(k == owner && slot == 2)) k.secondary = NoKey;
        }
    }

    static void Save()
    {
        List<string> k = new List<string>();
        foreach (KeyInput i in keys) k.Add(i.name + "|" + i.primary + "|" + i.secondary);
        List<string> a = new List<string>();
        foreach (AxisInput i in axes)
            a.Add(i.name + "|" + i.negative + "|" + i.positive + "|" + FloatText(i.sensitivity) + "|" + FloatText(i.gravity) + "|" + FloatText(i.deadzone));
        PlayerPrefs.SetString(KeysPref, string.Join(";", k));
        PlayerPrefs.SetString(AxesPref, string.Join(";", a));
    }

    static bool Pressed(KeyInput k) { return k != null && (Held(k.primary) || Held(k.secondary)); }

    static bool Held(string keyName)
    {
        KeyCode? code = ToKeyCode(keyName);
        return code.HasValue && Input.GetKey(code.Value);
    }

    static bool Down(string keyName)
    {
        KeyCode? code = ToKeyCode(keyName);
        return code.HasValue && Input.GetKeyDown(code.Value);
    }

    // A KeyCode name reads that key; anything else ("None", "Joy1 Axis 2-", ...) reads nothing.
    static KeyCode? ToKeyCode(string keyName)
    {
        if (string.IsNullOrEmpty(keyName)) return null;
        KeyCode? code;
        if (!keyCodes.TryGetValue(keyName, out code))
        {
            KeyCode parsed;
            code = char.IsLetter(keyName[0]) && Enum.TryParse(keyName, false, out parsed) && Enum.IsDefined(typeof(KeyCode), parsed) && parsed != KeyCode.None
                ? parsed : (KeyCode?)null;
            keyCodes[keyName] = code;
        }
        return code;
    }

    static string Saved(string pref) { return PlayerPrefs.HasKey(pref) ? (PlayerPrefs.GetString(pref) ?? "") : ""; }

    static string Clean(string keyName) { return string.IsNullOrEmpty(keyName) ? NoKey : keyName; }

    static float MoveTowards(float current, float target, float maxDelta)
    {
        if (Math.Abs(target - current) <= maxDelta) return target;
        return current + Math.Sign(target - current) * maxDelta;
    }

    static string FloatText(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }

    static float ParseFloat(string s)
    {
        float f;
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
    }
}
