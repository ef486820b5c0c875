using UnityEngine;

/// <summary>
/// Hit feedback: Flash tints the renderer's material red for a moment, then restores its colour.
/// </summary>
public class MaterialFlash : MonoBehaviour
{
    private const float flashTime = 0.1f;
    private Color normalColor;
    private float endTime = -1f;

    public void Flash()
    {
        if (endTime < 0)
        {
            normalColor = renderer.material.color;
        }
        renderer.material.color = Color.red;
        endTime = Time.time + flashTime;
    }

    void Update()
    {
        if (endTime >= 0 && Time.time >= endTime)
        {
            renderer.material.color = normalColor;
            endTime = -1f;
        }
    }
}
