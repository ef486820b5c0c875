/*
 * Sets changeDirection on the Friender component of each collider tagged PT that enters this
 * trigger.
 */
using UnityEngine;

public class friendDR_Trg : MonoBehaviour {

	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="PT")
		{
			other.GetComponent<Friender>().changeDirection=true;
		}
	}
}
