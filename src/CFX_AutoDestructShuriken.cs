/*
 * Checks the particle system every half second after enabling and, once it and its children have
 * no live particles, may hide this object or pare, then stops checking.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;
    public GameObject pare;
    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        while(true) {
            yield return new WaitForSeconds(0.5f);
            if(!GetComponent<ParticleSystem>().IsAlive(true))
            {
                if(OnlyDeactivate)
                {
                }
                else if(gameObject.tag=="Untagged")
                    gameObject.SetActive(false);
                else if(pare!=null)
                    pare.SetActive(false);
                break;
            }
        }
    }
}
