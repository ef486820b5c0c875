/*
 * A target whose destruction wins the level. Each hit shows its health bar for six seconds. At
 * zero health it swaps models, plays an explosion, pauses the game and, one second later, sets the
 * win state.
 */
using UnityEngine;
using System.Collections;

public class house : MonoBehaviour {
	public GameObject new_house;
	public GameObject old_house;
	public int maxHealth;
	private int currentHealth;
	private float showTime=6;
	public AudioClip exploClip;
	private bool show_blood;
	public GameObject Blood;
	public UISprite blood;
	// Use this for initialization
	void Start () {
		show_blood=false;
		currentHealth = maxHealth;
	}
	
	// Update is called once per frame
	void Update () {
		if(show_blood){
			// showTime counts down from 6, so the bar hides six seconds after the last hit.
			if(showTime>0){
				Blood.SetActive(true);
				showTime-=Time.deltaTime;
			}else{
				show_blood=false;
			}
			// Clamps the fill to 0 once health has dropped below zero.
			if(currentHealth>0)
				blood.fillAmount=(float)currentHealth/maxHealth;
			else
				blood.fillAmount=0;
		}else{
			Blood.SetActive(false);
		}
	}
	public void ApplyPlayDamage(int damage){
		currentHealth-=damage;
		showTime = 6;
		show_blood=true;
		if(currentHealth<=0){
			show_blood=false;
			new_house.SetActive(false);
			old_house.SetActive(true);
			Blood.SetActive(false);
			UIManager.PlayMusic(exploClip);
			// The game is paused first; the win coroutine changes the state to GameWin after one
			// second.
			UIManager.gameState = UIManager.GameState.Pause;
			StartCoroutine(win());
		}
	}
	IEnumerator win(){
		yield return new WaitForSeconds(1);
		UIManager.gameState = UIManager.GameState.GameWin;
	}
}
