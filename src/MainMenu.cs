/*
 * Either plays the menu's intro by enabling every TweenScale on this object and its children and
 * playing its animation, or, when PlayIntroCinematic is false, sets each scaleTrans to full scale
 * at once.
 */
using UnityEngine;


public class MainMenu : MonoBehaviour
{
    TweenScale[] scale;
    public Transform[] scaleTrans;

    private void Start()
    {
        if (UIManager.PlayIntroCinematic)
        {
            scale = transform.GetComponentsInChildren<TweenScale>();

            for (int i = 0; i < scale.Length; i++)
            {
                scale[i].enabled = true;
            }

            if (animation != null)
            {
                animation.Play();
            }
        }
        else
        {
            for (int i = 0; i < scaleTrans.Length; i++)
            {
                scaleTrans[i].localScale = Vector3.one;
            }
        }
    }
}
