/*
 * Coin shop: on Android each buy button charges through PaymentSDK with its pack number 1 to 4,
 * and on any other platform it adds coins directly and saves.
 */
using UnityEngine;
using UMiPaySDK4Unity;

public class bank : MonoBehaviour {
	public UILabel playcoin;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed each frame so the balance shows coins added by any purchase.
		playcoin.text = ""+UIManager.playCoins;
	}
	public void buy_coin1(){
		if (Application.platform == RuntimePlatform.Android) {
			PaymentSDK.getInstance.doCharge(1);
		} else {
			// Off Android the four packs grant 1500, 3500, 5500 and 11000 coins.
			UIManager.playCoins+=1500;
			UIManager.SaveData();
		}
	}
	
	public void buy_coin2(){
		if (Application.platform == RuntimePlatform.Android) {
			PaymentSDK.getInstance.doCharge(2);
		} else {
			UIManager.playCoins+=3500;
			UIManager.SaveData();
		}
	}
	
	public void buy_coin3(){
		if (Application.platform == RuntimePlatform.Android) {
			PaymentSDK.getInstance.doCharge(3);
		} else {
			UIManager.playCoins+=5500;
			UIManager.SaveData();
		}
	}
	
	public void buy_coin4(){
		if (Application.platform == RuntimePlatform.Android) {
			PaymentSDK.getInstance.doCharge(4);
		} else {
			UIManager.playCoins+=11000;
			UIManager.SaveData();
		}
	}
}
