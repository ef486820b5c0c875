/*
 * Moves a vehicle along a waypoint route taken from TransportManager, turning it gradually toward
 * its current target. It also gives the vehicle health and a floating bar shown for 1.5 seconds
 * after each hit. OnEnable resets the route and the health, so a pooled vehicle restarts at the
 * first waypoint at full strength. At zero health it spawns pooled effects, returns itself to
 * ObjectBuffer and counts a kill in PlayerManager.
 */
using UnityEngine;

public class transport : MonoBehaviour
{
    #region 运输车变量
    public int roteType;
    private int roadPoint;
    public float moveSpeed;  //车辆的运动速度
    public Transform target; 

    /// <summary>
    /// Setting change to true, here or from outside, makes the next Update advance to the following
    /// waypoint.
    /// </summary>
    public bool change;

    //伤害信息
    public float _currentHealth;
    public float maxhealth;

    public GameObject explosion;
    private float healthBarHeight;


    public GameObject bloodBarPrefab;
    private Transform _bloodBar;
    private bool isShowBlood;
    private float showBloodTime;




    #endregion

    #region 变量群
    // Use this for initialization
    void Start()
    {

        roadPoint = -1;
        change = true;
    }

    #endregion

    #region 运输车播放函数
    // Update is called once per frame
    void Update()
    {
        if (UIManager.gameState != UIManager.GameState.run) return;
        if (change)
        {
            ChangeRoad();
        }

        Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
        // Only the yaw of the look rotation is kept, so the vehicle stays level. The turn eases in
        // at rate 8 while the vehicle drives forward at moveSpeed every running frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, rotation.eulerAngles.y, 0f), Time.deltaTime * 8f);
        transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);


        if (isShowBlood)
        {
            showBloodTime += Time.deltaTime;
            if (showBloodTime > 1.5f)
            {
                CloseBloodBar();
                isShowBlood = false;
            }
            else
            {
                ShowBloodBar();
            }
        }
    }

    void ShowBloodBar()
    {
        if (_bloodBar == null)
        {
            _bloodBar = NGUITools.AddChild(UIManager.UIMANAGER.Bloodshow, bloodBarPrefab).transform;
        }
        _bloodBar.localScale = new Vector3(0.6f, 0.4f, 0.4f);
        Vector3 pos = Camera.main.WorldToScreenPoint(transform.position + Vector3.up * 10f);
        Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(pos);
        _bloodBar.position = new Vector3(worldPos.x, worldPos.y, 0);
        _bloodBar.gameObject.GetComponent<UISlider>().sliderValue = Mathf.Max(0, _currentHealth / maxhealth);
        NGUITools.SetActive(_bloodBar.gameObject, true);
    }



    void CloseBloodBar()
    {
        if (_bloodBar != null)
        {
            NGUITools.SetActive(_bloodBar.gameObject, false);
        }
    }
    void ChangeRoad()
    {
        // At the last waypoint nothing advances and change stays true. The vehicle keeps its final
        // target and goes on driving toward it.
        if (roadPoint + 1 < TransportManager.transport_manager.transport_road[roteType].RoadPoint.Length)
        {
            roadPoint++;
            target = TransportManager.transport_manager.transport_road[roteType].RoadPoint[roadPoint];
            change = false;
        }
    }

    void ApplyPlayDamage(int damage)
    {
        _currentHealth -= damage;
        isShowBlood = true;
        showBloodTime = 0f;
        if (_currentHealth <= 0f)
        {
            ObjectBuffer.InstantiateObject(39, transform.position, Quaternion.identity);
            ObjectBuffer.InstantiateObject(12, transform.position + Vector3.up * 0.7f, Quaternion.Euler(-90f, 0f, 0f));
            // Random.Range with int arguments excludes the upper bound, so this picks pool entry
            // 28 or 29.
            ObjectBuffer.InstantiateObject(Random.Range(28, 30), transform.position, Quaternion.Euler(-90f, 0f, 0f));
            ObjectBuffer.DestroyBufferObject(gameObject);
            PlayerManager.killTransport++;
        }
    }
    #endregion

    #region 车辆消亡函数
    void OnEnable()
    {
        rest();
        // OnEnable runs before Start on the first activation, so Start repeats the same route
        // reset.
        _currentHealth = maxhealth;
    }

    void rest()
    {
        roadPoint = -1;
        change = true;
    }
    void OnDisable()
    {

        if (_bloodBar != null)
        {
            Destroy(_bloodBar.gameObject);
        }

        isShowBlood = false;
        showBloodTime = 0f;
    }
    #endregion
}
