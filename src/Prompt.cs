/*
 * Shows a timed prompt: desTime seconds after it is enabled, it resumes the game scene and hides
 * myFather.
 */
using UnityEngine;

public class Prompt : MonoBehaviour 
{
	//消亡时间	
	public float desTime;
	//消亡时间点 
	private float _desTime;
    //父节点
  public GameObject myFather;
	// Use this for initialization
  void OnEnable()
    {
        // Re-armed on every enable.
        _desTime = Time.time + desTime;
    }
	void Update () 
	{
		if( Time.time > _desTime ) 
		{
            UIManager.gameState = UIManager.GameState.run;
            UIManager.UIMANAGER.ShowGameScene();
            myFather.SetActive(false);

		}
	}
}
