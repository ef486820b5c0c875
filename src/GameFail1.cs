using UnityEngine;

public class GameFail1 : MonoBehaviour {

	
	public UILabel[] getCoins;
    private float medal1;
    private float medal2;
    private float medal3;
    private float medal4;
    private float medal5;
    public UISprite map;
    public TweenPosition score;
    private bool click;
	// Use this for initialization
	void Start () {
	
        medal1=medal2=medal3=medal4=medal5=0;
        click = false;
	}

    void OnEnable()
    {
        click = false;
        // Scene index 4 maps to sprite "01"; levels below 13 get a zero-padded name and 13 gets
        // "10".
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
        // Each counter rises at its full target per second, so every line finishes counting in
        // about one second.
        if (medal2<PlayerManager.playerGoldNum)
        {
            medal2=Mathf.Min(medal2+Time.deltaTime*PlayerManager.playerGoldNum,PlayerManager.playerGoldNum);
        }
        getCoins[1].text=string.Empty+(int)medal2;
        if (medal3<PlayerManager.combeCount*20)
        {
            medal3=Mathf.Min(medal3+Time.deltaTime*(PlayerManager.combeCount*20),(PlayerManager.combeCount*20));
        }
        getCoins[2].text=string.Empty+(int)medal3;
        if (medal4<PlayerManager.killNum*10)
        {
            medal4=Mathf.Min(medal4+PlayerManager.killNum*10*Time.deltaTime,PlayerManager.killNum*10);
        }
        getCoins[3].text=string.Empty+(int)medal4;
        // The total counts up from the rising parts, trailing them slightly; medal1 stays 0 on a
        // failed run.
        float total=medal1+medal2+medal3+medal4;
        medal5=Mathf.Min(medal5+total*Time.deltaTime,total);
        getCoins[0].text="0";
        getCoins[4].text=string.Empty+(int)medal5;


	}
    public void nextLevel()
    {
        // Buttons act only after rest sets click, so early taps are ignored.
        if (click)
        {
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
