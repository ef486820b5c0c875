using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a new process on a fresh install: a clear engine and an empty save.</summary>
public abstract class GameTest
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE",
            Path.Combine(Path.GetTempPath(), "tank-game-tests-" + Environment.ProcessId, "playerprefs.txt"));
    }

    protected GameTest()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        Host.SetBuildList("Loading", "Start", "UI", "MapChoose", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "LoadUI", "Shop");
    }

    protected static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    protected static GameObject Panel(string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    protected static GameObject[] Markers(int count)
    {
        GameObject[] markers = new GameObject[count];
        for (int i = 0; i < count; i++) markers[i] = Panel("marker" + i, false);
        return markers;
    }

    /// <summary>The UIManager of a menu scene (no battle task), with its music and panels.</summary>
    protected static UIManager MakeUIManager()
    {
        UIManager ui = Add<UIManager>("UIManager");
        ui.gameObject.AddComponent<AudioSource>();
        ui.backClip = new AudioClip[7];
        for (int i = 0; i < ui.backClip.Length; i++) ui.backClip[i] = new AudioClip();
        ui.TaskType = 1;
        ui.GameScene = Panel("GameScene");
        ui.inGameScene = Panel("inGameScene");
        ui.gameTalk = Panel("gameTalk", false);
        ui.Shop = Panel("ShopPanel", false);
        ui.bank = Panel("BankPanel", false);
        ui.propmpt = Panel("Prompt", false);
        Prompt prompt = ui.propmpt.AddComponent<Prompt>();
        prompt.desTime = 1f;
        prompt.myFather = ui.propmpt;
        return ui;
    }
}
