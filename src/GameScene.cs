/*
 * Drives the in-level HUD. Start schedules StartGame after 4 seconds, which switches UIManager
 * into the run state; only then does Update refresh the task text, first-run guide, skill and
 * shield cooldown dials and health bars each frame, while the item counters update in any state.
 * ShowSkill and ShowShield spend a missile or shield, lock their button and start a cooldown that
 * SkillCooling and shieldCooling count down, or open the shop when none are left. showGo repeats
 * every 30 seconds to point an arrow at ob.
 */
using UnityEngine;
using System.Collections;

public class GameScene : MonoBehaviour 
{
    public UILabel[] task;
    public GameObject gos;
    public GameObject arrow;
    public GameObject PromptPanel;
    public GameObject skillPanel;
    public UILabel[] sceneLabel;
    public UISprite[] timeDown;
    public GameObject ob;
    public UISprite bloodBar;
    public UISprite assistBlood;
    float guideTime;
    private float tasktime = 20;
    private int skillTipTime = 30;//正常30秒
    private int shieldTipTime = 50;//正常50秒
    float skillCoolTime;
    float shieldCoolTime;
    private bool isSkillCool;
    private bool isShieldCool;
    public GameObject[] guidePanel;
    public UISprite[] propSprite;
    public BoxCollider[] skillCoolCollider;
    public GameObject[] skillCoolSprite;
    public UILabel[] skillLabel;
    void Start() 
    {
        Invoke("StartGame", 4f);
        // First call at 10 seconds, then every 30 seconds; showGo itself skips the call unless the
        // game is running and ob is set.
        InvokeRepeating("showGo", 10f, 30f);  
    }
    
    void Update() 
    {
        sceneLabel[0].text = UIManager.shieldCount.ToString();//显示数量
        sceneLabel[1].text = UIManager.missileCount.ToString();

        switch (UIManager.gameState) 
        {
            case UIManager.GameState.run:
                {
                    ShowTask();
                    //显示引导
                    if (UIManager.firstRun == 0)
                    {
                        // guideTime only grows while this first-run guide is active, so the 6
                        // second limit below counts run time spent in the guide.
                        guideTime += Time.deltaTime;
                        if (UIManager.VirtKeyMove[0])
                        {
                            NGUITools.SetActive(guidePanel[0], false);                         
                        }
                        if (!UIManager.VirtKeyMove[0])
                        {
                            NGUITools.SetActive(guidePanel[0], true);                          
                        }
                        if (UIManager.VirtKeyMove[1])
                        {
                            NGUITools.SetActive(guidePanel[1], false);
                          
                        }
                        if (!UIManager.VirtKeyMove[1])
                        {
                            NGUITools.SetActive(guidePanel[1], true);
                        }
                        //操作后进入游戏
                        if (UIManager.VirtKeyMove[0] && UIManager.VirtKeyMove[1])
                        {
                            UIManager.firstRun = 1;
                        }
                        //引导时限
                        if (guideTime > 6f)
                        {
                            NGUITools.SetActive(guidePanel[0], false);                            
                            NGUITools.SetActive(guidePanel[1], false);
                            UIManager.firstRun = 1;

                        }
                    }
                    SkillCooling();
                    shieldCooling();
                    // Fill is playerHP divided by playerMaxHP; at 1 or below the bar is drawn
                    // empty.
                    if (PlayerManager.playerHP > 1)
                    {
                        bloodBar.fillAmount = PlayerManager.playerHP / PlayerManager.playerMaxHP * 1;
                    }
                    else
                    {
                        bloodBar.fillAmount = 0;
                    }
                    if (assistBlood != null && Friender.my_friend != null) {
                    	assistBlood.fillAmount = Friender.my_friend.currenthealth / Friender.my_friend.health;
                    }
                    break;
                }
        }

    }
    /// <summary>
    /// 关闭游戏准备阶段界面，开始游戏
    /// </summary>
    void StartGame() 
    {
       
        // Until this runs, Update does nothing beyond the item counters, because every other step
        // sits in the run case.
        UIManager.gameState = UIManager.GameState.run;
        NGUITools.SetActive(PromptPanel, false);
        NGUITools.SetActive(skillPanel, true);
       

    }
    /// <summary>
    /// 释放技能
    /// </summary>
    void ShowSkill()
    {
        if (UIManager.gameState != UIManager.GameState.run)
        {
            return;
        }
        if (UIManager.guideClick == 0)//第一次引导不给玩家释放技能
        {
            return;
        }
        if (PlayerManager.playerTransform.gameObject.active)
        {
            if (UIManager.missileCount > 0)
            {
                UIManager.missileCount--;
                // Records use of the second control, which the first-run guide in Update waits
                // for.
                UIManager.VirtKeyMove[1] = true;
                //技能使用
                PlayerManager.WeaponsScript.Skill();
                // The skill pairs collider index 1 with cooldown sprite index 0 and dial
                // timeDown[0]; the shield uses the opposite indices.
                skillCoolCollider[1].enabled = false;
                skillCoolSprite[0].SetActive(true);
                isSkillCool = true; 
                // Skill cooldown is 8 seconds; SkillCooling re-enables the button when
                // skillCoolTime reaches it.
                skillTipTime = 8;
                skillCoolTime = 0;
                UIManager.SaveData();
            }
            else
            {
                // With no missiles left, the purchase counters are cleared and the UI manager is
                // asked to show the shop, with 0 as argument.
                Shop.buy1count = Shop.buy2count = 0;
                UIManager.UIMANAGER.SendMessage("ShowShop",0);
            }
        }
    }
    /// <summary>
    /// 释放护盾
    /// </summary>
    void ShowShield()
    {
        if (UIManager.gameState != UIManager.GameState.run)
        {
            return;
        }
        if (UIManager.guideClick == 0)//第一次引导不给玩家释放技能
        {
            return;
        }
        if (UIManager.shieldCount > 0)
        {
            UIManager.shieldCount--;
            // Shield strength and duration share the formula 10 + 2 × shieldLevel, so level 3
            // gives 16 for both.
            UIManager.shieldProp = 10 + 2 * UIManager.shieldLevel;
            UIManager.VirtKeyMove[1] = true;
            //技能使用
            skillCoolCollider[0].enabled = false;
            skillCoolSprite[1].SetActive(true);
            isShieldCool = true;
            shieldTipTime = 10 + 2 * UIManager.shieldLevel;//盾牌级数越高时间越长
            shieldCoolTime = 0;
            UIManager.SaveData();
        }
        else
        {
            Shop.buy1count = Shop.buy2count = 0;
            UIManager.UIMANAGER.SendMessage("ShowShop",0);
        }
    }
    /// <summary>
    /// 技能及护盾图标计时切换
    /// </summary>
    void SkillCooling()
    {
        if (isSkillCool)
        {
            skillCoolTime += Time.deltaTime;
            // The dial empties as time passes; with an 8 second cooldown, 2 seconds in gives 1 -
            // 2/8 = 0.75.
            timeDown[0].fillAmount = 1- skillCoolTime/skillTipTime;
            if (skillCoolTime >= skillTipTime)
            {
                skillCoolTime = 0;
                skillCoolCollider[1].enabled = true;
                isSkillCool = false;
            }
        }
    }
    void shieldCooling()
    {
        if (isShieldCool)
        {
            shieldCoolTime += Time.deltaTime;
            timeDown[1].fillAmount = 1 - shieldCoolTime / shieldTipTime;
            // Strict comparison, so the shield ends on the first frame after shieldTipTime, and
            // shieldProp is then reset to 0.
            if (shieldCoolTime > shieldTipTime)
            {
                shieldCoolTime = 0;
                skillCoolCollider[0].enabled = true;
                isShieldCool = false;
                UIManager.shieldProp = 0;
            }
        }
    }
    /// <summary>
    /// 显示引导提示
    /// </summary>
    void ShowGuide()
    {
        guidePanel[0].SetActive(true);
        guidePanel[1].SetActive(true);
    }
    /// <summary>
    /// 显示go! 提示
    /// </summary>
    void showGo()
    {
        if (UIManager.gameState != UIManager.GameState.run)
        {
            return;
        }
        if (ob==null)
        {
            return;
        }
        gos.SetActive(true);
        if (ob != null)
        {
            StartCoroutine(goDirection(ob));
        }
    }
    IEnumerator goDirection(GameObject ob)
    {
        Vector3 _screenPos = Camera.main.WorldToScreenPoint(ob.transform.position);
        // Vector2.Angle gives 0 to 180 degrees between screen up and the line from screen centre
        // to the target, so the side test below picks the sign: a target straight right of centre
        // gives 90 and a z rotation of -90.
        float angle = Vector2.Angle(new Vector2(0, 1), new Vector2(_screenPos.x, _screenPos.y) - new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
        if (_screenPos.x > Screen.width * 0.5f)
        {
            arrow.transform.localEulerAngles = new Vector3(0, 0, -angle);
        }
        else
        {
            arrow.transform.localEulerAngles = new Vector3(0, 0, angle);
        }
        // The arrow and gos stay visible for 6 seconds after each call.
        yield return new WaitForSeconds(6f);
        gos.SetActive(false);
    }
    /// <summary>
    /// 关闭引导提示
    /// </summary>
    void CloseGuide()
    {
        NGUITools.SetActive(guidePanel[0], false);
        NGUITools.SetActive(guidePanel[1], false);
    }
    /// <summary>
    /// 显示关卡目标提示文字
    /// </summary>
    void ShowTask() 
    {
        // Each later check overwrites the text, so when several targets are set, trucks win over
        // soldiers and soldiers over tanks.
        if (UIManager.UIMANAGER.targetKill > 0)
        {
            task[0].text = "Destroy  tanks:" + PlayerManager.killNum + "/" + UIManager.UIMANAGER.targetKill;
        }
        if (UIManager.UIMANAGER.targetSave > 0)
        {
            task[0].text = "Rescue the trapped soldiers:" + PlayerManager.saveNum + "/" + UIManager.UIMANAGER.targetSave;
        }
        if (UIManager.UIMANAGER.targetTransport > 0)
        {
            task[0].text = "Destroy Trucks:" + PlayerManager.killTransport + "/" + UIManager.UIMANAGER.targetTransport;
        }
        // The goal label stays up while any count is below its target; once all are met it hides
        // and task[1], if present, is shown.
        if (PlayerManager.killNum < UIManager.UIMANAGER.targetKill || PlayerManager.killTransport <
                UIManager.UIMANAGER.targetTransport || PlayerManager.saveNum < UIManager.UIMANAGER.targetSave)
        {
            task[0].gameObject.SetActive(true);
        }
        else 
        {
            task[0].gameObject.SetActive(false);
            if (task.Length > 1)
            {
                task[1].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 适应屏幕
    /// </summary>
    void StretchToFitScreen() 
    {
        // Screens 480 pixels wide or narrower draw guidePanel[2] at 80% scale.
        if (Screen.width <= 480)
        {
            guidePanel[2].transform.localScale = new Vector3(0.8f, 0.8f, 1);
        }
        else 
        {
            guidePanel[2].transform.localScale = new Vector3(1,1,1);
        }
    }
}
