/*
 * Holds references for a game-over panel; NextLevel logs the current scene's index and loads the
 * scene after it.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	public GameObject gameOver;
	public UILabel[] gameOverLabel;

	public UILabel title;
	public GameObject nextWaveButton;
	private TweenPosition[] gameOverTP;
	private string gameOverState;

	private AsyncOperation async;

	private int waveNum;
	public string[] titleText;
	public GameObject[] panel;

	public UILabel l;
	public UISprite[] starSprite;
	public TweenPosition[] starTP;
	public TweenScale[] starS;
	int starIndex = 0;

	void OnDestroy()
	{

	}

	void NextLevel()
	{
		Debug.Log (Application.loadedLevel);
		// Levels are loaded by build index, so the order in the build settings decides what comes
		// next; from index 2 it loads scene 3.
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
