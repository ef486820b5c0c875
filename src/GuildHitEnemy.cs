/*
 * Each time this component is enabled, its effect object is shown, then hidden again after delay
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class GuildHitEnemy : MonoBehaviour
{
    public float delay;
    public GameObject effect;

    void Start()
    {

    }

    void OnEnable()
    {
        effect.SetActive(true);
        StartCoroutine(wait());
    }
    IEnumerator wait()
    {
        // WaitForSeconds counts scaled game time, so while timeScale is zero the effect stays
        // visible.
        yield return new WaitForSeconds(delay);
        effect.SetActive(false);
    }

}
