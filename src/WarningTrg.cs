/*
 * Trigger on a child whose parent holds an _npc component. When a collider tagged PC enters, it
 * sets the parent's my_npc_state to npc_gotoplayer, and when that collider leaves, it sets it to
 * npc_partol. Only triggers tagged Enemy or Hum react, and both tags are handled the same way. A
 * parent without _npc makes GetComponent return null, so the assignment throws.
 */
using UnityEngine;

public class WarningTrg : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.CompareTo("PC") == 0)
        {
            if (this.gameObject.tag.CompareTo("Enemy") == 0)
            {
				transform.parent.gameObject.GetComponent<_npc>().my_npc_state = Enum_npc_state.npc_gotoplayer;
            }
            if (this.gameObject.tag.CompareTo("Hum") == 0)
            {
                transform.parent.gameObject.GetComponent<_npc>().my_npc_state = Enum_npc_state.npc_gotoplayer;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag.CompareTo("PC") == 0)
        {
            if (this.gameObject.tag.CompareTo("Enemy") == 0)
            {

                transform.parent.gameObject.GetComponent<_npc>().my_npc_state = Enum_npc_state.npc_partol;

            }
            if (this.gameObject.tag.CompareTo("Hum") == 0)
            {
                transform.parent.gameObject.GetComponent<_npc>().my_npc_state = Enum_npc_state.npc_partol;
            }
        }
    }
}
