/*
 * Shows the shared combo count as one sprite per decimal digit, reading PlayerManager.combeCount
 * again every frame. Start blanks every sprite and fills the leading ones. Update rewrites the
 * digits, blanks the unused trailing sprites and hides any sprite whose name is empty. The static
 * backtime counts down here and is set elsewhere: while it is zero or more the position tween
 * runs, and once it drops below zero the tween is rewound and stopped.
 */
using UnityEngine;

public class Combo : MonoBehaviour {
    public static float backtime=0;
    public UISprite[] sprites;
    public TweenPosition tweenmove;

    void Start()
    {
        foreach (var sprite in sprites)
        {
            sprite.spriteName = string.Empty;
        }

        if (PlayerManager.combeCount!=0)
        {
            string digits = string.Empty + PlayerManager.combeCount;
            Debug.Log("                                                              "+PlayerManager.combeCount);
            for (int i = 0; i < digits.Length; i++)
            {
                sprites[i].spriteName = string.Empty + digits[i];
                sprites[i].gameObject.SetActive(true);
            }

        }
    }

	// Update is called once per frame
	void Update () {
        // A zero count returns early, so the sprites and the tween keep whatever state the last
        // non-zero frame left.
        if (PlayerManager.combeCount == 0)
            return;
        string digits = string.Empty + PlayerManager.combeCount;
        // Digit i names sprite i, so a count of 12 sets sprites[0] to "1" and sprites[1] to "2".
        // The array must hold at least as many sprites as the count has digits.
        for (int i = 0; i < digits.Length; i++)
        {
            sprites[i].spriteName = string.Empty + digits[i];
        }
        for (int i = digits.Length; i < sprites.Length; i++)
        {
            sprites[i].spriteName = string.Empty;
        }
        
        if (Combo.backtime < 0)
        {
            tweenmove.ResetToBeginning();
            tweenmove.enabled = false;

        }

        else
        {
            tweenmove.enabled = true;
            backtime -= Time.deltaTime;
        }
        foreach (var sprite in sprites)
        {
            if (sprite.spriteName == string.Empty)
            {
                sprite.gameObject.SetActive(false);
            }
            else
            {
                sprite.gameObject.SetActive(true);
            }
        }
	}

    public void Goback()
    {

    }
}
