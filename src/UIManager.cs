/*
 * Runs the game's whole UI flow on one MonoBehaviour whose static fields hold the shared game
 * state, player progress and tuning tables, so other scripts read and change them through the
 * class name or the UIMANAGER reference. Awake must run first: it creates the three
 * PlayerAttribute objects, then loads saved progress from PlayerPrefs into the statics, and
 * SaveData writes the same keys back. Panels are made once from prefabs with NGUITools.AddChild,
 * kept in private fields, then shown, hidden or destroyed as the player moves between menu, level
 * select, loading, play, shop, bank and end screens. Update watches the kill, escort and capture
 * counters and gameState; on a win it scores stars and coins once, saves, and starts the end
 * sequence.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// The current screen or phase. Update reads it every frame, and Pause, the help and unlock
    /// panels and the win path branch on it.
    /// </summary>
    public enum GameState
    {
        MainMenu,
        Talk,
        Guide,
        Loading,
        run,
        Shop,
        Pause,
        WaitStart,
        GameOver,
        GameWin,
        Resurrection,
        Buy
    };

    public static UIManager.GameState gameState;

    public static int currentmap = 0;

    public static int[] levelstars = new int[10];

    public static PlayerAttribute[] playerAttribute = new PlayerAttribute[3]; //玩家状态

    /// <summary>
    /// Five fixed values in a static table; nothing in this class reads them.
    /// </summary>
    public static int[] update_data = new int[] { 500, 1000, 2500, 5000, 10000 };

    /// <summary>
    /// A 3 by 3 static table; this class does not read it.
    /// </summary>
    public static int[,] tank_data = new int[,] { { 1000, 2000, 5000 }, { 2500, 5000, 8000 }, { 5000, 8000, 10000 } };
    public int TaskType;                //任务类型
    public int targetKill;              //打死目标数
    public int targetSave;              //护送目标数
    public int targetTransport;         //争夺目标数

    //判断是否需要显示资质介绍
    public static bool canRun = true;
    public static int guideClick = 0;

    /// <summary>
    /// 0 until an assistant has been picked, then 1. It is saved under "hasAssistant", and killAll
    /// uses it to choose whether scene 5 ends with the assistant talk.
    /// </summary>
    public static int hasAssistan = 0;

    public static int[] assistantLevel = new int[3];
    public static int currentAssistant = 0;
    public static float MusicVulome;
    public static float SoundVulome;
    public GameObject Bloodshow;
    /// <summary>
    /// Static table of 3 blocks, each 4 rows by 4 values; this class does not read it.
    /// </summary>
    public static float[,,] TankSlide = new float[,,]
{
	{
		{0.3f,0.4f,0.5f,0.7f},
		{0.4f,0.5f,0.6f,0.7f},
		{0.4f,0.55f,0.75f,0.9f},
		{0.4f,0.5f,0.6f,0.7f}
	},
	{
            {0.4f,0.6f,0.7f,0.85f},
            {0.47f,0.6f,0.8f,0.9f},
            {0.5f,0.6f,0.7f,0.8f},
            {0.5f,0.6f,0.7f,0.8f}
        },
	{
            {0.7f,0.8f,0.9f,1f},
            {0.7f,0.8f,0.9f,1f},
            {0.4f,0.5f,0.6f,0.7f},
            {0.7f,0.8f,0.9f,1f}
	}
};

    /// <summary>
    /// Static table of 6 rows by 4 values; this class does not read it.
    /// </summary>
    public static float[,] assitant_Data = new float[,]
{
        {0.3f,0.26f,0.4f,0.36f},
        {0.4f,0.47f,0.53f,0.46f},
        {0.52f,0.58f,0.58f,0.51f},
        {0.6f,0.68f,0.6f,0.7f},
        {0.7f,0.75f,0.8f,0.86f},
        {0.8f,0.87f,1f,1f}
};

    /// <summary>
    /// Background tracks picked by index in PlayBackSound. The calls here use 0 for the menu, 1 to
    /// 4 for play, 5 for a failed mission and 6 for a win, so the array needs at least 7 clips.
    /// </summary>
    public AudioClip[] backClip;

    public static float mineProp = 20f;
    public static float firePowerProp = 0f;
    public static float magnetProp = 0f;
    public static float shieldProp = 0f;
    public static float speedProp = 0f;

    public static int firstRun;
    public static int gameQuality;
    public static float gameModeVal;
    public static int[] level = new int[10];
    public static int[] levelStarNum = new int[10];
    /// <summary>
    /// Room for 50 values; this class never reads or writes it.
    /// </summary>
    public static int[] oneLevelStarNum = new int[50];
    public static int[] tank_lock = new int[3];
    public static int currentTank;
    public static int bloodLevel;    //血量等级
    public static int shieldLevel;    //护盾等级
    public static int speedLevel;     //加速等级
    public static int shieldCount;    //全屏护盾数量
    public static int missileCount;    //全屏导弹数量
    public static int firePowerLevel;    //四个方向炮弹
    public static int magnetLevel;    //磁铁
    public static int mineLevel;    //雷的水平
    public static int playCoins;    //金币数量
    public static int playMedal;    //奖章个数
    public static string currentLang;  //当前语言

    public static bool isShowWaveTip;

    //协同剧情是否已经播放
    public static bool PlayIntroCinematic = true;

    /// <summary>
    /// Set in Awake to the live instance, so static code and other scripts can reach the scene's
    /// UIManager.
    /// </summary>
    public static UIManager UIMANAGER;

    public GameObject UIParent;

    //是否已经使用技能
    public static bool useSkill;

    //特效几个表情
    public GameObject SpecificEffect;

    public GameObject propmpt;

    public GameObject[] sad;
    public GameObject[] angry;
    public GameObject[] happy;

    //第一次进游戏使用
    public static GameObject firstAD;

    public GameObject clickPrefab;
    private GameObject myClick;

    //自定义控制移动
    public static bool[] VirtKeyMove = new bool[2]; //0 lift 1right

    //支援任务完成游戏
    public GameObject talkend;

    //结束选择支援
    public GameObject assistant_select;

    //游戏失败
    public GameObject failTips;

    //游戏胜利
    public GameObject winTips;

    private GameObject failtips;
    private GameObject wintips;

    //任务提示面板
    public GameObject failTipPanel;



    //任务失败
    public GameObject GaimeFail;

    //任务成功
    public GameObject GaimeWin;

    private GameObject gamefail;
    private GameObject gameWin;

    public GameObject gamefailPanel;

    //暂停
    public GameObject pause;

    //存档
    public GameObject saveUI;

    //mask
    public GameObject maskPrefab;
    private GameObject mask;

    //背景
    public GameObject backGroundPrefab;
    private GameObject backGround;

    //解锁提示
    public GameObject unlockTipPrefab;
    private GameObject unlockTip;

    //购买的类型
    private string buyType;
    //解锁之前的state 以及TimeScale
    private GameState preGameState;
    private float preTimeScale;

    //解锁成功
    public GameObject UnlockSuccessPrefab;
    private GameObject UnlockSuccess;

    //主菜单
    public GameObject mainMenuPrefab;
    private GameObject mainMenu;

    /// <summary>
    /// Never set to true in this class, so the Show methods that test it create nothing unless
    /// other code changes it.
    /// </summary>
    private bool isClickButton = false;

    //帮助
    public GameObject helpPrefab;
    private GameObject help;

    //开发历程
    public GameObject dayLogPrefab;
    private GameObject dayLog;

    //画面质量设置
    public GameObject settingPrefab;
    private GameObject setting;

    //游戏信息
    public GameObject infoPrefab;
    private GameObject info;

    //退出
    public GameObject quitPrefab;
    private GameObject quit;

    //关卡选择界面
    public GameObject levelPrefab;
    private GameObject levels;

    //坦克选择界面
    public GameObject tankPrefab;
    private GameObject tanks;

    //游戏模式界面
    public GameObject gameModePrefab;
    private GameObject gameMode;
    //1的话退出gameMode,2的话退出gameMode并且退出tank
    private int gameModeState;

    //加载界面
    public GameObject loadingPrefab;
    private GameObject loading;

    public GameObject GameScene;
    public GameObject inGameScene;

    //关卡结束的提示
    public GameObject gamesuccess;
    private GameObject gameOver;

    //银行
    public GameObject bank;

    //游戏中剧情
    public GameObject gameTalk;

    //商店
    public GameObject Shop;

    //表情是否正在显示
    private static bool shitOpen = false;

    //随机显示表情 0 sad 1 angry 2 happy
    public void Oh_shit(int i)
    {
        // While an icon is up, further calls are dropped and do not queue.
        if (shitOpen)
        {
            return;
        }
        // Random.Range with ints leaves out the upper bound, so a value from 0 to 99 below 10
        // gives a 10% chance per call.
        if (Random.Range(0, 100) < 10)
        {
            shitOpen = true;
            switch (i)
            {
                case 0:
                    // Any element of the chosen array can come up, since the upper bound sent is
                    // its length and is left out.
                    int index = Random.Range(0, sad.Length);
                    sad[index].SetActive(true);
                    StartCoroutine(close_oh_shit(sad[index]));
                    break;
                case 1:
                    index = Random.Range(0, angry.Length);
                    angry[index].SetActive(true);
                    StartCoroutine(close_oh_shit(angry[index]));
                    break;
                case 2:
                    index = Random.Range(0, happy.Length);
                    happy[index].SetActive(true);
                    StartCoroutine(close_oh_shit(happy[index]));
                    break;
            }
        }
    }
    /// <summary>
    /// Hides the given icon after 3 seconds and frees the one-icon lock that Oh_shit set.
    /// </summary>
    IEnumerator close_oh_shit(GameObject ob)
    {
        yield return new WaitForSeconds(3f);
        ob.SetActive(false);
        shitOpen = false;
    }

    void Awake()
    {
        // Must come before GetData: GetData writes straight into playerAttribute[0..2], so those
        // objects have to exist already.
        UIMANAGER = this;
        playerAttribute [0] = new PlayerAttribute ();
        playerAttribute [1] = new PlayerAttribute ();
        playerAttribute [2] = new PlayerAttribute ();
        // Arms the one-time win scoring in Update for this scene.
        isShowGameOver = true;
        GetData();

        //只显示一次广告插屏
        if(Application.platform == RuntimePlatform.Android && firstAD == null)
        {
            firstAD = new GameObject("ad");
            DontDestroyOnLoad(firstAD);
            Adunion4Unity.Instance.showInterstitialAd ("gamestart");
        }
    }
    /// <summary>
    /// Fills armour percentages for tank slot 1 only: 11 values from 0 up to 0.7. Nothing in this
    /// class calls it.
    /// </summary>
    private void InitTankAtt(){
        playerAttribute [1].armorPercentage = new float[]{0f, 0.1f, 0.15f, 0.2f, 0.25f, 0.3f, 0.35f, 0.4f, 0.5f, 0.6f, 0.7f};
    }

    //引导界面
    public void showClockGuide(GameObject ob)
    {
        if (myClick == null)
        {
            // The marker is made once under Bloodshow and reused on later calls.
            myClick = NGUITools.AddChild(Bloodshow, clickPrefab);
        }
        NGUITools.SetActive(myClick,true);
        Vector3 screenPos = Camera.main.WorldToScreenPoint(ob.transform.position);
        Vector3 uiPos=UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        myClick.transform.position = new Vector3(uiPos.x, uiPos.y, myClick.transform.position.z);
    }
    public void closeClockGuide()
    {
        if (myClick != null)
        {
            NGUITools.SetActive(myClick,false);
        }
    }

    void Start() {
        // The scene starts in Pause; something outside this file has to set gameState to run
        // before Update starts driving play.
        gameState = GameState.Pause;

        // Random.Range(1, 5) gives a track from 1 to 4.
        PlayBackSound(Random.Range(1, 5), true);
    }

    #region Talk
    private void ShowTalk()
    {
        gameTalk.SetActive(true);
    }
    private void ShowTalkend()
    {
        talkend.SetActive(true);
        GameScene.SetActive(false);
    }
    /// <summary>
    /// The three selectAssistant methods differ only in the index they store. Each marks that an
    /// assistant exists, saves right away, and then goes on to the win screens through
    /// ShowGameOver.
    /// </summary>
    public void selectAssistant1()
    {
        currentAssistant = 0;
        hasAssistan = 1;
        SaveData();
        ShowGameOver();
    }
    public void selectAssistant2()
    {
        hasAssistan = 1;
        currentAssistant = 1;
        SaveData();
        ShowGameOver();
    }
    public void selectAssistant3()
    {
        hasAssistan = 1;
        currentAssistant = 2;
        SaveData();
        ShowGameOver();
    }
    public void showAssistant()
    {
        assistant_select.SetActive(true);
        talkend.SetActive(false);
       
    }
    public void MainManu()
    {
        // Loads the scene named "Start" and drops this scene's objects.
        Application.LoadLevel("Start");
    }
    #endregion
    //显示游戏主界面
    void ShowGame() {
        ShowBackGround();
        ShowMainMenu();
    }

    void MoreGame() { 
    } 

    void Grade() { 
    } 

    #region  GameOver UI 

    //游戏任务失败
    void failTip() { 
        // Clip 5, played once.
        PlayBackSound(5,false);
        inGameScene.SetActive(false);
        // The fail tip is made on first use and reused after that.
        if(failtips == null){
            failtips = NGUITools.AddChild(failTipPanel,failTips);
        }
        NGUITools.SetActive(failtips,true);
        // After 1.8 seconds the tip is swapped for the save/continue panel. showGamefail then
        // leads on to the final fail panel.
        StartCoroutine(showSave());
    } 
    public void showGamefail(){
        saveUI.SetActive(false);
        StartCoroutine(showGameFail());
    }

    //游戏任务成功
    void winTip()
    {
        // Clip 6, played once.
        PlayBackSound(6, false);
        
        if (wintips == null)
        {
            wintips = NGUITools.AddChild(failTipPanel, winTips);
        }
        NGUITools.SetActive(wintips, true);
        // Same 1.8 second handoff as the fail path, ending on the final win panel.
        StartCoroutine(showGameWin());
    } 
     
    //游戏暂停
    public void Pause() 
    {
        // Pausing is allowed only during play, so a second press or a press on a menu does
        // nothing.
        if (gameState != GameState.run) {
            return;
        }

        // While the tutorial marker is visible, pause is blocked so the guided tap cannot be
        // interrupted.
        if (myClick != null && myClick.activeSelf)
            return;
		if(Application.platform == RuntimePlatform.Android)
		{
            Adunion4Unity.Instance.showInterstitialAd ("gamepause");
		}
        GameScene.SetActive(false);
        pause.SetActive(true);
        gameState = GameState.Pause;
    } 
    public void PauseResume()
    {
        // Only swaps the panels; gameState stays Pause here.
        pause.SetActive(false);
        propmpt.SetActive(true);

    } 
    public void PauseRestart() {
		// Reloads the current scene by index, which resets this scene's objects. Statics keep
		// their values.
		Application.LoadLevel (Application.loadedLevel);
    } 


    #endregion


    #region GameFail UI
    /// <summary>
    /// Shared by the fail flow: hides the tip after its 1.8 second display and shows saveUI, from
    /// which Resurrection or showGamefail continues.
    /// </summary>
    IEnumerator showSave(){
        yield return new WaitForSeconds(1.8f);
        NGUITools.SetActive(failtips,false);
        saveUI.SetActive(true);
    }
    IEnumerator showGameFail(){
        yield return new WaitForSeconds(1.8f);
        NGUITools.SetActive(failtips,false);
        if(gamefail == null){
            gamefail = NGUITools.AddChild(gamefailPanel,GaimeFail);
        }
        NGUITools.SetActive(gamefail,true);
    }
    IEnumerator showGameWin() {
        yield return new WaitForSeconds(1.8f);
        NGUITools.SetActive(wintips, false);
        if (gameWin == null) {
            gameWin = NGUITools.AddChild(gamefailPanel, GaimeWin);
        }
        NGUITools.SetActive(gameWin, true);
    }
    #endregion

    #region 音效事件监听
    //主题音量改变
    void SoundChange(float val)
    {
        SoundVulome = val;
        PlayBackSound(-1, true);
    }
    //音乐音量改变
    void MusicChange(float val)
    {
        MusicVulome = val;
    }
    //播放背景声音
    void PlayBackSound(int index, bool isLoop)
    {
        if (index != -1)
        {
            audio.clip = backClip[index];
        }
        if (!audio.isPlaying)
        {
            audio.Play();
        }
        audio.loop = isLoop;
        audio.volume = SoundVulome;

    }
    //播放音乐
    public static void PlayMusic(AudioClip clip)
    {
        // NGUI's one-shot sound call, with a fixed volume argument of 20.
        NGUITools.PlaySound(clip, 20f);
    }


    #endregion

    #region 弹出背景UI
    void ShowMask() { 
       // Made once; there is no matching hide in this class.
       if(mask == null){
           mask = NGUITools.AddChild(UIParent,maskPrefab);
       }

    } 

    void ShowBackGround() { 
        if (backGround == null) {
            backGround = NGUITools.AddChild(UIParent, backGroundPrefab);
        }
    }

    void CloseBackGround() { 
    } 
     
    /// <summary>
    /// Opens the purchase prompt for the item named after the clicked object and freezes play.
    /// gameState and Time.timeScale are saved first, so Cancel or CloseUnlockSuccess can put back
    /// exactly what was running.
    /// </summary>
    void ShowUnlockTip(GameObject obj) { 
        // If a prompt is already open, the call does nothing, so a second click cannot overwrite
        // the saved state.
        if (unlockTip == null) {
            unlockTip = NGUITools.AddChild(UIParent, unlockTipPrefab);
            buyType = obj.name;
            unlockTip.GetComponent<UnlockTip>().type = buyType;

            //暂时停止游戏
            preGameState = gameState;
            // gameState must leave run before timeScale goes to 0. Otherwise Update's run case
            // would set timeScale back to 1 on the next frame.
            gameState = GameState.Buy;
            preTimeScale = Time.timeScale;
            Time.timeScale = 0f;
        }
    } 
    /// <summary>
    /// Same as ShowUnlockTip, but the item type comes as a string rather than from an object's
    /// name.
    /// </summary>
    void ShowUnlockTipName(string name)
    {
        if (unlockTip == null)
        {
            unlockTip = NGUITools.AddChild(UIParent, unlockTipPrefab);
            buyType = name;
            unlockTip.GetComponent<UnlockTip>().type = buyType;

            //暂时停止游戏
            preGameState = gameState;
            gameState = GameState.Buy;
            preTimeScale = Time.timeScale;
            Time.timeScale = 0f;
        }
    } 

    void CloseUnlockTip() { 
        NGUITools.Destroy(unlockTip);
    } 

    /// <summary>
    /// Rolls back the pause taken when the prompt opened, then removes the prompt and clears the
    /// pending item.
    /// </summary>
    void Cancel() {
        gameState = preGameState;
        Time.timeScale = preTimeScale;
        CloseUnlockTip();
        buyType = string.Empty;
    } 

    void ShowUnlockSuccess() {
        // Saves once when the success panel is first made, so the purchase is stored even if the
        // player quits before closing it.
        if (UnlockSuccess == null) {
            UnlockSuccess = NGUITools.AddChild(UIParent, UnlockSuccessPrefab);

            SaveData();
        }
    }



    /// <summary>
    /// Restores the state and time scale saved by the unlock prompt and removes the success panel.
    /// </summary>
    void CloseUnlockSuccess() {
        gameState = preGameState;
        Time.timeScale = preTimeScale;
        NGUITools.Destroy(UnlockSuccess);
    }
    //显示主菜单
     void ShowMainMenu()
    {
        mainMenuPrefab.SetActive(true);
        gameState = GameState.MainMenu;
        // Track 0 starts here only when the intro cinematic flag is off.
        if (!PlayIntroCinematic)
        {
            PlayBackSound(0, true);
        }
        SaveData();
    }
     void CloseMainMenu()
    {
        if (isClickButton) {
            NGUITools.SetActive(mainMenuPrefab, false);
         }
    }

    //帮助界面
     void ShowHelp()
     {
         if (isClickButton) {
             help = NGUITools.AddChild(UIParent, helpPrefab);
         }
     }
     void CloseHelp()
    {
        NGUITools.Destroy(help);
        // Help opened during a pause resumes play on close. Time.timeScale goes back to 1 so the
        // game is no longer frozen.
        if (gameState == GameState.Pause)
        {
            gameState = GameState.run;
            Time.timeScale = 1;
        }
    }

     void CloseQuality()
    {
        SaveData();

        // Goes back to the menu track once settings are saved.
        PlayBackSound(0, true);
    }
    //设置界面
     void ShowSet()
     {
         if (isClickButton) {
             setting = NGUITools.AddChild(UIParent, settingPrefab);
         }
     }
     void CloseSet()
    {
        NGUITools.Destroy(setting);
    }

    //游戏信息界面
     void ShowInfo()
     {
         if (isClickButton) {
             info = NGUITools.AddChild(UIParent, infoPrefab);
         }
     }
     void CloseInfo()
    {
        
    }
    //退出游戏界面
     void ShowQuit()
     {
         if (isClickButton) {
             quit = NGUITools.AddChild(UIParent, quitPrefab);
         }
     }
     void CloseQuit()
    {
        NGUITools.Destroy(quit);
    }
     /// <summary>
     /// Saves before quitting so progress reaches PlayerPrefs.
     /// </summary>
     void QuitGame()
    {
        SaveData();
        Application.Quit();
    }

    //选择关卡
     void ShowLevel()
     {
         // Also checks levels, so repeated clicks do not stack copies of the panel.
         if (isClickButton && levels==null) {
             levels = NGUITools.AddChild(UIParent, levelPrefab);
         }
     }
     void CloseLevel()
    {
        NGUITools.Destroy(levels);
    }


    //选择坦克
     void ShowTank()
     {
         if (tanks == null) {
             tanks = NGUITools.AddChild(UIParent, tankPrefab);
         }
     }
     void CloseTank()
    {
        NGUITools.Destroy(tanks);
    }

    //选择模式
     void ShowGameMode()
     {
         gameModeState = 0;
         if (gameMode == null) {
             gameMode = NGUITools.AddChild(UIParent, gameModePrefab);
         }
     }
     /// <summary>
     /// Needs two calls before it acts, per the gameModeState values. The second call removes the
     /// mode and tank panels and opens the loading screen.
     /// </summary>
     void CloseGameMode()
    {
        //处理关闭
        gameModeState++;
        if (gameModeState == 2)
        {
            NGUITools.Destroy(gameMode);
            CloseTank();
            ShowLoading();
        }
    }

    //显示加载界面
     void ShowLoading()
     {
         if (loading == null) {
             loading = NGUITools.AddChild(UIParent, loadingPrefab);
         }
        // Loading is set even when the panel already existed.
        gameState = GameState.Loading;
     }
     void CloseLoading()
    {
        NGUITools.Destroy(loading);
        CloseBackGround();
    }
	/// <summary>
	/// Switches from the story talk to gameplay visuals and starts a random play track from 1 to 4.
	/// </summary>
	public void ShowGameScene(){
        gameTalk.SetActive(false);
        inGameScene.SetActive(true);
        GameScene.SetActive(true);
        PlayBackSound(Random.Range(1, 5), true);
	}
     void CloseGameScene()
    {
        GameScene.SetActive(false);
    }
#endregion

    /// <summary>
    /// One-shot latch for the win scoring in Update. Awake, Resurrection and each frame in run set
    /// it to true; the GameWin case clears it before scoring.
    /// </summary>
    public static bool isShowGameOver = true;

    public void ShowGameOver()
    {
        // The assistant selector is hidden along with the game scene only if it is assigned.
        // talkend is used without a null check, so it must be assigned.
        if (assistant_select != null)
        {
            assistant_select.SetActive(false);
            GameScene.SetActive(false);
        
        }
        if (talkend.activeSelf)
        {
            talkend.SetActive(false);
        }
        winTip();
    }
    /// <summary>
    /// Blows up every on-screen NPC and then, after 0.7 seconds, picks the ending. Scene 5 shows
    /// the assistant talk only until an assistant exists, scene 13 always shows it, and every other
    /// scene goes straight to the win screens.
    /// </summary>
    IEnumerator killAll()
    {
        // Starts at index 1, so slot 0 of SceneNpc is never blown up.
        int i = 1;
        while (i < NPCManager.SceneNpc.Length)
        {
            if (NPCManager.SceneNpc[i] != null &&  NPCManager.SceneNpc[i].inScreen)
            {
                NPCManager.SceneNpc[i].boom();
            }
            i++;
        }
        yield return new WaitForSeconds(.7f);
        if (Application.loadedLevel == 5 || Application.loadedLevel == 13)
        {
            if (Application.loadedLevel == 5)
            {
                if (hasAssistan == 0)
                {
                    ShowTalkend();
                }
                else
                {
                    ShowGameOver();
                }
            }
            if (Application.loadedLevel == 13)
            {
                ShowTalkend();
            }
        }
        else
        {
            ShowGameOver();
        }
    }

    #region bank
    public void showbank()
    {
        GameScene.SetActive(false);
        bank.SetActive(true);
    }
    public void closebank()
    {
        GameScene.SetActive(true);
        bank.SetActive(false);
    }
    /// <summary>
    /// The bank can be opened from the shop or from play. This sends the player back to wherever
    /// they came from.
    /// </summary>
    public void bank_to_shop()
    {
        if (gameState == GameState.Shop)
        {
            bank.SetActive(false);
            Shop.SetActive(true);
        }
        else
        {
            closebank();
        }
        
    }
    #endregion
    /// <summary>
    /// Revival costs 1000 coins. With 1200 coins it leaves 200, saves, and resumes play at normal
    /// speed. With 999 or fewer nothing is spent and the bank opens.
    /// </summary>
    public void Resurrection()
    {
        if (playCoins >= 1000)
        {
            playCoins -= 1000;
            SaveData();
            saveUI.SetActive(false);
            PlayerManager.playerState = PlayerManager.PlayerState.Resurrection;
            useSkill = true;
            // Re-arms the win latch for the revived run.
            isShowGameOver = true;
            Time.timeScale = 1f;
            propmpt.SetActive(true);
        }
        else
        {
            showbank();
        }
    }

    #region 商店

    void ShowShop()
    {
        Shop.SetActive(true);
        GameScene.SetActive(false);
        gameState = GameState.Shop;
    }
    public void CloseShop()
    {
 
        Time.timeScale = 1f;
        Shop.SetActive(false);
        // Turning the prompt off and then on in the same call makes its OnDisable and OnEnable run
        // again, so it starts fresh.
        propmpt.SetActive(false);
        propmpt.SetActive(true);
    } 
    #endregion
    #region 数据获取保存
    /// <summary>
    /// Writes all persistent progress to PlayerPrefs. Keys and index suffixes must match GetData
    /// exactly, or values load as their defaults. PlayerPrefs.Save is not called here.
    /// </summary>
    public static void SaveData()
    {
        for (int i = 0; i < levelStarNum.Length; i++)
        {
            // Ten keys, "levelStar0" to "levelStar9", one per slot of levelStarNum.
            PlayerPrefs.SetInt("levelStar" + i, levelStarNum[i]);
        }
        for (int i = 0; i < playerAttribute.Length; i++)
        {
            // Every playerAttribute slot must be non-null, so this can only run after Awake has
            // filled the array.
            PlayerPrefs.SetInt("ArmorLevel" + i, playerAttribute [i].ArmorLevel);
            PlayerPrefs.SetInt("weaponsLevel" + i, playerAttribute [i].weaponsLevel);
            PlayerPrefs.SetInt("moveSpeedLevel" + i, playerAttribute [i].moveSpeedLevel);
            PlayerPrefs.SetInt("attackSpeedLevel" + i, playerAttribute [i].attackSpeedLevel);
            PlayerPrefs.SetInt("turretSpeedLevel" + i, playerAttribute [i].turretSpeedLevel);
            PlayerPrefs.SetInt("propsAdsorptionLevel" + i, playerAttribute [i].propsAdsorptionLevel);
        }
        for (int i = 0; i < assistantLevel.Length; i++) {
            PlayerPrefs.SetInt ("yourassistant" + i, assistantLevel [i]);
        }
        // Tank keys start at 1 while the array index starts at 0: tank_lock[0] is saved as
        // "tank1".
        PlayerPrefs.SetInt("tank1", tank_lock[0]);
        PlayerPrefs.SetInt("tank2", tank_lock[1]);
        PlayerPrefs.SetInt("tank3", tank_lock[2]);

        PlayerPrefs.SetInt("hasAssistant", hasAssistan);

        PlayerPrefs.SetInt("shieldLevel", shieldLevel);
        PlayerPrefs.SetInt("speedLevel", speedLevel);
        PlayerPrefs.SetInt("shieldCount", shieldCount);
        PlayerPrefs.SetInt("missileCount", missileCount);
        PlayerPrefs.SetInt("firePowerLevel", firePowerLevel);
        PlayerPrefs.SetInt("magnetLevel", magnetLevel);
        PlayerPrefs.SetInt("mineLevel", mineLevel);

        PlayerPrefs.SetInt("bloodLevel", bloodLevel);

        PlayerPrefs.SetInt("currentAssistant", currentAssistant);
        PlayerPrefs.SetInt("tankIndex", currentTank);
        PlayerPrefs.SetInt("playcoins", playCoins);
        PlayerPrefs.SetInt("playmedal", playMedal);
        PlayerPrefs.SetInt("currentMaps", currentmap);
        PlayerPrefs.SetInt("firstClick", guideClick);
    }

    /// <summary>
    /// Loads progress into the statics; keys with no saved value get the default shown in each
    /// call. Only the first tank starts unlocked, and shield and missile counts start at 2.
    /// </summary>
    public static void GetData()
    {
        hasAssistan = PlayerPrefs.GetInt("hasAssistant", 0);
        for (int i = 0; i < levelStarNum.Length; i++)
        {
            levelStarNum[i] = PlayerPrefs.GetInt("levelStar" + i, 0);
        }
        guideClick = PlayerPrefs.GetInt("firstClick", 0);

        for (int i = 0; i < playerAttribute.Length; i++)
        {
            playerAttribute [i].ArmorLevel = PlayerPrefs.GetInt("ArmorLevel" + i, 0);
            playerAttribute [i].weaponsLevel = PlayerPrefs.GetInt("weaponsLevel" + i, 0);
            playerAttribute [i].moveSpeedLevel = PlayerPrefs.GetInt("moveSpeedLevel" + i, 0);
            playerAttribute [i].attackSpeedLevel = PlayerPrefs.GetInt("attackSpeedLevel" + i, 0);
            playerAttribute [i].turretSpeedLevel = PlayerPrefs.GetInt("turretSpeedLevel" + i, 0);
            playerAttribute [i].propsAdsorptionLevel = PlayerPrefs.GetInt("propsAdsorptionLevel" + i, 0);
        }
        for (int i = 0; i < assistantLevel.Length; i++) {
            assistantLevel [i] = PlayerPrefs.GetInt ("yourassistant" + i, 0);
        }

        tank_lock[0] = PlayerPrefs.GetInt("tank1", 1);
        tank_lock[1] = PlayerPrefs.GetInt("tank2", 0);
        tank_lock[2] = PlayerPrefs.GetInt("tank3", 0);
        bloodLevel = PlayerPrefs.GetInt("bloodLevel", 0);
        shieldLevel = PlayerPrefs.GetInt("shieldLevel", 0);
        speedLevel = PlayerPrefs.GetInt("speedLevel", 0);
        shieldCount = PlayerPrefs.GetInt("shieldCount", 2);
        missileCount = PlayerPrefs.GetInt("missileCount", 2);
        firePowerLevel = PlayerPrefs.GetInt("firePowerLevel", 0);
        magnetLevel = PlayerPrefs.GetInt("magnetLevel", 0);
        mineLevel = PlayerPrefs.GetInt("mineLevel", 0);

        playMedal = PlayerPrefs.GetInt("playmedal", 0);
        // The coin default applies only when the "playcoins" key has never been saved.
        playCoins = PlayerPrefs.GetInt("playcoins", 82032038);
        currentTank = PlayerPrefs.GetInt("tankIndex", 0);
        currentmap = PlayerPrefs.GetInt("currentMaps", 0);
        currentAssistant = PlayerPrefs.GetInt("currentAssistant", 0);
    }
    #endregion
    void Update()
    {
        // Checked every frame. On mission type 0, the win fires once kills, escorts and captures
        // all reach their targets, each compared with at least.
        if (PlayerManager.killNum >= targetKill && PlayerManager.saveNum >= targetSave && PlayerManager.killTransport >= targetTransport && TaskType == 0)
        {
            UIManager.gameState = UIManager.GameState.GameWin;
        }
        switch (gameState)
        {
            case GameState.run:
                // Setting timeScale to 1 every frame while running means anything that pauses must
                // first move gameState out of run.
                Time.timeScale = 1f;
                isShowGameOver = true;
                gameTalk.SetActive(false);
                GameScene.SetActive(true);
            break;
            case GameState.GameWin:
                // Stops the scoring from running again on the next frames while the state stays
                // GameWin.
                if (isShowGameOver) {
                    isShowGameOver = false;
                    // Stars come from remaining HP. Above 75% always sets 3. Above 50% gives at
                    // least 2 and keeps any better earlier score. Anything else gives at least 1.
                    // For example, 60 of 100 HP gives 2 stars, or stays 3 if 3 was earned before.
                    if (PlayerManager.playerHP > 0.75f * PlayerManager.playerMaxHP)
                    {
                        // The level's slot is its scene index minus 4. The array holds 10 entries,
                        // so only scenes 4 to 13 map in: scene 5 uses slot 1 and scene 13 uses
                        // slot 9.
                        levelStarNum[Application.loadedLevel - 4] = 3;
                    }
                    else if (PlayerManager.playerHP > 0.5f * PlayerManager.playerMaxHP)
                    {
                        levelStarNum[Application.loadedLevel - 4] = Mathf.Max(levelStarNum[Application.loadedLevel - 4], 2);
                    }
                    else
                    {
                        levelStarNum[Application.loadedLevel - 4] = Mathf.Max(levelStarNum[Application.loadedLevel - 4], 1);
                    }
                    // Medals are recounted as the total of all stored stars, not added to, so
                    // replays never count a level twice.
                    playMedal = 0;
                    for (int i = 0; i < levelStarNum.Length; i++)
                    {
                        playMedal += levelStarNum[i];
                    }
                    // Reward: 10 per kill, 20 per combo, plus gold picked up, plus the level's
                    // fixed bonus. For example, 12 kills, 3 combos and 50 gold give 120 + 60 + 50
                    // = 230 plus the bonus.
                    playCoins = playCoins + PlayerManager.killNum * 10 + PlayerManager.combeCount * 20
                        + PlayerManager.playerGoldNum + GameWin.levelCoins[Application.loadedLevel - 4];   
                    Debug.Log(playMedal + "hahahaha");
                    SaveData();
                    // Saves before the end sequence starts, so the new stars and coins are kept
                    // even if the player leaves during it.
                    StartCoroutine(killAll());
                }
                
            break;
        }
    }
}
