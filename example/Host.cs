using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the engine's part: registers the scenes, starts with Splash, and turns typed commands into
/// what a player's taps, keys and waiting would do, printing what the game logs as it comes.
/// </summary>
public static class Host
{
    const int DragFrames = 10;

    /// <summary>Starts the game. Saved values are kept in prefsFile (none keeps them in memory).</summary>
    public static void Start(string prefsFile)
    {
        Engine.Reset();
        Engine.PrefsFile = prefsFile;
        Scenes.Register();
        Engine.LoadScene("Splash");
        Engine.Step();
    }

    public static void Run(TextReader input)
    {
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }
    }

    /// <summary>Runs one command; each runs at least one frame.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "press":
                Press(words[1], words[2], words.Length > 3 ? (int?)int.Parse(words[3]) : null);
                break;
            case "key":
                if (words[1] != "escape") throw new ArgumentException("only the escape key is known");
                Engine.PressKey(KeyCode.Escape);
                Engine.Step();
                break;
            case "drag":
                Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            case "wait":
                Wait(Number(words[1]));
                break;
            case "show":
                Console.Write(Show(words.Length > 1 ? words[1] : null));
                Engine.Step();
                break;
            case "prefs":
                foreach (KeyValuePair<string, string> pref in Engine.Prefs) Console.WriteLine(pref.Key + " = " + pref.Value);
                Engine.Step();
                break;
            case "background":
                Engine.Pause(true);
                Engine.Pause(false);
                Engine.Step();
                break;
            case "quit":
                Engine.Quit();
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    public static void Wait(float seconds) { Engine.Step(Math.Max(1, (int)Math.Round(seconds * 60))); }

    /// <summary>A tapped button: the message goes to the active object of that name or path.</summary>
    public static void Press(string name, string method, int? value = null)
    {
        GameObject target = GameObject.Find(name);
        if (target == null) throw new ArgumentException("no active object " + name);
        if (value.HasValue) target.SendMessage(method, value.Value);
        else target.SendMessage(method);
        Engine.Step();
    }

    /// <summary>A finger put down, moved over a few frames, and lifted.</summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        Engine.SetMouse(new Vector3(x1, y1, 0), true);
        Engine.Step();
        for (int i = 1; i <= DragFrames; i++)
        {
            float t = (float)i / DragFrames;
            Engine.SetMouse(new Vector3(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, 0), true);
            Engine.Step();
        }
        Engine.SetMouse(new Vector3(x2, y2, 0), false);
        Engine.Step();
    }

    /// <summary>The active objects (under one), with their texts, sprites, sounds and clips, and the GUI labels.</summary>
    public static string Show(string under)
    {
        StringBuilder text = new StringBuilder();
        if (under != null)
        {
            GameObject root = GameObject.Find(under);
            if (root == null) throw new ArgumentException("no active object " + under);
            Describe(root, 0, text);
        }
        else
        {
            text.AppendLine("scene " + Engine.LoadedScene);
            foreach (GameObject root in Engine.Roots())
                if (root.activeSelf) Describe(root, 0, text);
        }
        if (Engine.Labels.Count > 0) text.AppendLine("labels: " + string.Join(" | ", Engine.Labels));
        return text.ToString();
    }

    static void Describe(GameObject go, int depth, StringBuilder text)
    {
        text.Append(new string(' ', depth * 2)).Append(go.name);
        if (go.tag != "Untagged") text.Append(" [" + go.tag + "]");
        Vector3 p = go.transform.position;
        text.Append(string.Format(CultureInfo.InvariantCulture, " ({0:0}, {1:0})", p.x, p.y));
        Vector3 scale = go.transform.localScale;
        if (scale != Vector3.one) text.Append(string.Format(CultureInfo.InvariantCulture, " scale ({0:0.##}, {1:0.##})", scale.x, scale.y));
        TextMesh mesh = go.GetComponent<TextMesh>();
        if (mesh != null) text.Append(" \"" + mesh.text.Replace(Environment.NewLine, " ") + "\"");
        tk2dSprite sprite = go.GetComponent<tk2dSprite>();
        if (sprite != null && sprite.spriteNames.Length > 1) text.Append(" sprite " + sprite.CurrentSprite.name);
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying) text.Append(" playing");
        if (go.animation != null)
            foreach (AnimationState state in go.animation)
                if (state.enabled) text.Append(string.Format(CultureInfo.InvariantCulture, " clip {0} {1:0.00}s", state.name, state.time));
        text.AppendLine();
        foreach (Transform child in go.transform)
            if (child.gameObject.activeSelf) Describe(child.gameObject, depth + 1, text);
    }
}
