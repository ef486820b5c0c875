/*
 * Runs the in-game pause window: a button press saves data, records which button was pressed and
 * plays the pauseTP tween, and CloseGamePause later acts on that choice by resuming, quitting,
 * loading the main menu scene or asking the UI manager to show help. pauseState is the only link
 * between the two calls, so PausePanel must run first.
 */
using UnityEngine;
using System.Collections;

public class GamePause : MonoBehaviour
{
	public TweenPosition pauseTP;
	public UISlider[] pauseMusicSlider;
	/// <summary>
	/// Holds the button name chosen in PausePanel; a press on any other button name leaves the
	/// earlier value in place.
	/// </summary>
	private string pauseState;
	private AsyncOperation async = null;
	
	// Use this for initialization
	void Awake () 
	{
        //现有音量
        pauseMusicSlider[0].sliderValue = UIManager.MusicVulome;
        pauseMusicSlider[1].sliderValue = UIManager.SoundVulome;
	}
	
	void OnDestroy() 
	{
		async = null;
	}
	
		
	/// <summary>
	/// 暂停窗口按钮调用
	/// </summary>
	/// <param name="obj">按钮gameObject</param>
	void PausePanel(GameObject obj)
	{
        UIManager.SaveData();
		
		if(obj.name == "Close")
		{
			pauseState = "Close";
		}
		else if(obj.name == "Quit")
		{
			pauseState = "Quit";
		}
		else if(obj.name == "MainMenu")
		{
			pauseState = "MainMenu";
		}
		else if (obj.name == "Help") 
		{
			pauseState = "Help";
		}
		
		// Toggles only when the tween is idle, so a second press while it plays does not reverse
		// it.
		if(!pauseTP.enabled)
		{
			pauseTP.Toggle();
			pauseTP.enabled = true;
		}
	}
	
	/// <summary>
	/// 关闭暂停窗口
	/// </summary>
	void CloseGamePause()
	{
		if(pauseState == "Close")
		{
            UIManager.gameState = UIManager.GameState.run;
            Time.timeScale = 1;
		}
		else if(pauseState == "Quit")
		{
			UIManager.SaveData();
			Application.Quit();
		}
		else if(pauseState == "MainMenu")
		{
            StartCoroutine(ReturnMainMenu());
		}
		else if (pauseState == "Help") 
		{
			UIManager.UIMANAGER.SendMessage("ShowHelp",gameObject,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	IEnumerator ReturnMainMenu()
	{ 
                // The messages below go out only after scene index 2 has finished loading.
                async = Application.LoadLevelAsync(2);
 		yield return async;
                Time.timeScale = 1;
                UIManager.UIMANAGER.SendMessage("ShowMask",gameObject,SendMessageOptions.DontRequireReceiver);
                UIManager.UIMANAGER.SendMessage("CloseGameScene",gameObject,SendMessageOptions.DontRequireReceiver);
                UIManager.UIMANAGER.SendMessage("ShowBackGround",gameObject,SendMessageOptions.DontRequireReceiver);
                UIManager.UIMANAGER.SendMessage("ShowMainMenu",gameObject,SendMessageOptions.DontRequireReceiver);	
	}
}
