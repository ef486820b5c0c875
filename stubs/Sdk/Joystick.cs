// Stand-in for the on-screen joystick asset (not the asset): while the touch that began inside its
// GUITexture's pixelInset is held, position is the touch's offset from the inset's centre over half
// its size, each axis clamped to -1..1; otherwise zero.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public Vector2 position;
    bool held;

    void Update()
    {
        Rect inset = GetComponent<GUITexture>().pixelInset;
        if (Input.GetMouseButtonDown(0) && inset.Contains(Input.mousePosition)) held = true;
        if (!Input.GetMouseButton(0)) held = false;
        position = Vector2.zero;
        if (!held) return;
        Vector3 touch = Input.mousePosition;
        Vector2 centre = inset.center;
        position = new Vector2(Mathf.Clamp((touch.x - centre.x) / (inset.width / 2), -1f, 1f),
                               Mathf.Clamp((touch.y - centre.y) / (inset.height / 2), -1f, 1f));
    }

    void OnDisable()
    {
        held = false;
        position = Vector2.zero;
    }
}
