// The start: registers the build list, loads battle level 1 (build index 4) and plays it as a
// player's hand would: holds the joystick toward the enemy, taps the enemy once for the guide, and
// prints a line per simulated second until the level is won or the time limit passes.
using System;
using UnityEngine;

public static class Program
{
    const float Frame = 0.02f, Limit = 60f;
    static readonly Vector3 StickForward = new Vector3(187, 306, 0);

    public static int Main()
    {
        Scenes.Register();
        Host.LoadLevel(4);
        Console.WriteLine("Loaded level {0} ({1}); save file: {2}", Application.loadedLevel, Application.loadedLevelName,
            Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "the default");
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
