/*
 * When an object tagged Transport reaches this trigger, it is returned to ObjectBuffer.
 * PlayerManager.saveNum rises by one only while the transport manager's gameOb equals 42.
 */
using UnityEngine;

public class TransportEnd : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag.CompareTo("Transport")==0)
		{
			ObjectBuffer.DestroyBufferObject(other.gameObject);

			if(TransportManager.transport_manager.gameOb==42)
			{
				PlayerManager.saveNum+=1;
			}

		}
	}
}
