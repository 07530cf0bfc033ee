// Test helper: loads the GamePlay scene as the example host builds it, with the static state of the
// last test cleared, and keeps the engine's report.
using System;
using System.Collections.Generic;
using System.Reflection;
using CnControls;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static readonly List<string> Report = new List<string>();

    static Play()
    {
        Engine.Register("GamePlay", GamePlayScene.Build);
        Engine.Report = Report.Add;
    }

    /// <summary>Loads a level and runs its first two frames, from a clean slate or with the given purchases.</summary>
    public static void Level(int level, params string[] bought)
    {
        Reset(bought);
        GamePlayScene.LoadLevel(level);
        Wait(0.04f);
    }

    /// <summary>Loads the scene with the screen flags that the test has set.</summary>
    public static void Load()
    {
        Engine.Load("GamePlay");
        Wait(0.02f);
    }

    public static void Reset(params string[] bought)
    {
        foreach (FieldInfo f in typeof(GameConstants).GetFields(BindingFlags.Public | BindingFlags.Static))
            if (!f.IsLiteral)
                f.SetValue(null, Activator.CreateInstance(f.FieldType));
        PlayerPrefs.DeleteAll();
        foreach (string key in bought)
            PlayerPrefs.SetInt(key, 1);
        foreach (string axis in new[] { "Horizontal", "Vertical", "PlaneHorizontal", "PlaneVertical" })
            CnInputManager.SetAxis(axis, 0);
        Time.timeScale = 1;
        GamePlayManager.isBoost = false;
        SubmarineController.isInRange = false;
        Report.Clear();
    }

    /// <summary>Loads a level and dismisses its objective dialogue, as a player starts playing.</summary>
    public static void Start(int level, params string[] bought)
    {
        Level(level, bought);
        Find<ObjectiveDialogueHandler>().OkClicked();
    }

    public static void Wait(float seconds) => Engine.Run(seconds);

    public static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

    public static GameObject Obj(string name) => GamePlayScene.Obj(name);

    public static T Get<T>(string name) where T : Component => GamePlayScene.Get<T>(name);

    public static bool Shown(string name) => Obj(name).activeInHierarchy;

    public static bool Reported(string line) => Report.Exists(l => l.EndsWith(line));
}
