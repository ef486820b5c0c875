/*
 * Tracks the player's tank for one level through static fields that other scripts read and write:
 * health, gold, score, kill counters, and the spawned tank's transform and weapons. Start resets
 * most counters and enters the birth state. While the UI game state is run, each Update steps a
 * state machine that spawns the tank, keeps the minimap camera over it, and handles death and
 * resurrection. Static helpers change score, gold and health at any time, and ApplyNPCDamage sets
 * the dead state that the next running Update acts on. Death pauses the game and schedules
 * GameOver three seconds later.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {
    public GameObject[] helpers;
    public enum PlayerState
    {
        wait,
        birth,
        dead,
        Resurrection
    }
    public float comboTime;

    public GameObject mapCamera;
    /// <summary>
    /// Static fields outlive a scene load, so Awake resets this flag whenever the component wakes.
    /// </summary>
    public static bool saveHost = false;

    public Transform[] playerPrefab;                //玩家预制件
    public GameObject playerExplo;                  //玩家死亡爆炸预制件
	public static Transform playerTransform;        //玩家Transform
	public static Transform ptTargetTransform;      //玩家目标的Transform

	public Transform look;
    public Transform birthPos;                      //玩家出生位置

    public static Weapons WeaponsScript;            //玩家武器脚本

    public static PlayerState playerState;          //玩家状态

    public static int playerGoldNum;                //玩家金币数量
    public static int playerScoreNum;               //玩家分数
    public static int currentTank;                  //玩家坦克种类
    public static float playerHP;                   //玩家血量
    public static float playerMaxHP;                //玩家血量上限
    public static Transform playerTarget;           //  玩家指向目标
    public static bool AutoOrientation = false;     ///辅助系统
    public static bool clickTank = false;           ///辅助系统

    public static bool tankInvincible = false;      //坦克无敌
    public static int combeCount = 0;

    public static int killNum;                      //杀敌人数(坦克)
    public static int saveNum;                      //杀敌人数(npc)
    public static int killTransport;                //摧毁敌方运输机 

    private GameObject explo;// 爆炸预设体
 

    void Awake()
    {
        saveHost = false;
      
    }

    void Start () {
        // The birth state reads UIManager.currentTank directly rather than this copy.
        currentTank = UIManager.currentTank;
        combeCount = 0;
        playerState = PlayerState.birth;
        // Gold and kill counters reset here, but playerScoreNum does not, and health is only set
        // when the birth state runs.
        saveNum = killNum = 0;
        killTransport = 0;

        // This copies the reference once, so later assignments to playerTarget do not update look.
        look = playerTarget;

        playerGoldNum = 0;
	}

    /// <summary>
    /// 添加分数
    /// </summary>
    public static void AddScore(int num)
    {
        playerScoreNum += num;
    }

    /// <summary>
    /// 添加金币
    /// </summary>
    public static void AddGold(int num)
    {
        playerGoldNum += num;
    }

    /// <summary>
    /// 减少金币数
    /// </summary>
    public static bool LessenGold(int num)
    {
        // If gold is short, nothing is deducted: with 50 gold, a cost of 80 returns false and
        // leaves 50, while a cost of 50 leaves 0 and returns true.
        if (playerGoldNum >= num)
        {
            playerGoldNum -= num;
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 玩家补血
    /// </summary>
    public static void AddHP(float hp)
    {
        playerHP += hp;
        // Healing is capped at the maximum, so 550 of 580 plus 100 gives 580. There is no lower
        // bound here.
        if (playerHP >= playerMaxHP)
        {
            playerHP = playerMaxHP;
        }
    }

    /// <summary>
	/// 玩家受伤
    /// </summary>
    public static void ApplyNPCDamage(float damage)
    {
        // Damage applies only with no shield, an active tank and invincibility off, and it needs
        // playerTransform to have been assigned by the birth state.
        if (UIManager.shieldProp<=0 && playerTransform.gameObject.active && !tankInvincible)
        {
            // The integer overload of Random.Range excludes its maximum, so this passes 0 or 1.
            UIManager.UIMANAGER.Oh_shit(Random.Range(0, 2));
            playerHP -= damage;
            WeaponsScript._flash.Flash();
            // Health at or below 0 clamps to 0 and switches to the dead state.
            if (playerHP <= 0)
            {
                playerHP = 0;
                playerState = PlayerState.dead;
            }
        }
    }



    /// <summary>
	/// 玩家状态机
    /// </summary>
    void Update () {

        // 准备完成倒计时完毕之前不执行玩家管理逻辑
        if (UIManager.gameState != UIManager.GameState.run)
        {
            return;
        }

		// Before the first birth, playerTransform is still null, so the camera is left where it
		// is.
		if(playerTransform != null)
			mapCamera.transform.position = new Vector3(playerTransform.position.x,mapCamera.transform.position.y,playerTransform.position.z);

        switch (playerState)
        {
            //出生。
            case PlayerState.birth:
                // Max health is 300 plus 400 times the armour value read from the tank table; a table
                // value of 0.7 gives 300 + 280 = 580, and current health starts full.
                playerHP = playerMaxHP = (int)(300 + 400 * UIManager.TankSlide[UIManager.currentTank, 3, UIManager.playerAttribute[UIManager.currentTank].ArmorLevel]);
               // The prefab array holds Transforms, so the instantiated clone is cast back to
               // Transform. The next line points the target at the same tank.
               playerTransform = (Transform)Instantiate(playerPrefab[UIManager.currentTank], birthPos.position, birthPos.rotation);
                ptTargetTransform = playerTransform;
                WeaponsScript = playerTransform.GetComponent<Weapons>();
                
                // Hands the combo time set on this manager to the spawned tank's player component.
                playerTransform.GetComponent<player>().comboTime = comboTime;
               
                mapCamera.transform.position = new Vector3(playerTransform.position.x, mapCamera.transform.position.y, playerTransform.position.z);
                
                // A helper is attached only when the loaded scene index is above 5.
                if (Application.loadedLevel > 5)

                {
                        //挂上辅助机
                        helpers[UIManager.currentAssistant].SetActive(true);                                                                                                                                                
                }
                // Moving to wait makes the spawn happen once per birth.
                playerState = PlayerState.wait;
                break;

            case PlayerState.wait:
              //更新小地图
                mapCamera.transform.position = new Vector3(playerTransform.position.x, mapCamera.transform.position.y, playerTransform.position.z);
                break;
            //死亡
            case PlayerState.dead:
			// Only the ad call depends on the platform; every following line runs on all
			// platforms.
			if (Application.platform == RuntimePlatform.Android)
				Adunion4Unity.Instance.showInterstitialAd("gamegift");
                // Leaving the dead state at once keeps the explosion and the GameOver call from
                // repeating. Pausing also stops later Updates at the early return.
                playerState = PlayerState.wait;
                UIManager.gameState = UIManager.GameState.Pause;
                Instantiate(playerExplo, playerTransform.position, playerTransform.rotation);//生成爆炸特效
                ObjectBuffer.InstantiateObject(12, playerTransform.position, Quaternion.Euler(-90, 0, 0));
                // The tank is deactivated, not destroyed, so the resurrection state can reactivate
                // the same object and weapons.
                playerTransform.gameObject.SetActive(false);
                Invoke("GameOver", 3);
                break;
            //复活
            case PlayerState.Resurrection:
                playerTransform.gameObject.SetActive(true);
				playerHP = playerMaxHP;
                // The skill flag is cleared before use, so one request triggers one skill.
                if (UIManager.useSkill)
                {
                    UIManager.useSkill = false;
                    WeaponsScript.Skill();
                }
                playerState = PlayerState.wait;
                break;
        }
	}

    // 游戏结束跳转
    void GameOver()
    {
        // With DontRequireReceiver, no error is raised if the UI manager has no failTip method.
        UIManager.UIMANAGER.SendMessage("failTip", gameObject, SendMessageOptions.DontRequireReceiver);
    }


}
