/*
 * Reveals the strings in nameEN one character at a time, alternating between two labels, and
 * routes clicks to UIManager screens. OnEnable restarts at the first string, and each Update adds
 * at most one character once mNextChar is reached. After a string is complete, waitTime counts
 * down before index moves on. Once every string is shown, the loaded level decides which UIManager
 * screen is opened.
 */
using UnityEngine;

/// <summary>
/// Attach this script to a label to make it have a typewriter effect.
/// </summary>

[RequireComponent(typeof(UILabel))]
[AddComponentMenu("NGUI/Examples/Typewriter Effect")]
public class TypewriterEffect : MonoBehaviour
{
    /// <summary>
    /// Current position in nameEN: even entries are typed into mLabel, odd entries into playLabel.
    /// </summary>
    private int index;
    public string[] nameEN;
    /// <summary>
    /// Counts down after each finished string and is reset to 0.7, not to the inspector value.
    /// </summary>
    public float waitTime = 0.7f;
    public int charsPerSecond = 40;
    public AudioClip clip;
    public UILabel mLabel;
    public UILabel playLabel;

    string mText;
    /// <summary>
    /// Number of characters of the current string already shown.
    /// </summary>
    int mOffset = 0;
    float mNextChar = 0f;


    void OnEnable ()
    {
        index = 0;
        mOffset = 0;
        mLabel.text = nameEN[index];
        mLabel.supportEncoding = false;
        mText = nameEN[index];
        // Needs a non-empty nameEN whose first string has at least one character; that character
        // is shown at once, so Update continues from offset 1.
        mLabel.text = mText.Substring(0, ++mOffset);
    }

    /// <summary>
    /// Continue the typewriting effect.
    /// </summary>

    void Update ()
    {
        if (index < nameEN.Length)
        {
            mText = nameEN[index];
            if (mOffset < mText.Length)
            {

                if (index % 2 == 0)
                {
                    if (mNextChar <= Time.time)
                    {
                        
                        // The clamp keeps the delay finite: 40 gives 0.025 s per character, but
                        // one character per frame caps the real rate at the frame rate.
                        charsPerSecond = Mathf.Max(1, charsPerSecond);

                        // Delay = 1 second / characters per second
                        float delay = 1f / charsPerSecond;

                        char ch = mText[mOffset];
                        // Punctuation, spaces and newlines are typed silently.
                        if (ch != '.' && ch != '\n' && ch != '!' && ch != '?' && ch != ' ')
                        {
                            UIManager.PlayMusic(clip);

                        }

                        mNextChar = Time.time + delay;
                        mLabel.text = mText.Substring(0, ++mOffset);
                    }
                }
                else
                {
                    if (mNextChar <= Time.time)
                    {
                        charsPerSecond = Mathf.Max(1, charsPerSecond);

                        // Delay = 1 second / characters per second
                        float delay = 1f / charsPerSecond;

                        char ch = mText[mOffset];
                        if (ch != '.' && ch != '\n' && ch != '!' && ch != '?' && ch != ' ')
                        {
                            UIManager.PlayMusic(clip);

                        }

                            mNextChar = Time.time + delay;
                            playLabel.text = mText.Substring(0, ++mOffset);
                        
                    }
                }
            }
            else
            {
                if (waitTime < 0)
                {
                    // Zeroing mNextChar lets the next string start on the next frame.
                    mNextChar = 0;
                    mOffset = 0;
                    index += 1;
                    waitTime = 0.7f;

                }
                else
                {
                    waitTime -= Time.deltaTime;
                }                

            }
        }
        else
        {
          
            // Runs every frame once all strings are shown.
            if (Application.loadedLevel == 5 && UIManager.UIMANAGER.talkend.activeSelf==true)
            {
                UIManager.UIMANAGER.showAssistant();
            }

            if (Application.loadedLevel == 13 && UIManager.UIMANAGER.talkend.activeSelf == true)
            {
              UIManager.UIMANAGER.ShowGameOver();
            }

            
        }
        // Outside levels 5 and 13 any click opens the game scene; in those levels, only once
        // talkend is inactive.
        if (Application.loadedLevel != 5 && Application.loadedLevel != 13)
        {
            if (Input.GetMouseButtonDown(0))
            { UIManager.UIMANAGER.ShowGameScene(); 
            }
        }
        else if (UIManager.UIMANAGER.talkend.activeSelf == false && Input.GetMouseButtonDown(0))
        { UIManager.UIMANAGER.ShowGameScene(); }
        
       
    }
}
