/*
 * Title screen. Start adds the move prefab as a child of parent, and the other buttons pass link
 * keys to a plugin, start a share, or show an ad and then quit. start loads the UI scene only
 * after rest has set click.
 */
using UnityEngine;

public class StartUI : MonoBehaviour {
    public GameObject move;
    public GameObject parent;
    bool click;
	// Use this for initialization
	void Start () {
        click = false;
        NGUITools.AddChild(parent,move);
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
	
	public void exit()
	{
        Adunion4Unity.Instance.showInterstitialAd("gameexit");
        PaymentSDK.getInstance.exitGame();
	}
    public void rest()
    {
        click = true;
    }

    public void start()
    {
        if (click)
        Application.LoadLevel("UI");
    }
}
