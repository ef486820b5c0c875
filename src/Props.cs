/*
 * Drives one pickup or bomb, with its behaviour chosen by the type string. Coins, repair boxes and
 * the four Prop_ pickups expire on a timer, home in on the player while UIManager's magnet timer
 * is positive, and apply their reward when they touch an object tagged PC. An NPC_Bomb has health
 * and shows a floating health bar for 3 seconds after each hit. A PC_Bomb damages objects tagged
 * Enemy. Objects go back to ObjectBuffer instead of being destroyed, so OnEnable and OnDisable
 * reset the state for each use.
 */
using UnityEngine;

public class Props : MonoBehaviour
{

    //特效物体
    public GameObject[] propEffect;

    public float maxHealth;

    public GameObject eatEffect;
    public Transform childTransform;
    public GameObject explosion;
    public GameObject textEffect;
    public string type;

    public MaterialFlash flash;

    //血量
    private float _currentHealth;
    private Transform _thisTransform;

    private int _rotateDire;

    public AudioClip eatSound;

    public GameObject bloodBarPrefab;
    private Transform _bloodBar;
    private bool isShowBlood;
    private float showBloodTime;

    private float dis;


    private float adsorbDis;

    private string state;
    // Use this for initialization
    void Start()
    {
        _thisTransform = transform;
        // A PC_Bomb only needs OnTriggerEnter. Disabling the component stops its Update, while
        // Unity still delivers trigger messages to disabled behaviours.
        if (type == "PC_Bomb")
        {
            this.enabled = false;
        }

    }

    void OnEnable()
    {
        if (type == "PC_Coin" || type == "PC_FixBox")
        {
            // Picks a spin of 100 degrees per second in either direction, used by the coin and
            // repair box rotation in Update.
            if (Random.Range(0, 10) < 5)
            {
                _rotateDire = -100;
            }
            else
            {
                _rotateDire = 100;
            }
            // The expiry timer restarts on each reuse and is cancelled in OnDisable, so it cannot
            // fire on a later use of the object.
            Invoke("DestroyThis", 20.0f);
        }
        else if (type == "Prop_Magnet" || type == "Prop_Shield" || type == "Prop_Speed" || type == "Prop_FirePower")//收集物品	 
        {
            Invoke("DestroyThis", 30.0f);
        }
        else if (type == "NPC_Bomb")
        {
            _currentHealth = maxHealth;
        }
    }

    void OnDisable()
    {
        if (type == "PC_Coin" || type == "PC_FixBox" || type == "Prop_Magnet" || type == "Prop_Shield" || type == "Prop_Speed" || type == "Prop_FirePower")
        {
            CancelInvoke("DestroyThis");
        }
        else if (type == "NPC_Bomb")
        {
            isShowBlood = false;
            showBloodTime = 0f;
            if (_bloodBar != null)
            {
                // The bar lives under the UI root, not under this object, so it is destroyed here
                // and rebuilt by ShowBloodBar on the next use.
                Destroy(_bloodBar.gameObject);
            }
        }
    }

    void OnDestroy()
    {
        if (_bloodBar != null)
        {
            Destroy(_bloodBar.gameObject);
        }
    }

    void DestroyThis()
    {
        ObjectBuffer.DestroyBufferObject(gameObject);
    }
    void ShowBloodBar()
    {
        if (_bloodBar == null)
        {
            // Created on the first hit. CloseBloodBar relies on this: a hit resets showBloodTime
            // to 0, so Update reaches ShowBloodBar before the 3-second timeout can call
            // CloseBloodBar.
            _bloodBar = NGUITools.AddChild(UIManager.UIMANAGER.Bloodshow, bloodBarPrefab).transform;
        }
        _bloodBar.localScale = new Vector3(0.7f, 0.4f, 0.4f);
        // Projects a point 7 units above the object through the main camera and then back through
        // the UI camera, so the bar floats over the object in the NGUI layer. Setting z to 0 keeps
        // it on the UI plane.
        Vector3 pos = Camera.main.WorldToScreenPoint(_thisTransform.position + Vector3.up * 7f);
        Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(pos);
        _bloodBar.position = new Vector3(worldPos.x, worldPos.y, 0);
        _bloodBar.gameObject.GetComponent<UISlider>().sliderValue = Mathf.Max(0, _currentHealth / maxHealth);
        NGUITools.SetActive(_bloodBar.gameObject, true);
    }

    void CloseBloodBar()
    {
        NGUITools.SetActive(_bloodBar.gameObject, false);
    }

    void DistanceAndPlayer()
    {
        if (PlayerManager.playerTransform.gameObject.active)
        {
            if (UIManager.magnetProp > 0)
            {
                state = "move";
            }
            else
            {
                state = "stop";
            }
        }

    }




    void TextSpecialEffect()
    {
        GameObject go = NGUITools.AddChild(UIManager.UIMANAGER.SpecificEffect, textEffect);
        go.GetComponent<SpecialEffect>().createPos = _thisTransform.position;
        ObjectBuffer.InstantiateObject(46, transform.position, Quaternion.identity);
    }
    void Update()
    {
        if (UIManager.gameState != UIManager.GameState.run) return;

        // UIManager.magnetProp holds the remaining seconds and is counted down by
        // Weapons.GoldAdsorb. While it is positive, coins, repair boxes and Prop_ pickups all home
        // in on the player.
        if (UIManager.magnetProp > 0)
        {
            state = "move";
        }
        else
        {
            state = "stop";
        }
        if (type == "NPC_Bomb")
        {
            if (isShowBlood)
            {
                showBloodTime += Time.deltaTime;
                if (showBloodTime > 3f)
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
        
        else
        {

        }
        if (type == "PC_Coin" || type == "PC_FixBox") //收集物品		 
        {
            if (PlayerManager.playerTransform.gameObject.active)
            {
                childTransform.Rotate(Vector3.up * Time.deltaTime * _rotateDire);
                if (state == "move")
                {
                    _thisTransform.LookAt(PlayerManager.playerTransform.position);
                    // Faces the player and moves 50 units per second along that heading, until the
                    // trigger with the PC collider collects the pickup.
                    _thisTransform.Translate(Vector3.forward * Time.deltaTime * 50);
                }
            }


        }
        if (type == "Prop_Magnet" || type == "Prop_Shield" || type == "Prop_Speed" || type == "Prop_FirePower")//收集物品	 
        {
            if (PlayerManager.playerTransform.gameObject.active)
            {
                if (state == "move")
                {
                    // The effects are switched off on the first frame of attraction, and only the
                    // first element is checked.
                    if (propEffect[0].active)
                    {
                        if (_thisTransform.gameObject.active)
                        {
                            for (int i = 0; i < propEffect.Length; i++)
                            {
                                propEffect[i].active = false;
                            }
                        }
                    }
                    _thisTransform.LookAt(PlayerManager.playerTransform.position);
                    _thisTransform.Translate(Vector3.forward * Time.deltaTime * 50);
                }
                if (state == "stop")
                {

                }
            }
        }
    }

    void ApplyPlayDamage(float damage)
    {
        if (type == "NPC_Bomb")
        {
            isShowBlood = true;
            showBloodTime = 0f;
            // Each hit subtracts from health. The bar timer restarts, so the bar stays for 3
            // seconds after the latest hit.
            _currentHealth -= damage;
            if (_currentHealth <= 0f)
            {
                Instantiate(explosion, _thisTransform.position + new Vector3(0f, 1f, 0f), Quaternion.identity);
                DestroyThis();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (type == "PC_Bomb" && other.tag == "Enemy")
        {
            DestroyThis();
            // The damage grows with the mine upgrade level; for example, mineLevel 2 gives 50 + 20
            // = 70. Receivers without ApplyPlayDamage are ignored.
            other.gameObject.SendMessage("ApplyPlayDamage", (50 + 10 * UIManager.mineLevel), SendMessageOptions.DontRequireReceiver);//对NPC单独造成伤害
            Instantiate(explosion, _thisTransform.position + new Vector3(0f, 1f, 0f), Quaternion.identity);
        }

        if (type == "NPC_Bomb" && other.tag == "PC")
        {
            DestroyThis();
            PlayerManager.ApplyNPCDamage(30);
            ObjectBuffer.InstantiateObject(39, _thisTransform.position + new Vector3(0f, 1f, 0f), Quaternion.identity);
        }


        if (type == "PC_FixBox" && other.tag == "PC") //收集物品		 
        {
            UIManager.PlayMusic(eatSound);
            DestroyThis();
            PlayerManager.AddHP(100 + 20 * UIManager.bloodLevel);
            TextSpecialEffect();
        }
        if (type == "PC_Coin" && other.tag == "PC") //收集物品		 
        {


            UIManager.PlayMusic(eatSound);
            DestroyThis();
            PlayerManager.AddGold(10);
            TextSpecialEffect();
        }
        if (type == "Prop_Magnet" && other.tag == "PC")//收集物品	 
        {

            UIManager.PlayMusic(eatSound);
            DestroyThis();
            // Pickup timers in UIManager are overwritten, not added, so a second magnet restarts
            // the timer at 5 + 1.5 per magnetLevel seconds instead of stacking. For example,
            // magnetLevel 2 gives 8 seconds.
            UIManager.magnetProp = 5 + 1.5f * UIManager.magnetLevel;
            TextSpecialEffect();
        }
        if (type == "Prop_Shield" && other.tag == "PC")//收集物品	 
        {
            UIManager.PlayMusic(eatSound);
            DestroyThis();
            // Shield, fire power and speed follow the same pattern: base times of 10, 10 and 8
            // seconds, plus 2 per upgrade level, counted down by Weapons.
            UIManager.shieldProp = 10 + 2 * UIManager.shieldLevel;
            TextSpecialEffect();

        }

        if (type == "Prop_FirePower" && other.tag == "PC")//收集物品	 
        {
            UIManager.PlayMusic(eatSound);
            DestroyThis();
            UIManager.firePowerProp = 10 + UIManager.firePowerLevel * 2;
            TextSpecialEffect();

        }
        if (type == "Prop_Speed" && other.tag == "PC")//收集物品	 
        {
            UIManager.PlayMusic(eatSound);
            DestroyThis();
            UIManager.speedProp = 8 + UIManager.speedLevel * 2;
            TextSpecialEffect();
        }

    }
}
