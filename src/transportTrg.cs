/*
 * Sets the change flag on the transport component of each collider tagged Transport that enters
 * this trigger.
 */
using UnityEngine;

public class transportTrg : MonoBehaviour {

	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag.CompareTo("Transport")==0)
		{
				other.gameObject.GetComponent<transport>().change=true;
		}
	}
}
