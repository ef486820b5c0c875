/*
 * Result screen for a failed level that counts the coin figures up from zero toward their final
 * values. Each frame, gold, combo (count × 20) and kills (kill count × 10) each rise by their own
 * final value times the frame time, so each one takes about a second to finish. The click flag is
 * cleared on enable and set by rest, and it gates the retry and refit buttons. Coins are credited
 * and saved in OnDisable.
 */
using UnityEngine;

public class GameFail1 : MonoBehaviour {

	
	public UILabel[] getCoins;
    private float shownBonus;
    private float shownGold;
    private float shownCombo;
    private float shownKills;
    private float shownTotal;
    public UISprite map;
    public TweenPosition score;
    private bool click;
	// Use this for initialization
	void Start () {
	
        shownBonus=shownGold=shownCombo=shownKills=shownTotal=0;
        click = false;
	}

    void OnEnable()
    {
        // This is cleared on every enable, not only in Start, so each time the screen is shown the
        // buttons stay inert until rest runs again.
        click = false;
        // Levels below 13 use a zero-padded name built from the build index minus three, so level
        // 5 shows "02" and level 12 shows "09". Level 13 uses "10".
        if (Application.loadedLevel<13)
        {
            map.spriteName="0"+(Application.loadedLevel-3);
        }
        if (Application.loadedLevel==13)
        {
            map.spriteName = "10";
        }
    }

	// Update is called once per frame
	void Update () {
        if (shownGold<PlayerManager.playerGoldNum)
        {
            // Stepping by the whole target times deltaTime makes the climb last about one second
            // whatever the target. For example, 300 gold at 0.02 s frames adds 6 per frame, and
            // Mathf.Min stops it exactly at 300.
            shownGold=Mathf.Min(shownGold+Time.deltaTime*PlayerManager.playerGoldNum,PlayerManager.playerGoldNum);
        }
        getCoins[1].text=string.Empty+(int)shownGold;
        if (shownCombo<PlayerManager.combeCount*20)
        {
            shownCombo=Mathf.Min(shownCombo+Time.deltaTime*(PlayerManager.combeCount*20),(PlayerManager.combeCount*20));
        }
        getCoins[2].text=string.Empty+(int)shownCombo;
        if (shownKills<PlayerManager.killNum*10)
        {
            shownKills=Mathf.Min(shownKills+PlayerManager.killNum*10*Time.deltaTime,PlayerManager.killNum*10);
        }
        getCoins[3].text=string.Empty+(int)shownKills;
        // The total counts up from the rising parts, trailing them slightly; shownBonus stays 0 on a
        // failed run.
        float total=shownBonus+shownGold+shownCombo+shownKills;
        shownTotal=Mathf.Min(shownTotal+total*Time.deltaTime,total);
        getCoins[0].text="0";
        getCoins[4].text=string.Empty+(int)shownTotal;


	}
    public void nextLevel()
    {
        if (click)
        {
            // Reloading the current build index restarts the level that was just failed.
            UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
        }
    }

    public void rest()
    {
        click = true;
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
        if(click)
        UnityEngine.Application.LoadLevel("UI");
    }

    private void OnDisable()
    {
        // Coins are paid when this screen is disabled: the total that the screen showed.
        UIManager.playCoins+=PlayerManager.playerGoldNum+PlayerManager.killNum*10+PlayerManager.combeCount*20;
        UIManager.SaveData();
    }

}
