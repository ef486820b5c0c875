/*
 * Upgrade shop that spends the coin balance held in UIManager. Six upgrade tracks each cost 1500
 * coins per level, up to level 5, and one indicator object per owned level is lit in Start and
 * after each purchase. Two stock items also cost 1500 each and are counted in static tallies. When
 * a purchase can't be afforded, the shop panel is swapped for the bank panel, and bankback swaps
 * it back. Update refreshes the balance and tally labels every frame, so changes made anywhere
 * show at once.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

    public  GameObject[] bloodLevel;
    public GameObject[] mineLevel;
    public GameObject[] speedLevel;
    public GameObject[] magnetLevel;
    public GameObject[] shieldLevel;
    public GameObject[] fireLevel;
    public UILabel playcoin;
    public UILabel buyLabe1;
    public UILabel buyLabe2;
    public GameObject shops;
    public GameObject banks;
    /// <summary>
    /// These tallies are static, so they outlive this component, but Start resets them, which means
    /// they count only purchases made since the shop opened.
    /// </summary>
    public static int buy1count;
    public static int buy2count;
    // Use this for initialization
    void Start()
    {
        playcoin.text = string.Empty+UIManager.playCoins;
        buyLabe1.text = string.Empty +0;
        buyLabe2.text =string.Empty +0;
        buy1count = buy2count = 0;
        // Indicator i stands for level i + 1, so a saved level of 3 lights indices 0 to 2. Each
        // level array needs five entries.
        for (int i = 0; i < UIManager.bloodLevel; i++)
        {
            bloodLevel[i].SetActive(true);
        } 
        for (int i = 0; i < UIManager.speedLevel; i++)
        {
            speedLevel[i].SetActive(true);
        }
        for (int i = 0; i < UIManager.magnetLevel; i++)
        {
            magnetLevel[i].SetActive(true);
        }
        for (int i = 0; i < UIManager.mineLevel; i++)
        {
            mineLevel[i].SetActive(true);
        }

        for (int i = 0; i < UIManager.shieldLevel; i++)
        {
            shieldLevel[i].SetActive(true);
        } 
        for (int i = 0; i < UIManager.firePowerLevel; i++)
        {
            fireLevel[i].SetActive(true);
        }

    }

    void Update()
    {
        playcoin.text = string.Empty+UIManager.playCoins;
        buyLabe2.text = string.Empty + buy2count;
        buyLabe1.text = string.Empty + buy1count;
    }

    public void BuyCoin()
    {
        // Swapping panels is the only response to too few coins; nothing is bought.
        shops.SetActive(false);
        banks.SetActive(true);
    }

    public void Back()
    {
       Application. LoadLevel("Start");
    }

    //buy level
    public void buy3()
    {
        // At level 5 the button does nothing, and it does not open the bank either.
        if (UIManager.bloodLevel < 5)
        {
            if (UIManager.playCoins >= 1500)
            {
                // The coins are taken and the level raised before saving, then the indicator at
                // the new level minus one is lit. Going from 2 to 3 lights index 2.
                UIManager.playCoins -= 1500;
                UIManager.bloodLevel++;
                UIManager.SaveData();
                bloodLevel[UIManager.bloodLevel - 1].SetActive(true);
            }

            else
            {
                BuyCoin();
            }
        }
    }
    /// <summary>
    /// Follows the same cost, cap and save order as buy3, for the speed track.
    /// </summary>
    public void buy4()
    {
        if (UIManager.speedLevel < 5)
        {
            if (UIManager.playCoins >= 1500)
            {
                UIManager.playCoins -= 1500;
                UIManager.speedLevel++;
                UIManager.SaveData();
                speedLevel[UIManager.speedLevel - 1].SetActive(true);
            }

            else
            {
                BuyCoin();
            }
        }
    }
    /// <summary>
    /// Follows the same rules as buy3, for the magnet track.
    /// </summary>
    public void buy5()
    {
        if (UIManager.magnetLevel < 5)
        {
            if (UIManager.playCoins >= 1500)
            {
                UIManager.playCoins -= 1500;
                UIManager.magnetLevel++;
                UIManager.SaveData();

                magnetLevel[UIManager.magnetLevel - 1].SetActive(true);
            }

            else
            {
                BuyCoin();
            }
        }
    }
    /// <summary>
    /// Follows the same rules as buy3, for the mine track.
    /// </summary>
    public void buy6()
    {
        if (UIManager.mineLevel < 5)
        {
            if (UIManager.playCoins >= 1500)
            {
                UIManager.playCoins -= 1500;
                UIManager.mineLevel++;
                UIManager.SaveData();

                mineLevel[UIManager.mineLevel - 1].SetActive(true);
            }

            else
            {
                BuyCoin();
            }
        }
    }

    /// <summary>
    /// Follows the same rules as buy3, for the shield track.
    /// </summary>
    public void buy7()
    {
        if (UIManager.shieldLevel < 5)
        {
            if (UIManager.playCoins >= 1500)
            {
                UIManager.playCoins -= 1500;
                UIManager.shieldLevel++;
                UIManager.SaveData();

                shieldLevel[UIManager.shieldLevel - 1].SetActive(true);
            }

            else
            {
                BuyCoin();
            }
        }
    }

    /// <summary>
    /// Follows the same rules as buy3, for the fire power track.
    /// </summary>
    public void buy8()
    {
        if (UIManager.firePowerLevel < 5)
        {
            if (UIManager.playCoins >= 1500)
            {
                UIManager.playCoins -= 1500;
                UIManager.firePowerLevel++;
                UIManager.SaveData();
                fireLevel[UIManager.firePowerLevel - 1].SetActive(true);
            }

            else
            {
                BuyCoin();
            }
        }
    }

    public void buy1()
    {
        // Stock items have no cap. Each purchase adds one to the saved stock and to this visit's
        // tally, which the label shows.
        if (UIManager.playCoins >= 1500)
        {
            UIManager.playCoins -= 1500;
            UIManager.missileCount++;
            UIManager.SaveData();
            buy1count++;
            buyLabe1.text = string.Empty + buy1count;
            UIManager.SaveData();
        }

        else
        {
            BuyCoin();
        }
    }

    public void buy2()
    {
        // Works like buy1, but adds to the saved shield stock and the second tally.
        if (UIManager.playCoins >= 1500)
        {
            UIManager.playCoins -= 1500;
            UIManager.shieldCount++;
            UIManager.SaveData();
            buy2count++;
            buyLabe2.text = string.Empty + buy2count;
            UIManager.SaveData();
        }

        else
        {
            BuyCoin();
        }
    }

    public void bankback()
    {
        // Restores the shop panel that BuyCoin hid.
        shops.SetActive(true);
        banks.SetActive(false);
    }

    void OnEnable()
    {

    }
}
