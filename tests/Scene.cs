using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads GameScene as the start does, with a preferences file of the tests' own.</summary>
static class Scene
{
    public static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests.playerprefs");

    public static void Load(bool keepPrefs = false)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        if (!keepPrefs)
            File.Delete(prefs);
        Time.timeScale = 1;
        Application.platform = RuntimePlatform.Android;
        Engine.Register("GameScene", GameScene.Build);
        Engine.Load("GameScene");
        Engine.Frame();
    }

    /// <summary>Runs the game for that long and gives what it printed.</summary>
    public static string Run(float seconds)
    {
        return Printed(() => Engine.Run(seconds));
    }

    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    public static int Count(string text, string part)
    {
        return text.Split('\n').Count(l => l.Trim() == part);
    }

    public static GameObject[] Tagged(string tag)
    {
        return Engine.Live().Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    /// <summary>Runs frame by frame and counts the objects of that name that appear.</summary>
    public static int Made(string name, float seconds)
    {
        var before = new HashSet<GameObject>(Engine.Live().Where(o => o.name == name));
        var seen = new HashSet<GameObject>();
        for (int i = 0; i < Math.Round(seconds / 0.02); i++)
        {
            Engine.Frame();
            seen.UnionWith(Engine.Live().Where(o => o.name == name && !before.Contains(o)));
        }
        return seen.Count;
    }

    /// <summary>Puts a copy of the prefab where the object is.</summary>
    public static GameObject Drop(GameObject prefab, Component at)
    {
        return UnityEngine.Object.Instantiate(prefab, at.transform.position, Quaternion.identity);
    }

    public static void StartSingle()
    {
        GameUI.instance.StartGame_1play();
        Engine.Run(2.1f);
    }

    public static void StartBattle()
    {
        GameUI.instance.StartGame();
        Engine.Run(2.1f);
    }
}
