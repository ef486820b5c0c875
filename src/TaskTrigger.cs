/*
 * Marks the level won when a collider tagged PC enters this trigger, provided the kill count has
 * reached the level's target.
 */
using UnityEngine;

public class TaskTrigger : MonoBehaviour {

	void  OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag=="PC"&&PlayerManager.killNum>=UIManager.UIMANAGER.targetKill)
		{
			UIManager.gameState=UIManager.GameState.GameWin;
		}
	}
}
