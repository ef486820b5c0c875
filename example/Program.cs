// The start: registers the build list, loads build index 0 as Unity does and plays as a player's hand
// would: the title once loading brings it, start once the title's opening has ended, Start in the
// garage, the first map, the level loading screen, then battle level 1 (build index 4): it holds the
// joystick toward the enemy, taps the enemy once for the guide, and prints a line per simulated second
// until the level is won or the time limit passes. It prints a line for each scene it reaches.
using System;
using UnityEngine;

public static class Program
{
    const float Frame = 0.02f, Limit = 60f;
    static readonly Vector3 StickForward = new Vector3(187, 306, 0);

    public static int Main()
    {
        Scenes.Register();
        Console.WriteLine("Save file: {0}", Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "the default");
        Host.LoadLevel(0);
        if (!Reach("Loading") || !Reach("Start")) return 1;
        TweenPosition opening = GameObject.Find("StartUI").GetComponent<TweenPosition>();
        while (opening.enabled) Host.Step(Frame);
        Console.WriteLine("  the title's opening has ended: start");
        Press("StartUI", "start");
        if (!Reach("UI")) return 1;
        Console.WriteLine("  garage: tank {0}, coins {1}: Start", UIShow.currentTank, UIManager.playCoins);
        Press("UIShow", "JumpToMapUI");
        if (!Reach("MapChoose")) return 1;
        Console.WriteLine("  map {0}, medals {1}: start", GameObject.Find("Map").GetComponent<Map>().currentmap, UIManager.playMedal);
        Press("Map", "gameStart");
        if (!Reach("LoadUI") || !Reach("Level1")) return 1;
        GameObject enemy = GameObject.Find("EnemyTank");
        _npc npc = enemy.GetComponent<_npc>();
        UIManager.GameState state = UIManager.gameState;
        Enum_npc_state enemyState = npc.my_npc_state;
        Transform target = null, tank = null;
        bool tapping = false, winTip = false;
        for (int frame = 1; frame * Frame <= Limit && !Host.QuitRequested; frame++)
        {
            if (!UIManager.canRun && !tapping)
            {
                tapping = true;
                Host.SetTouch(Camera.main.WorldToScreenPoint(enemy.transform.position + Vector3.up * 2), true);
                Console.WriteLine("  the tap guide shows: tap on the enemy");
            }
            else if (tapping || GameObject.Find("Joystick Left") == null || !enemy.activeSelf
                     || Vector3.Distance(PlayerManager.playerTransform.position, enemy.transform.position) < 35)
            {
                tapping = tapping && !UIManager.canRun;
                Host.SetTouch(Vector3.zero, false);
            }
            else
                Host.SetTouch(StickForward, true);

            Host.Step(Frame);

            if (UIManager.gameState != state)
            {
                state = UIManager.gameState;
                Console.WriteLine("  game state: {0}", state);
                if (state == UIManager.GameState.GameWin)
                    Console.WriteLine("  stars {0}, medals {1}, coins {2} (saved: {3})", UIManager.levelStarNum[0], UIManager.playMedal,
                        UIManager.playCoins, PlayerPrefs.GetInt("playcoins"));
            }
            if (tank == null && PlayerManager.playerTransform != null)
            {
                tank = PlayerManager.playerTransform;
                Console.WriteLine("  tank born: HP {0}/{1}", PlayerManager.playerHP, PlayerManager.playerMaxHP);
            }
            if (PlayerManager.playerTarget != target)
            {
                target = PlayerManager.playerTarget;
                Console.WriteLine("  target: {0}", target == null ? "none" : target.name);
            }
            if (enemy.activeSelf && npc.my_npc_state != enemyState)
            {
                enemyState = npc.my_npc_state;
                Console.WriteLine("  enemy: {0}", enemyState);
            }
            if (!enemy.activeSelf && enemyState != Enum_npc_state.npc_sleep)
            {
                enemyState = Enum_npc_state.npc_sleep;
                Console.WriteLine("  enemy destroyed: kills {0}, combos {1}, drops {2}, its registry slot {3}", PlayerManager.killNum,
                    PlayerManager.combeCount, Active("PC_", "Prop_"), NPCManager.SceneNpc[1] == null ? "freed" : "still held");
            }
            if (frame % (int)(1 / Frame) == 0)
                Console.WriteLine("t={0,4:F1}s state={1,-7} HP={2,4}/{3} tank z={4,5:F1} target={5,-9} enemy={6} {7} hp kills={8} gold={9} bullets={10}",
                    frame * Frame, UIManager.gameState, PlayerManager.playerHP, PlayerManager.playerMaxHP,
                    tank == null ? 0 : tank.position.z, target == null ? "-" : target.name,
                    enemy.activeSelf ? npc.my_npc_state.ToString() : "destroyed", npc._currentHealth, PlayerManager.killNum,
                    PlayerManager.playerGoldNum, Active("Bullet"));
            if (!winTip && GameObject.Find("WinTip(Clone)") != null)
            {
                winTip = true;
                Console.WriteLine("  win tip shows");
            }
            if (GameObject.Find("GameWin(Clone)") != null)
            {
                Console.WriteLine("  win screen shows; coins {0}", UIManager.playCoins);
                return 0;
            }
        }
        Console.WriteLine("Time limit reached.");
        return 1;
    }

    /// <summary>Steps frames until the scene of that name is loaded, and prints it.</summary>
    static bool Reach(string scene)
    {
        for (float t = 0; t < Limit && Application.loadedLevelName != scene; t += Frame) Host.Step(Frame);
        Console.WriteLine("Scene {0} \"{1}\"", Application.loadedLevel, Application.loadedLevelName);
        return Application.loadedLevelName == scene;
    }

    /// <summary>Taps a button as NGUI does: its handler gets the button object.</summary>
    static void Press(string button, string handler)
    {
        GameObject go = GameObject.Find(button);
        go.SendMessage(handler, go);
    }

    /// <summary>How many pooled objects whose name starts with one of the prefixes are in play.</summary>
    static int Active(params string[] prefixes)
    {
        int count = 0;
        Transform pool = ObjectBuffer.objectBuffer.parent;
        for (int i = 0; i < pool.childCount; i++)
            foreach (string prefix in prefixes)
                if (pool.GetChild(i).gameObject.activeSelf && pool.GetChild(i).name.StartsWith(prefix)) count++;
        return count;
    }
}
