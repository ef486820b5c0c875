/*
 * Sets the change flag on the _npc of any collider tagged Enemy or Hum that enters this trigger.
 */
using UnityEngine;

public class changeRoad : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Enemy")
		{
			other.GetComponent<_npc>().change = true;
		}

		if(other.tag == "Hum")
		{
			other.GetComponent<_npc>().change = true;
		}
	}
}
