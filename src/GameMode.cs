/*
 * Stores the chosen game mode in the shared UIManager.gameModeVal and highlights the sprite for
 * that mode, based on the clicked object's name.
 */
using UnityEngine;

public class GameMode : MonoBehaviour {
	public UISprite[] modeOption;
	public TweenPosition modeTP;

	void SelectGameMode(GameObject obj)
	{

		if(obj.name == "Normal")
		{
			modeOption[0].enabled = true;
			modeOption[1].enabled = false;
			UIManager.gameModeVal = 1;
		}
		else if(obj.name == "Survive")
		{
			modeOption[0].enabled = false;
			modeOption[1].enabled = true;
			UIManager.gameModeVal = 2;
		}

		// This runs for any name, even one that matches neither mode, and then no value changes.
		modeTP.Toggle();
		modeTP.enabled = true;
	}
}
