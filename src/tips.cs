/*
 * Shows the tip object while a collider tagged PC is inside this trigger, and hides it again when
 * that collider leaves.
 */
using UnityEngine;

public class tips : MonoBehaviour {
    public GameObject tip;


    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PC")
        {
            tip.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "PC")
        {
            tip.SetActive(false);
        }
    }
}
