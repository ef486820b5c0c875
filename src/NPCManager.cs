using UnityEngine;

/// <summary>
/// Registry of the live enemy units. Slot 0 is never used, so the scanners start at 1.
/// </summary>
public class NPCManager
{
    public static _npc[] SceneNpc = new _npc[50];
    public static int npcSum;
    //必杀技期间敌方停火
    public static bool destroyNPCBullet;

    public static int AddSceneNpc(_npc npc)
    {
        for (int i = 1; i < SceneNpc.Length; i++)
        {
            if (SceneNpc[i] == null)
            {
                SceneNpc[i] = npc;
                return i;
            }
        }
        return 0;
    }

    public static void RemoveSceneNpc(int index)
    {
        SceneNpc[index] = null;
    }
}
