/*
 * Tracks whether this object's position is inside the screen and, while it is not, keeps a UI
 * direction indicator pinned to the nearest screen edge or corner and rotated toward it. Update
 * calls showArrow every frame. showArrow writes inScreen for other scripts to read. It creates the
 * indicator under UIManager.UIMANAGER.SpecificEffect the first time the object is off screen.
 * Disabling the object adds 10 points through PlayerManager.
 */
using UnityEngine;

public class hostage : MonoBehaviour
{

    //检测是否离开了屏幕
    public bool inScreen;
    public GameObject partnerTK;//质询伙伴对象
    public GameObject saveBarPrefab;
    Transform _saveBar;
    private bool isShowBar;
    private float showTime;
    float healthBarHeight = 50f;

    Vector3 _screenPos;
    private Transform _thisTransform;

    private Transform _npcDire;
    public GameObject npcDirePrefab;
    // Use this for initialization
    void Start()
    {
        showTime = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        showArrow();
    }


    void OnDisable()
    {
        // Runs on each deactivation of the object or this component, so every disable adds 10
        // points.
        PlayerManager.AddScore(10);
    }

    void showArrow()
    {
        // Screen pixels have their origin at the bottom-left. The inside test uses strict
        // comparisons, so a point lying exactly on a border counts as off screen.
        _screenPos = Camera.main.WorldToScreenPoint(transform.position);
        if (_screenPos.x > 0 && _screenPos.x < Screen.width && _screenPos.y > 0 && _screenPos.y < Screen.height)
        {
            if (_npcDire != null && _npcDire.gameObject.active)
            {
                NGUITools.SetActive(_npcDire.gameObject, false);

            }
            inScreen = true;

        }
        else
        {
            inScreen = false;
            if (_npcDire == null)
            {
                // Created once and reused; later frames only switch it on or off.
                _npcDire = NGUITools.AddChild(UIManager.UIMANAGER.SpecificEffect, npcDirePrefab).transform;
            }
            if (!_npcDire.gameObject.active)
            {
                NGUITools.SetActive(_npcDire.gameObject, true);
            }

            // The four edge branches need the other axis strictly inside the screen, and the four
            // corner branches use <= or >=, so at most one branch applies per frame. Positions are
            // in UI local units with the origin at the screen centre, hence the half-screen
            // subtraction. For example, on an 800x600 screen a point at (-50, 450) takes this
            // branch and lands at (-400, 150) with a -90 degree roll.
            if (_screenPos.x < 0 && _screenPos.y < Screen.height && _screenPos.y > 0)
            {
                _npcDire.localScale = new Vector3(4f, 2f, 1f);
                _npcDire.localEulerAngles = new Vector3(0.0F, 0.0F, -90.0F);
                _npcDire.localPosition = new Vector3(-Screen.width / 2, _screenPos.y - Screen.height / 2, 1f);
            }
            if (_screenPos.x > Screen.width && _screenPos.y < Screen.height && _screenPos.y > 0)
            {
                _npcDire.localScale = new Vector3(4f, 2f, 1f);
                _npcDire.localEulerAngles = new Vector3(0.0F, 0.0F, 90.0F);
                _npcDire.localPosition = new Vector3(Screen.width / 2, _screenPos.y - Screen.height / 2, 1f);
            }
            if (_screenPos.y < 0 && _screenPos.x < Screen.width && _screenPos.x > 0)
            {
                _npcDire.localScale = new Vector3(4f, 2f, 1f);
                _npcDire.localEulerAngles = new Vector3(0.0F, 0.0F, 0.0F);
                _npcDire.localPosition = new Vector3(_screenPos.x - Screen.width / 2, -Screen.height / 2, 1f);
            }
            if (_screenPos.y > Screen.height && _screenPos.x < Screen.width && _screenPos.x > 0)
            {
                _npcDire.localScale = new Vector3(4f, 2f, 1f);
                _npcDire.localEulerAngles = new Vector3(0.0F, 0.0F, 180.0F);
                _npcDire.localPosition = new Vector3(_screenPos.x - Screen.width / 2, Screen.height / 2, 1f);
            }
            // Corner branches snap to the corner itself. The roll lies halfway between the two
            // adjacent edge rotations, for example -45 between the left edge's -90 and the bottom
            // edge's 0.
            if (_screenPos.x <= 0 && _screenPos.y <= 0)
            {
                _npcDire.localScale = new Vector3(4f, 2f, 1f);
                _npcDire.localEulerAngles = new Vector3(0.0F, 0.0F, -45f);
                _npcDire.localPosition = new Vector3(-Screen.width / 2, -Screen.height / 2, 1f);
            }
            if (_screenPos.x >= Screen.width && _screenPos.y <= 0)
            {
                _npcDire.localScale = new Vector3(4f, 2f, 1f);
                _npcDire.localEulerAngles = new Vector3(0.0F, 0.0F, 45f);
                _npcDire.localPosition = new Vector3(Screen.width / 2, -Screen.height / 2, 1f);
            }

            if (_screenPos.x <= 0 && _screenPos.y >= Screen.height)
            {
                _npcDire.localScale = new Vector3(4f, 2f, 1f);
                _npcDire.localEulerAngles = new Vector3(0.0F, 0.0F, -135f);
                _npcDire.localPosition = new Vector3(-Screen.width / 2, Screen.height / 2, 1f);

            }
            if (_screenPos.x >= Screen.width && _screenPos.y >= Screen.height)
            {
                _npcDire.localScale = new Vector3(4f, 2f, 1f);
                _npcDire.localEulerAngles = new Vector3(0.0F, 0.0F, 135f);
                _npcDire.localPosition = new Vector3(Screen.width / 2, Screen.height / 2, 1f);

            }

        }

    }
}
