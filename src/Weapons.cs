/*
 * Runs the player tank's weapons. Each running frame it turns the active gun toward
 * PlayerManager.playerTarget, keeps a pooled marker on that target and fires volleys through a
 * coroutine gated by startShoot. It also counts down the shield, magnet, fire power and speed
 * timers that pickups set in UIManager, and switches their visual effects on and off. Skill
 * launches a barrage from eight fixed points, followed by homing shots at NPCs on screen. Levels
 * from UIManager.playerAttribute index every per-level array, so each array needs an entry for
 * every reachable level.
 */
using System;
using UnityEngine;
using System.Collections;

public class Weapons : MonoBehaviour
{
    /// <summary>
    /// True only while no ShootVolley coroutine is running. ShootVolley sets it back to true after its
    /// volley and cooldown.
    /// </summary>
    private bool startShoot = true;
    //武器特效
    public Attribute[] attribute;

    public Transform[] weapons;

    public Transform[] bulletPos;
    //射击音效
    public AudioClip[] bulletClip;

    //加速道具特效
    public GameObject[] speedEffect;
    //火力提升道具
    public GameObject[] FireEffect;
    // 制导导弹
    public int guide;
    public int bomb;

    private float bombTime = 0f;

    private AudioClip _currentClip;
    private Transform _thisTransform;

    //物体材质Falsh
    public MaterialFlash _flash;

    public AudioClip flyboom;

    //坦克类型
    public int tanke_Type;

    public GameObject[] dz;

    public GameObject[] sp;
    //必杀技发射坐标地点
    public Transform[] skillPos;
    //技能引导导弹射击间隔时间
    private float leftGuidedTime;

    private float rightGuidedTime;
    //护盾道具
    public GameObject shield;

    private bool playSpeedProp = true;
    public Material fireMat;

    private bool playFireProp = true;
    public GameObject magnetEffect;

    /// <summary>
    /// Snapshot of the eight skill launch points, so skillPos needs at least eight entries.
    /// </summary>
    Vector3[] pos = new Vector3[8];

    void Start()
    {
        _thisTransform = transform;
        _flash = GetComponent<MaterialFlash>();
    }

    void OnEnable()
    {
        // Deactivating the object stops any running ShootVolley before it can restore this flag.
        // Without the reset, a disabled-then-enabled tank would never fire again.
        startShoot = true;
        showTank();
    }

    void showTank()
    {
        // Only the hull and gun models matching the current armour and attack-speed levels stay
        // visible. This runs on enable, so a level change shows on the next activation.
        foreach (GameObject go in dz)
        {
            go.SetActive(false);
        }

        foreach (GameObject go in sp)
        {
            go.SetActive(false);
        }
        dz[UIManager.playerAttribute[tanke_Type].ArmorLevel].SetActive(true);
        sp[UIManager.playerAttribute[tanke_Type].attackSpeedLevel].SetActive(true);
    }

    void Update()
    {
        if (UIManager.gameState != UIManager.GameState.run) return;
        // Nothing turns or fires until guideClick is nonzero.
        if (UIManager.guideClick == 0)
            return;
        AutoOrientation();
        if (PlayerManager.playerTarget != null && PlayerManager.playerTarget.gameObject.activeSelf)
        {
            if (player.currentPlay.clickMz == null)
            {
                if (PlayerManager.playerTarget != null)
                {
                    if (PlayerManager.playerTarget.tag == "Battery")
                    {
                        // A Battery target gets the marker parented to it, raised by 2 units and
                        // scaled by 8. Any other target gets a unit-scale marker, which the else
                        // branch parents on the next frame because its parent does not match yet.
                        player.currentPlay.clickMz = ObjectBuffer.InstantiateObject(38, PlayerManager.playerTarget.position + Vector3.up * 2f, Quaternion.identity).transform;
                        player.currentPlay.clickMz.parent = PlayerManager.playerTarget;
                        player.currentPlay.clickMz.localScale = Vector3.one * 8f;
                    }
                    else
                    {
                        player.currentPlay.clickMz = ObjectBuffer.InstantiateObject(38, PlayerManager.playerTarget.position, Quaternion.identity).transform;
                        player.currentPlay.clickMz.localScale = Vector3.one;
                    }
                }
            }
            else
            {
                if (PlayerManager.playerTarget != null)
                {
                    // When the target changes, the existing marker moves onto the new target
                    // instead of a new one being spawned.
                    if (player.currentPlay.clickMz.parent != PlayerManager.playerTarget)
                    {
                        player.currentPlay.clickMz.parent = PlayerManager.playerTarget;
                        player.currentPlay.clickMz.position = PlayerManager.playerTarget.position;
                        if (PlayerManager.playerTarget.tag == "Battery")
                        {
                            player.currentPlay.clickMz.localScale = Vector3.one * 8f;
                        }
                        else
                        {
                            player.currentPlay.clickMz.localScale = Vector3.one;
                        }
                    }
                    player.currentPlay.clickMz.gameObject.SetActiveRecursively(true);
                }
            }
            Shoot();

        }
        // These four timers run even without a target, so pickup durations keep counting down.
        Shield();
        GoldAdsorb();
        FireProp();
        SpeedProp();
    }

    void Shoot()
    {
        if (startShoot)
        {
            startShoot = false;
            // The interval, the bullet pool index and the attribute entry are all chosen by this
            // tank type's current attack-speed level.
            StartCoroutine(ShootVolley(UIManager.playerAttribute[tanke_Type].attackSpeed[UIManager.playerAttribute[tanke_Type].attackSpeedLevel], attribute[UIManager.playerAttribute[tanke_Type].attackSpeedLevel].bulletIndex, UIManager.playerAttribute[tanke_Type].attackSpeedLevel));
        }
    }

    //开始射击
    IEnumerator ShootVolley(float fireinterval, int bullet, int index)
    {
        for (int k = 0; k < attribute[index].gunTP.Length; k++)
        {
            //显示枪管特效
            attribute[index].gunTP[k].enabled = true;
        }

        for (int k = 0; k < attribute[index].muzzle.Length; k++)
        {
            //开启枪口特效
            attribute[index].muzzle[k].fireRender.enabled = true;
        }

        // Runs once: one bullet from each muzzle point of the level, then a wait of fireinterval.
        for (int i = 0; i < 1; i++)
        {
            //开始射击
            for (int j = 0; j < attribute[index].bulletPos.Length; j++)
            {
                ObjectBuffer.InstantiateObject(bullet, attribute[index].bulletPos[j].position, attribute[index].bulletPos[j].rotation);
            }

            //发射间隔射击音效
            if (UIManager.gameState == UIManager.GameState.run)
            {
                // Level 3 uses the second clip; every other level uses the first.
                if (UIManager.playerAttribute[tanke_Type].attackSpeedLevel != 3) UIManager.PlayMusic(bulletClip[0]);//基础子弹
                else UIManager.PlayMusic(bulletClip[1]);
            }

            yield return new WaitForSeconds(fireinterval);
        }

        for (int k = 0; k < attribute[index].gunTP.Length; k++)
        {
            //关闭枪管特效
            attribute[index].gunTP[k].enabled = false;
        }

        for (int k = 0; k < attribute[index].muzzle.Length; k++)
        {
            //关闭枪口特效
            attribute[index].muzzle[k].fireRender.enabled = false;
        }
        //0.2秒后可以继续开火 
        yield return new WaitForSeconds(0.2f);
        // A full cycle lasts fireinterval plus 0.2 seconds before Shoot can start the next one;
        // for example, 0.3 + 0.2 = 0.5 seconds between volleys.
        startShoot = true;
    }
    //必杀技
    public void Skill()
    {
        StartCoroutine(SendSkill());
        UIManager.UIMANAGER.Oh_shit(1);
    }

    //释放必杀
    IEnumerator SendSkill()
    {
        // Raised for the whole barrage and lowered only when the coroutine finishes.
        NPCManager.destroyNPCBullet = true;
        for (int i = 0; i < pos.Length; i++)
        {
            pos[i] = skillPos[i].position;
        }
        // The eight launches are 0.15 seconds apart, so this phase takes about 0.03 + 8 * 0.15 =
        // 1.23 seconds before the per-NPC shots begin.
        yield return new WaitForSeconds(0.03f);
        for (int i = 0; i < pos.Length; i++)
        {
            ObjectBuffer.InstantiateObject(27, pos[i], Quaternion.identity);
            UIManager.PlayMusic(flyboom);
            yield return new WaitForSeconds(0.15f);
        }

        // Slot 0 is never used, so the scan starts at 1.
        for (int i = 1; i < NPCManager.SceneNpc.Length; i++)
        {
            if (NPCManager.SceneNpc[i] != null)
            {
                if (NPCManager.SceneNpc[i].inScreen)
                {
                    // Each on-screen NPC gets its own projectile, spawned 50 units above it and
                    // aimed at it through SkillBullet.target, with 0.05 seconds between NPCs.
                    GameObject go = ObjectBuffer.InstantiateObject(27, NPCManager.SceneNpc[i].transform.position + new Vector3(0f, 50.0f, 0f), Quaternion.identity);
                    UIManager.PlayMusic(flyboom);
                    go.GetComponent<SkillBullet>().target = NPCManager.SceneNpc[i].transform;
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }
        NPCManager.destroyNPCBullet = false;
    }

    /// <summary>
    /// Alternates two launchers one second apart. Firing the left one schedules the left for 2
    /// seconds later and the right for 1 second later, and the right then repeats every 2 seconds:
    /// for example, left at 0, 2, 4 and right at 1, 3, 5. Needs at least two bulletPos entries and
    /// five bulletClip entries.
    /// </summary>
    void SendGuided()
    {
        //   火力压制导弹
        if (Time.time >= leftGuidedTime)
        {
            leftGuidedTime = Time.time + 2f;
            rightGuidedTime = Time.time + 1f;
            UIManager.PlayMusic(bulletClip[4]);
            ObjectBuffer.InstantiateObject(guide, bulletPos[0].position, bulletPos[0].rotation);
        }

        if (Time.time >= rightGuidedTime)
        {
            rightGuidedTime = Time.time + 2f;
            UIManager.PlayMusic(bulletClip[4]);
            ObjectBuffer.InstantiateObject(guide, bulletPos[1].position, bulletPos[1].rotation);
        }
    }

    //启用护盾道具
    void Shield()
    {
        if (UIManager.shieldProp > 0f)
        {
            shield.SetActive(true);
            // The timer can end slightly below zero; any value at or below zero counts as expired.
            UIManager.shieldProp -= Time.deltaTime;
        }
        else
        {
            shield.SetActive(false);
        }
    }

    //磁铁吸金效果
    void GoldAdsorb()
    {
        if (UIManager.magnetProp > 0f)
        {
            magnetEffect.SetActive(true);
            UIManager.magnetProp -= Time.deltaTime;

        }
        else
        {
            magnetEffect.SetActive(false);
        }

    }


    //启用加速道具
    void SpeedProp()
    {
        if (UIManager.speedProp > 0f)
        {
            // playSpeedProp makes the effect toggle only when the timer becomes active or expires,
            // not every frame.
            if (playSpeedProp)
            {
                playSpeedProp = false;
                speedEffect[UIManager.playerAttribute[tanke_Type].ArmorLevel].SetActive(true);
            }
            UIManager.speedProp -= Time.deltaTime;
        }
        else
        {
            if (!playSpeedProp)
            {
                playSpeedProp = true;
                speedEffect[UIManager.playerAttribute[tanke_Type].ArmorLevel].SetActive(false);
            }
        }
    }
    //火力提升道具
    void FireProp()
    {
        if (UIManager.firePowerProp > 0f)
        {
            FireEffect[UIManager.playerAttribute[tanke_Type].ArmorLevel].SetActive(true);
            // Scrolls the material's texture leftward by one texture width per second while fire
            // power lasts.
            fireMat.SetTextureOffset("_MainTex", new Vector2(-Time.time * 1f, 0f));
            if (playFireProp)
            {
                playFireProp = false;
            }
            UIManager.firePowerProp -= Time.deltaTime;
        }
        else
        {
            FireEffect[UIManager.playerAttribute[tanke_Type].ArmorLevel].SetActive(false);
            if (!playFireProp)
            {
                playFireProp = true;
            }
        }
    }
    //武器旋转
    void AutoOrientation()
    {
        // Only the yaw is kept. With a target, the gun turns toward it at rate 15; without one, it
        // eases back to the active hull's facing at rate 6.
        if (PlayerManager.playerTarget != null)
        {
            Quaternion rotation = Quaternion.LookRotation(PlayerManager.playerTarget.position - weapons[UIManager.playerAttribute[UIManager.currentTank].attackSpeedLevel].position);
            weapons[UIManager.playerAttribute[UIManager.currentTank].attackSpeedLevel].rotation = Quaternion.Slerp(weapons[UIManager.playerAttribute[UIManager.currentTank].attackSpeedLevel].rotation, Quaternion.Euler(0f, rotation.eulerAngles.y, 0f), Time.deltaTime * 15f);
        }
        else
        {
            Quaternion rotation = Quaternion.LookRotation(dz[UIManager.playerAttribute[tanke_Type].ArmorLevel].transform.forward);
            weapons[UIManager.playerAttribute[UIManager.currentTank].attackSpeedLevel].rotation = Quaternion.Slerp(weapons[UIManager.playerAttribute[UIManager.currentTank].attackSpeedLevel].rotation, Quaternion.Euler(0f, rotation.eulerAngles.y, 0f), Time.deltaTime * 6f);
        }
    }


    public void AttackSpeedChange()
    {
        // Attack-speed levels 0-2, 3-5, 6-8 and 9 or more map to clips 0 to 3; a negative level
        // leaves the clip unchanged.
        if (UIManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel >= 9)
        {
            audio.clip = bulletClip[3];
        }
        else if (UIManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel >= 6)
        {
            audio.clip = bulletClip[2];
        }
        else if (UIManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel >= 3)
        {
            audio.clip = bulletClip[1];
        }
        else if (UIManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel >= 0)
        {
            audio.clip = bulletClip[0];
        }
        _currentClip = audio.clip;
    }
}
