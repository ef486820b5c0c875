/*
 * Shows the player's gold in the shop panel: Start collects every TweenPosition on shop, calls
 * ChangeSprite and sets shopLabel, and Update rewrites the label each frame so any change to
 * playerGoldNum shows on the next frame.
 */
using UnityEngine;

public class GameShop : MonoBehaviour
{
    public GameObject shop;
    /// <summary>
    /// Filled in Start from all TweenPosition components on the shop object, so it is null before
    /// Start runs.
    /// </summary>
    private TweenPosition[] shopTP;
    public UISprite[] attSprite;
    public UILabel shopLabel;
    public UILabel[] skillLabel;
    public UISprite[] armorLight;
    public UISprite[] weaponsLight;
    public UISprite[] moveSpeedLight;
    public UISprite[] attackSpeedLight;
    public UISprite[] turretSpeedLight;
    public UISprite[] propsAdsorptionLight;
    //等级图标
	private string[] armorSprite = new string[]{"UI_Shop_Armor01","UI_Shop_Armor02","UI_Shop_Armor03","UI_Shop_Armor04"};
	/// <summary>
	/// Four sprite names, one per level icon, matching the four entries of armorSprite above.
	/// </summary>
	private string[] weaponsSprite = new string[]{"UI_Shop_FirePower01","UI_Shop_FirePower02","UI_Shop_FirePower03","UI_Shop_FirePower04"};
    //绿灯图片
    private string[] armorGreenSprite = new string[] { "UI_Shop_Armor01_02", "UI_Shop_Armor02_02", "UI_Shop_Armor03_02", "UI_Shop_Armor04_02" };
    private string[] weaponsGreenSprite = new string[] { "UI_Shop_FirePower01_02", "UI_Shop_FirePower02_02", "UI_Shop_FirePower03_02", "UI_Shop_FirePower04_02" };
    //黄灯图片
    private string[] armorYellowSprite = new string[] { "UI_Armor03_01", "UI_Armor03_02", "UI_Armor03_03", "UI_Armor03_03" };
    /// <summary>
    /// The last two entries share the same sprite name, as in the red tables below.
    /// </summary>
    private string[] weaponsYellowSprite = new string[] { "UI_Weapon03_01", "UI_Weapon03_02", "UI_Weapon03_03", "UI_Weapon03_03" };
    //红灯
    private string[] armorRedSprite = new string[] { "UI_Armor04_01", "UI_Armor04_02", "UI_Armor04_03", "UI_Armor04_03" };
    private string[] weaponsRedSprite = new string[] { "UI_Weapon04_01", "UI_Weapon04_02", "UI_Weapon04_03", "UI_Weapon04_03" };
    /// <summary>
    /// Upgrade costs for ten levels; the eleventh entry is 0, so index 10 exists and reads as no
    /// cost.
    /// </summary>
    private int[] armorSpendMoney = new int[] { 10, 30, 50, 100, 150, 200, 250, 300, 350, 400, 0 };
    private int[] weaponsSpendMoney = new int[] { 10, 30, 50, 100, 150, 200, 250, 300, 350, 400, 0 };
    private int[] moveSpeedSpendMoney = new int[] { 10, 30, 50, 100, 150, 200, 250, 300, 350, 400, 0 };
    private int[] attackSpeedMoney = new int[] { 10, 30, 50, 100, 150, 200, 250, 300, 350, 400, 0 };
    private int[] turretSpeedMoney = new int[] { 10, 30, 50, 100, 150, 200, 250, 300, 350, 400, 0 };
    private int[] propsAdsorptionMoney = new int[] { 10, 30, 50, 100, 150, 200, 250, 300, 350, 400, 0 };
    void Start() 
    {
        shopTP = shop.GetComponents<TweenPosition>();
        ChangeSprite();
        shopLabel.text = PlayerManager.playerGoldNum.ToString();
    }

    void Update() 
    {
        
        // Re-read every frame rather than on change events.
        shopLabel.text = PlayerManager.playerGoldNum.ToString();
    }
    void ChangeSprite() 
    {
    
    }
    void Exit() 
    {
    }
}
