/*
 * Settings panel: Awake shows the stored quality and volumes, ChangeLang stores the chosen
 * language and tells every LangBel to Change, and SetQuality stores quality 0 or 1 without
 * touching volume.
 */
using UnityEngine;

public class Setting : MonoBehaviour 
{

    public UISprite[] lang;
    public UISprite[] qualityOption;
    public UISlider[] musicSlider;
    public LangBel[] switcher;

    void Awake() 
    {
       
        //显示画质
        if (UIManager.gameQuality == 0)
        {
            qualityOption[0].enabled = true;
            qualityOption[1].enabled = false;
        }
        else if (UIManager.gameQuality == 1)
        {
            qualityOption[0].enabled = false;
            qualityOption[1].enabled = true;
        }
        //现有音量
        musicSlider[0].sliderValue = UIManager.MusicVulome;
        // Slider 0 is music, slider 1 is sound.
        musicSlider[1].sliderValue = UIManager.SoundVulome;
    }

    void ChangeLang(GameObject obj)
    {
        if (obj.name == "Chinese")
        {
            lang[0].enabled = true;
            lang[1].enabled = false;
            UIManager.currentLang = "Chinese";
        }
        else if (obj.name == "English")
        {
            lang[1].enabled = true;
            lang[0].enabled = false;
            UIManager.currentLang = "English";
        }
        // Runs even when the button name matched neither language, redrawing with the unchanged
        // currentLang.
        for (int i = 0; i < switcher.Length; i++) 
        {
        	switcher[i].Change();
        }
    }

    void SetQuality(GameObject obj)
    {
        if (obj.name == "High")
        {
            qualityOption[0].enabled = true;
            qualityOption[1].enabled = false;
            UIManager.gameQuality = 0;
        }
        else if (obj.name == "Low")
        {
            qualityOption[0].enabled = false;
            qualityOption[1].enabled = true;
            UIManager.gameQuality = 1;
        }
    }
}
