// Stand-in for NGUI (not NGUI): the widgets, slider, tweens and helpers that the game's scripts
// call, written from those calls. The AnimationOrTween enums are the game's own (src/AnimationOrTween).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100, height = 100;
    public float alpha { get { return color.a; } set { color.a = value; } }
    public void SetDimensions(int w, int h) { width = w; height = h; }
    /// <summary>
    /// Empty here, whereas NGUI resizes the widget to the pixel size of its sprite or texture.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    [SerializeField] float fill = 1f;
    public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UILabel : UIWidget
{
    public string text = "";
    public bool supportEncoding = true;
}

/// <summary>When its value changes it tells eventReceiver's functionName the new value.</summary>
public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    [SerializeField] float value = 1f;
    public float sliderValue
    {
        get { return value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == this.value) return;
            this.value = v;
            if (eventReceiver != null) eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>Plays from 0 to 1 (or back) over duration while enabled, in real time; at the end it
/// disables itself and calls eventReceiver's callWhenFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public int tweenGroup;
    public GameObject eventReceiver;
    public string callWhenFinished;
    [SerializeField] float factor;
    [SerializeField] bool forward = true;
    float last = -1f;

    protected abstract void OnUpdate(float f);

    void OnEnable() { last = Time.realtimeSinceStartup; }

    void Update()
    {
        float delta = Time.realtimeSinceStartup - last;
        last = Time.realtimeSinceStartup;
        // Only the play-once behaviour exists here: NGUI's tweener also has loop and ping-pong
        // styles, a start delay and an animation curve, none of which this stub has.
        factor = Mathf.Clamp01(factor + (forward ? 1 : -1) * (duration > 0 ? delta / duration : 1f));
        OnUpdate(factor);
        if (factor == (forward ? 1f : 0f))
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void Play(bool playForward)
    {
        forward = playForward;
        enabled = true;
    }

    public void Toggle() { Play(!forward); }

    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        OnUpdate(factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenTransform : UITweener
{
    public Transform from, to;
    protected override void OnUpdate(float f)
    {
        if (from == null || to == null) return;
        transform.position = Vector3.Lerp(from.position, to.position, f);
        transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, f);
        transform.localScale = Vector3.Lerp(from.localScale, to.localScale, f);
    }
}

/// <summary>Plays the tweens of its group on tweenTarget and its children.</summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;

    public void Play(bool forward)
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        // Children are always searched here, but NGUI's UIPlayTween searches them only when
        // includeChildren is set. NGUI's UIPlayTween also starts on its own trigger, such as a
        // click, which this stub never does.
        foreach (UITweener tween in target.GetComponentsInChildren<UITweener>())
            if (tween.tweenGroup == tweenGroup) tween.Play(forward);
    }
}

/// <summary>The camera that draws the interface.</summary>
public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;
    void Awake() { currentCamera = GetComponent<Camera>(); }
}

public static class NGUITools
{
    static AudioSource sound;

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

    public static void Destroy(Object obj) { if (obj != null) Object.Destroy(obj); }

    public static AudioSource PlaySound(AudioClip clip, float volume)
    {
        if (clip == null) return null;
        if (sound == null)
        {
            GameObject go = new GameObject("NGUI Sound");
            Object.DontDestroyOnLoad(go);
            sound = go.AddComponent<AudioSource>();
        }
        sound.clip = clip;
        sound.volume = volume;
        sound.Play();
        return sound;
    }
}
