/*
 * Handles the High and Low quality buttons: it marks the chosen option, stores quality 0 with
 * sound volume 1 or quality 1 with volume 0, then starts qualityTT.
 */
using UnityEngine;

public class GameQuality : MonoBehaviour 
{
    public UISprite[] qualityOption;
    public TweenTransform qualityTT;
    

    void SetQuality(GameObject obj)
    {
        if (obj.name == "High")
        {
            qualityOption[0].enabled = true;
            qualityOption[1].enabled = false;
            UIManager.gameQuality = 0;
            UIManager.SoundVulome = 1;
        }
        else if (obj.name == "Low")
        {
            qualityOption[0].enabled = false;
            qualityOption[1].enabled = true;
            UIManager.gameQuality = 1;
            UIManager.SoundVulome = 0;
        }
        qualityTT.enabled = true;
    }
}
