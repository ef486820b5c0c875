/*
 * Sets the parent's _npc state to npc_partol when a collider enters this trigger and to npc_sleep
 * when one leaves, for objects tagged Enemy or Hum.
 */
using UnityEngine;

public class AwakeTrg : MonoBehaviour {

    /// <summary>
    /// The handlers take no Collider, so the other object's tag is never checked.
    /// </summary>
    void OnTriggerEnter()
    {
        if (this.gameObject.tag.CompareTo("Enemy") == 0)    // 본인 콜라이더가 Enemy일떄만
        {
            gameObject.transform.parent.gameObject.GetComponent<_npc>().my_npc_state = Enum_npc_state.npc_partol;
        }
        if (this.gameObject.tag.CompareTo("Hum") == 0)
        {
            gameObject.transform.parent.gameObject.GetComponent<_npc>().my_npc_state = Enum_npc_state.npc_partol;
        }
    }

    void OnTriggerExit()
    {
        // A single exit puts the parent to sleep even while other colliders remain inside.
        if (this.gameObject.tag.CompareTo("Enemy") == 0)    // 본인 콜라이더가 Enemy일떄만
        {
            gameObject.transform.parent.gameObject.GetComponent<_npc>().my_npc_state = Enum_npc_state.npc_sleep;
        }
        if (this.gameObject.tag.CompareTo("Hum") == 0)
        {
            gameObject.transform.parent.gameObject.GetComponent<_npc>().my_npc_state = Enum_npc_state.npc_sleep;
        }
    }
}
