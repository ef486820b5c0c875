/*
 * Start-menu buttons: one loads the Shop scene, and two swap between the start panel and the exit
 * confirmation.
 */
using UnityEngine;
using UMiPaySDK4Unity;

public class UIStart : MonoBehaviour {

	public GameObject exitUI;
	public GameObject startUI;
	public void shop(){
		Application.LoadLevel("Shop");
	}
	
	public void exit()
	{
		startUI.SetActive(false);
		exitUI.SetActive(true);
	}
	public void noExit()
	{
		startUI.SetActive(true);
		exitUI.SetActive(false);
	}
	


}
