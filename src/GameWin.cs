/*
 * Result screen for a won level. It shows the stars earned and the map icon, then counts up the
 * level's fixed bonus, gold, combo and kill coins and their total. The level's slot in levelCoins
 * and in UIManager.levelStarNum is its build index minus four. nextLevel is gated by the click
 * flag that rest sets, and it advances to the next scene only for a three-star result.
 */
using UnityEngine;

public class GameWin : MonoBehaviour {
	
	public UILabel[] getCoins;
    public GameObject[] stars;
    public UISprite map;

    /// <summary>
    /// Fixed bonus for each level, indexed by build index minus four. Level 4 earns 100 and level
    /// 13 earns 10000, so the ten entries cover build indices 4 through 13.
    /// </summary>
    public static int[] levelCoins = { 100, 200, 300, 500, 800, 1000, 2000, 3000, 5000, 10000 };

    private float shownBonus;
    private float shownGold;
    private float shownCombo;
    private float shownKills;
    private float shownTotal;
    public TweenPosition score;

    private bool click;

    void Start()
    {

        shownBonus = shownGold = shownCombo = shownKills = shownTotal = 0;
        click = false;
    }

    void OnEnable()
    {
        click = false;
        // Every star is hidden first, so a lower count on a later showing does not leave earlier
        // stars lit.
        foreach (GameObject go in stars)
        {
            go.SetActive(false);
        }
        // The count comes from the saved per-level table and must not exceed the length of stars.
        for (int i = 0; i < UIManager.levelStarNum[UnityEngine.Application.loadedLevel-4]; i++)
        {
            stars[i].SetActive(true);
        }

        if (Application.loadedLevel < 13)
        {
            map.spriteName = "0" + (Application.loadedLevel - 3);
        }

        if (Application.loadedLevel == 13)
        {
            map.spriteName = "10";
        }

        // The counters are reset here as well as in Start, because the object can be re-enabled
        // without Start running again; this way each showing counts from zero.
        shownBonus = shownGold = shownCombo = shownKills = shownTotal = 0;
    }

    public void rest()
    {
        click = true;
    }
    // Update is called once per frame
    void Update()
    {
        Debug.Log(PlayerManager.playerGoldNum + "," + PlayerManager.combeCount * 20 + "," + PlayerManager.killNum * 10);
        // Uses the same one-second climb as the other parts. On level 5 the target is 200, so at
        // 60 frames per second the bonus rises by about 3.3 per frame until it is clamped.
        if (shownBonus < levelCoins[Application.loadedLevel - 4])
        {
            shownBonus = Mathf.Min(shownBonus + Time.deltaTime * levelCoins[Application.loadedLevel-4], levelCoins[Application.loadedLevel-4]);
        }
        getCoins[0].text = string.Empty + (int)shownBonus;
        if (shownGold < PlayerManager.playerGoldNum)
        {
            shownGold = Mathf.Min(shownGold + Time.deltaTime * PlayerManager.playerGoldNum, PlayerManager.playerGoldNum);
        }
        getCoins[1].text = string.Empty + (int)shownGold;
        if (shownCombo < PlayerManager.combeCount * 20)
        {
            shownCombo = Mathf.Min(shownCombo + Time.deltaTime * (PlayerManager.combeCount * 20), (PlayerManager.combeCount * 20));
        }
        getCoins[2].text = string.Empty + (int)shownCombo;
        if (shownKills < PlayerManager.killNum * 10)
        {
            shownKills = Mathf.Min(shownKills + PlayerManager.killNum * 10 * Time.deltaTime, PlayerManager.killNum * 10);
        }
        getCoins[3].text = string.Empty + (int)shownKills;
        float total = shownBonus + shownGold + shownCombo + shownKills;
        // The total is rebuilt each frame from the partial values, so shownTotal chases a rising
        // target and finishes a little after the parts.
        shownTotal = Mathf.Min(shownTotal + total * Time.deltaTime, total);
        getCoins[4].text = string.Empty + (int)shownTotal;
    }

    public void nextLevel()
    {
        if (!click)
            return;
        // Only three stars move on to the next build index. A three-star finish on level 13, or
        // fewer stars on any level, goes to the map chooser.
        if (UIManager.levelStarNum[Application.loadedLevel - 4] == 3)
        {
            if (UnityEngine.Application.loadedLevel < 13)
            {
                UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel + 1);
            }
            else
            {
                UnityEngine.Application.LoadLevel("MapChoose");
            }
        }
        else
        {
            UnityEngine.Application.LoadLevel("MapChoose");
        }
    }

    public void more()
    {
        Adunion4Unity.Instance.linkTo("moregame");
    }

    public void rate()
    {
        Adunion4Unity.Instance.linkTo("gamescore");
    }
	
	public void share()
	{
        PaymentSDK.getInstance.startShare("call of tank", "a very good tank shoot game ,haha", "");
	}
    public void Refit()
    {
        UnityEngine.Application.LoadLevel("UI");
    }


}
