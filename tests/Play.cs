using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs the game as the start does, through the same scenes and typed commands, from a fresh state:
/// the game's static fields are set back to their first values and Random is seeded.
/// </summary>
static class Play
{
    static StringWriter log;

    static Dictionary<FieldInfo, object> firstValues;

    public static void Start(string prefsFile = null)
    {
        if (firstValues == null)
        {
            firstValues = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(Constant).Assembly.GetTypes())
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!field.IsLiteral && !type.ContainsGenericParameters) firstValues[field] = field.GetValue(null);
        }
        foreach (KeyValuePair<FieldInfo, object> first in firstValues)
        {
            // Collections start again empty, as they were.
            object value = first.Value is ICollection && !(first.Value is Array) ? Activator.CreateInstance(first.Value.GetType()) : first.Value;
            first.Key.SetValue(null, value);
        }
        UnityEngine.Random.seed = 7;
        log = new StringWriter();
        Console.SetOut(log);
        Host.Start(prefsFile);
    }

    /// <summary>What the game printed so far.</summary>
    public static string Log { get { return log.ToString(); } }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Execute(command);
    }

    public static GameObject Find(string path) { return GameObject.Find(path); }

    public static string Text(string path) { return Find(path).GetComponent<TextMesh>().text; }

    public static string SpriteName(string path) { return Find(path).GetComponent<tk2dSprite>().CurrentSprite.name; }

    public static bool Playing(string path) { return Find(path).GetComponent<AudioSource>().isPlaying; }

    /// <summary>From the main menu into a level, the tutorial counted as played.</summary>
    public static void StartLevel(int episode, int level)
    {
        PreferenceManager.setTutorialPlayed();
        if (episode > 1) PreferenceManager.SaveEpisodeUnlocked(episode);
        for (int before = 1; before < level; before++) PreferenceManager.SaveLevelCompleteStatus(episode, before, 1);
        Constant.CURRENT_EP = episode;
        Run("wait 0.5", "press UIMainMenu onPlayButtonPressed", "press PlayScreen onSelectEpisodeButtonPressed",
            "press LevelPanel/" + level + " onLevelButtonPressed", "wait 1.6");
    }

    public static PlayerCollisionScript Player { get { return GameObject.FindGameObjectWithTag(Constant.TAG_PLAYER).GetComponent<PlayerCollisionScript>(); } }

    public static PlayerControlScript Root { get { return Find("Root").GetComponent<PlayerControlScript>(); } }

    /// <summary>Plays on until the level ends, moving under the first boss part that can be hit.</summary>
    public static void PlayToEnd(int seconds)
    {
        for (int t = 0; t < seconds && !Root.LevelCompletePanel.activeSelf && !Root.LevelFailPanel.activeSelf; t++)
        {
            foreach (GameObject part in GameObject.FindGameObjectsWithTag("BossPart"))
            {
                if (part.collider == null || !part.collider.enabled) continue;
                float x = Player.transform.position.x, to = part.transform.position.x;
                if (Math.Abs(x - to) > 5) Host.Drag(200, 200, 200 + to - x, 200);
                break;
            }
            Run("wait 1");
        }
    }
}
