/*
 * Used on a direction sensor whose parent carries the steering component. Entering any collider
 * sets one slot of the parent's direction array, and leaving it clears that slot. This object's
 * own tag picks the component: Enemy or Hum use npc_ai, and PT uses FriedAI. On exit, any tag
 * other than Enemy or Hum goes to FriedAI, whereas on enter only PT does.
 */
using UnityEngine;

public class moveTrig : MonoBehaviour {

	public Enum_AI_Trigger npc_Direction_Trigger;
	void OnTriggerEnter(Collider other) {
		// The tag checked is this sensor's own, not that of the collider it touched; the Enemy and
		// Hum branches write the same slots.
		if(gameObject.tag.CompareTo("Enemy")==0){
		// Slot mapping used throughout: Front 0, Left 1, Right 2, Left_front 3, Right_front 4. Any
		// other enum value leaves the array unchanged.
		switch(npc_Direction_Trigger)
			{
			case Enum_AI_Trigger.Front_Trigger:
				transform.parent.gameObject.GetComponent<npc_ai>().direction[0]=true;
				break;
			case Enum_AI_Trigger.Left_Trigger:
				transform.parent.gameObject.GetComponent<npc_ai>().direction[1]=true;
				break;
			case Enum_AI_Trigger.Right_Trigger:
				transform.parent.gameObject.GetComponent<npc_ai>().direction[2]=true;
				break;
			case Enum_AI_Trigger.Left_front_Trigger:
				transform.parent.gameObject.GetComponent<npc_ai>().direction[3]=true;
				break;
			case Enum_AI_Trigger.Right_front_Trigger:
				transform.parent.gameObject.GetComponent<npc_ai>().direction[4]=true;
				break;
			}

		}else if(gameObject.tag.CompareTo("Hum")==0){
			switch(npc_Direction_Trigger)
			{
				case Enum_AI_Trigger.Front_Trigger:
					transform.parent.gameObject.GetComponent<npc_ai>().direction[0]=true;
					break;
				case Enum_AI_Trigger.Left_Trigger:
					transform.parent.gameObject.GetComponent<npc_ai>().direction[1]=true;
					break;
				case Enum_AI_Trigger.Right_Trigger:
					transform.parent.gameObject.GetComponent<npc_ai>().direction[2]=true;
					break;
				case Enum_AI_Trigger.Left_front_Trigger:
					transform.parent.gameObject.GetComponent<npc_ai>().direction[3]=true;
					break;
				case Enum_AI_Trigger.Right_front_Trigger:
					transform.parent.gameObject.GetComponent<npc_ai>().direction[4]=true;
					break;
			}
		}else if(gameObject.tag.CompareTo("PT")==0){
			switch(npc_Direction_Trigger)
			{
				case Enum_AI_Trigger.Front_Trigger:
					transform.parent.gameObject.GetComponent<FriedAI>().direction[0]=true;
					break;
				case Enum_AI_Trigger.Left_Trigger:
					transform.parent.gameObject.GetComponent<FriedAI>().direction[1]=true;
					break;
				case Enum_AI_Trigger.Right_Trigger:
					transform.parent.gameObject.GetComponent<FriedAI>().direction[2]=true;
					break;
				case Enum_AI_Trigger.Left_front_Trigger:
					transform.parent.gameObject.GetComponent<FriedAI>().direction[3]=true;
					break;
				case Enum_AI_Trigger.Right_front_Trigger:
					transform.parent.gameObject.GetComponent<FriedAI>().direction[4]=true;
					break;
			}
		}
	}
	/// <summary>
	/// Undoes OnTriggerEnter for the same slot. There is no count of overlapping colliders, so when
	/// one of two leaves, the slot reads false while the other is still inside.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if(gameObject.tag.CompareTo("Enemy")==0){
		switch(npc_Direction_Trigger)
			{
			case Enum_AI_Trigger.Front_Trigger:
				transform.parent.gameObject.GetComponent<npc_ai>().direction[0]=false;
				break;
			case Enum_AI_Trigger.Left_Trigger:
				transform.parent.gameObject.GetComponent<npc_ai>().direction[1]=false;
				break;
			case Enum_AI_Trigger.Right_Trigger:
				transform.parent.gameObject.GetComponent<npc_ai>().direction[2]=false;
				break;
			case Enum_AI_Trigger.Left_front_Trigger:
				transform.parent.gameObject.GetComponent<npc_ai>().direction[3]=false;
				break;
			case Enum_AI_Trigger.Right_front_Trigger:
				transform.parent.gameObject.GetComponent<npc_ai>().direction[4]=false;
				break;
			}
	}else if(gameObject.tag.CompareTo("Hum")==0){
		switch(npc_Direction_Trigger)
			{
				case Enum_AI_Trigger.Front_Trigger:
					transform.parent.gameObject.GetComponent<npc_ai>().direction[0]=false;
					break;
				case Enum_AI_Trigger.Left_Trigger:
					transform.parent.gameObject.GetComponent<npc_ai>().direction[1]=false;
					break;
				case Enum_AI_Trigger.Right_Trigger:
					transform.parent.gameObject.GetComponent<npc_ai>().direction[2]=false;
					break;
				case Enum_AI_Trigger.Left_front_Trigger:
					transform.parent.gameObject.GetComponent<npc_ai>().direction[3]=false;
					break;
				case Enum_AI_Trigger.Right_front_Trigger:
					transform.parent.gameObject.GetComponent<npc_ai>().direction[4]=false;
					break;
			}
	}else {
		switch(npc_Direction_Trigger)
			{
			case Enum_AI_Trigger.Front_Trigger:
				transform.parent.gameObject.GetComponent<FriedAI>().direction[0]=false;
				break;
			case Enum_AI_Trigger.Left_Trigger:
				transform.parent.gameObject.GetComponent<FriedAI>().direction[1]=false;
				break;
			case Enum_AI_Trigger.Right_Trigger:
				transform.parent.gameObject.GetComponent<FriedAI>().direction[2]=false;
				break;
			case Enum_AI_Trigger.Left_front_Trigger:
				transform.parent.gameObject.GetComponent<FriedAI>().direction[3]=false;
				break;
			case Enum_AI_Trigger.Right_front_Trigger:
				transform.parent.gameObject.GetComponent<FriedAI>().direction[4]=false;
				break;
			}
		}
	}
}
