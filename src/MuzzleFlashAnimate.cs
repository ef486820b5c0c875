using UnityEngine;

/// <summary>
/// One barrel's muzzle flash; Weapons shows fireRender for the length of a volley.
/// </summary>
public class MuzzleFlashAnimate : MonoBehaviour
{
    public Renderer fireRender;
}
