using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a new process on a fresh install: a clear engine, the game's static
/// state as it loads, an empty save, and the build list of the start.</summary>
public abstract class GameTest : IDisposable
{

    static readonly List<(FieldInfo, object)> statics = new List<(FieldInfo, object)>();

    static GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE",
            Path.Combine(Path.GetTempPath(), "tank-game-tests-" + Environment.ProcessId, "playerprefs.txt"));
        foreach (Type type in typeof(UIManager).Assembly.GetTypes())
            if (!type.ContainsGenericParameters)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, f.GetValue(null)));
    }

    /// <summary>A script's exception is logged by the engine, as Unity does; here it fails the test.</summary>
    public void Dispose()
    {
        Assert.Empty(Host.Errors);
    }

    protected GameTest()
    {
        Host.Clear();
        foreach ((FieldInfo field, object value) in statics) field.SetValue(null, value is Array a ? a.Clone() : value);
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.seed = 1;
        Scenes.Register();
    }

    /// <summary>Loads the garage's scene, "UI", and gives its UIManager.</summary>
    protected static UIManager MenuManager()
    {
        Host.LoadLevel(2);
        Host.Step();
        return UIManager.UIMANAGER;
    }

    /// <summary>Loads a battle level and plays it until the prompt has gone and the tank is born.</summary>
    protected static void StartBattle(int level = 4, bool guideDone = true)
    {
        Host.LoadLevel(level);
        if (guideDone) UIManager.guideClick = 1;
        Host.Run(4.2f, 0.02f);
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    /// <summary>Sends the enemy a hit as a bullet does.</summary>
    protected static void Hit(string enemy, int damage)
    {
        Find(enemy).SendMessage("ApplyPlayDamage", damage);
    }

    protected static void Press(GameObject target, string handler)
    {
        target.SendMessage(handler, target);
    }
}
