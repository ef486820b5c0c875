/*
 * Every frame, applies nameCN or nameEN to an optional sprite and label, depending on whether
 * UIManager.currentLang equals "Chinese".
 */
using UnityEngine;

public class LangBel : MonoBehaviour {

    public string nameCN;
    public string nameEN;
    public UISprite sprite;
    public UILabel label;
	void Update () {
        Change();
	}
	public void Change () {
        if(UIManager.currentLang=="Chinese")
        {
            if(sprite!=null)
            {
                sprite.enabled=true;
                sprite.spriteName=nameCN;
                // Resizes the sprite to the native pixel size of the newly assigned sprite name.
                sprite.MakePixelPerfect();
            }
            if(label!=null)
            {
                label.text=nameCN;
            }
        }
        else
        {
            if(sprite!=null)
            {
                // An empty English name hides the sprite, and only the Chinese branch turns it
                // back on.
                if( nameEN != string.Empty )
                {
                    sprite.spriteName=nameEN;
                }
                else
                    sprite.enabled=false;
				sprite.MakePixelPerfect();
            }
            if(label!=null)
            {
                label.text=nameEN;
            }
        }
	}

}
