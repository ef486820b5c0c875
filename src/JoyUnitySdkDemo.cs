/*
 * On Android, starts the payment SDK and shows or closes the banner ad by scene index;
 * handleResult grants and saves rewards from result strings.
 */
using System;
using UnityEngine;

public class JoyUnitySdkDemo : MonoBehaviour
{
    private bool isMusic = true;
    private string resultStr = string.Empty;
    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            PaymentSDK.getInstance.initPaymentSDK();
            PaymentSDK.getInstance.setHandleName("ADManager");

            // Scenes 1–3 and 14 upward show the banner, scene 0 closes it, and scenes 4–13 leave
            // it unchanged.
            if ((Application.loadedLevel < 4 || Application.loadedLevel > 13) & Application.loadedLevel != 0)
            {
                Adunion4Unity.Instance.showBannerAd(7);
            }else if(Application.loadedLevel == 0){
                
                Adunion4Unity.Instance.closeBannerAd();

            }

        }
    }
    public void handleResult(string result){
    	// The result has the form "status,pack", where status 1 means success; "1,3" adds 5500
    	// coins, while "0,3" or an unknown pack changes nothing.
    	string[] rgs = result.Split(',');
    	switch(rgs[1]){
    		case "1":
    			if(rgs[0]=="1"){
    				UIManager.playCoins += 1500;
    				UIManager.SaveData();
    			}
    			break;

    		case "2":
    			if(rgs[0]=="1"){
    				UIManager.playCoins += 3500;
    				UIManager.SaveData();
    			}
    			break;

    		case "3":
    			if(rgs[0]=="1"){
    				UIManager.playCoins += 5500;
    				UIManager.SaveData();
    			}
    			break;

    		case "4":
    			if(rgs[0]=="1"){
    				UIManager.playCoins += 11000;
    				UIManager.SaveData();
    			}
    			break;
    		// Pack 5 also sets tank_lock[1] to 1 and adds two missiles and two shields.
    		case "5":
    			if(rgs[0]=="1"){
    				UIManager.playCoins += 5000;
    				UIManager.tank_lock[1] = 1;
    				UIManager.missileCount += 2;
    				UIManager.shieldCount += 2;
    				UIManager.SaveData();
    			}
    			break;
    	}
    }

}
