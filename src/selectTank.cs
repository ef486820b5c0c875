/*
 * Runs the upgrade panel for the tank UIShow is showing. It cycles through four components (0
 * armor, 1 move speed, 2 attack speed, 3 weapons), shows level markers and the next price for the
 * selected one, and buys upgrades. Each stat is capped at level 3, priced from tank_data by tank
 * and level, and paid from UIManager.playCoins, and a shortfall opens the bank through UIShow.
 * After every press the tank model refreshes through its tankeLeve and the data is saved. The
 * component order here differs from the stat order UIShow's bars use.
 */
using UnityEngine;

public class selectTank : MonoBehaviour {
	public GameObject[] levels;
	public GameObject[] tankComponent;
	/// <summary>
	/// Index 0 hides at the first component and index 1 at the last, so they act as the previous
	/// and next arrows.
	/// </summary>
	public GameObject[] clickButton;//0 positive 1 negative

	/// <summary>
	/// Selected component, 0 armor, 1 move speed, 2 attack speed, 3 weapons; the arrows keep it
	/// within 0 to 3.
	/// </summary>
	private int currentComponent;
	
	public GameObject effect;
	/// <summary>
	/// One entry per tank, indexed by UIShow.currentTank.
	/// </summary>
	public tankeLeve[] tanks;
	public UILabel up_tank_price;
	public UIShow myUIShow;
	
	public AudioClip upSound;
	void Start () {
		currentComponent=0;
	}
	
	// Update is called once per frame
	void Update () {
		// The price is tank_data for the current tank at the component's level, clamped to column
		// 2 so a tank at level 3 still reads a valid column.
		switch(currentComponent)
		{
		case 0:
			up_tank_price.text = ""+UIManager.tank_data[UIShow.currentTank,Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].ArmorLevel,2)];
			break;
		case 1:
			up_tank_price.text = ""+UIManager.tank_data[UIShow.currentTank,Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].moveSpeedLevel,2)];
			break;
		case 2:
			up_tank_price.text = ""+UIManager.tank_data[UIShow.currentTank, Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].attackSpeedLevel,2)];
			break;
		case 3:
			up_tank_price.text = ""+UIManager.tank_data[UIShow.currentTank,Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].weaponsLevel,2)];
			break;
			
		}
	}

	//显示等级
	private void showLevel()
	{
		int statLevel =0;
		// All markers go off first so a higher level from another component or tank isn't left
		// lit.
		foreach(GameObject level in levels){
			level.SetActive(false);
		}

		switch(currentComponent)
		{
		case 0:
			statLevel =UIManager.playerAttribute[UIShow.currentTank].ArmorLevel;
			break;
		case 1:
			statLevel =UIManager.playerAttribute[UIShow.currentTank].moveSpeedLevel; 
			break;
		case 2:
			statLevel =UIManager.playerAttribute[UIShow.currentTank].attackSpeedLevel;
			break;
		case 3:
			statLevel =UIManager.playerAttribute[UIShow.currentTank].weaponsLevel;
			break;
			
		}
		
		// Lights one marker per level; the level never exceeds 3, so levels needs three entries.
		for(int i = 0;i<statLevel;++i)
		{
			levels [i].SetActive (true);
		}

	

	}
	//下一个装甲机动器什么的
	public void nextComponent(){
		// Swaps the shown component, hides the next arrow at 3 and otherwise shows both arrows,
		// then redraws the markers.
		tankComponent [currentComponent].SetActive (false);
		currentComponent++;
		tankComponent [currentComponent].SetActive (true);
		
		if(currentComponent==3)
		{
			clickButton[1].SetActive(false);
		}
		else
		{
			clickButton[0].SetActive(true);
			clickButton[1].SetActive(true);
		}
		showLevel ();
	}
	//上一个
	public void preComponent(){
		// Mirrors nextComponent, with the previous arrow hiding at 0.
		tankComponent [currentComponent].SetActive (false);
		currentComponent --;
		tankComponent [currentComponent].SetActive (true);
		
		if(currentComponent==0)
		{
			clickButton[0].SetActive(false);
		}
		else
		{
			clickButton[0].SetActive(true);
			clickButton[1].SetActive(true);
		}
		showLevel ();
	}
	//level和画面
	public void UpdateLevel(){
		// Each case follows one pattern for its stat. Below level 3, if coins cover the price, it
		// takes the price, raises the level by one, lights the marker, spawns the effect, plays
		// the sound and saves; otherwise it opens the bank. For example, armor at level 1 costs
		// tank_data[tank,1] and then lights levels[1].
		switch(currentComponent)
		{
		case 0:
			if(UIManager.playerAttribute[UIShow.currentTank].ArmorLevel<3)
			{
				// The clamped column matches the price Update displays, so the amount checked and
				// charged is the one on the label.
				if(UIManager.playCoins>=UIManager.tank_data[UIShow.currentTank,Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].ArmorLevel,2)]){
					UIManager.playCoins-=UIManager.tank_data[UIShow.currentTank,Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].ArmorLevel,2)];
					UIManager.playerAttribute[UIShow.currentTank].ArmorLevel = Mathf.Min(3,UIManager.playerAttribute[UIShow.currentTank].ArmorLevel+1);
					// New level n lights marker n-1; the lower markers are already lit from
					// showLevel.
					levels[Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].ArmorLevel-1,2)].SetActive(true);
					
					Instantiate(effect);
					//播放声音
					UIManager.PlayMusic(upSound);
					
					UIManager.SaveData();
				}
				else
				{
					// myUIShow must be assigned, since a shortfall hides the tank UI and opens the
					// bank through it.
					myUIShow.bank();
				}
			}
			break;
		case 1:

			if(UIManager.playerAttribute[UIShow.currentTank].moveSpeedLevel<3)
			{
				if(UIManager.playCoins>=UIManager.tank_data[UIShow.currentTank,Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].moveSpeedLevel,2)]){
					UIManager.playCoins-=UIManager.tank_data[UIShow.currentTank,Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].moveSpeedLevel,2)];
					UIManager.playerAttribute[UIShow.currentTank].moveSpeedLevel = Mathf.Min(3,UIManager.playerAttribute[UIShow.currentTank].moveSpeedLevel+1);
					levels[Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].moveSpeedLevel-1,2)].SetActive(true);
					
					Instantiate(effect);
					//播放声音
					UIManager.PlayMusic(upSound);
					UIManager.SaveData();
				}
				else
				{
					
					myUIShow.bank();
				}
			}
			break;
		case 2:
			if(UIManager.playerAttribute[UIShow.currentTank].attackSpeedLevel<3)
			{
				if(UIManager.playCoins>=UIManager.tank_data[UIShow.currentTank,Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].attackSpeedLevel,2)]){
					UIManager.playCoins-=UIManager.tank_data[UIShow.currentTank,Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].attackSpeedLevel,2)];
					
					UIManager.playerAttribute[UIShow.currentTank].attackSpeedLevel = Mathf.Min(3,UIManager.playerAttribute[UIShow.currentTank].attackSpeedLevel+1);
					levels[Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].attackSpeedLevel-1,2)].SetActive(true);
					Instantiate(effect);
					//播放声音
					UIManager.PlayMusic(upSound);
					UIManager.SaveData();
				}
				else
				{
					myUIShow.bank();
				}
			}
			break;
		case 3:
			if(UIManager.playerAttribute[UIShow.currentTank].weaponsLevel<3)
			{
				if(UIManager.playCoins>=UIManager.tank_data[UIShow.currentTank,Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].weaponsLevel,2)]){
					UIManager.playCoins-=UIManager.tank_data[UIShow.currentTank,Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].weaponsLevel,2)];
					
					UIManager.playerAttribute[UIShow.currentTank].weaponsLevel = Mathf.Min(3,UIManager.playerAttribute[UIShow.currentTank].weaponsLevel+1);
					levels[Mathf.Min(UIManager.playerAttribute[UIShow.currentTank].weaponsLevel-1,2)].SetActive(true);
					
					Instantiate(effect);
					//播放声音
					UIManager.PlayMusic(upSound);
					UIManager.SaveData();
				}
				else
				{

					myUIShow.bank();
				}
			}
			break;
		}
		// Runs whether or not anything was bought, redrawing the model's armor and attack-speed
		// parts from the stored levels before the final save.
		tanks[UIShow.currentTank].upTank();
		UIManager.SaveData();
		
	}
	//返回
	public void back(){
	}
	//开始游戏
	public void start(){
	}

	/// <summary>
	/// Each enable hides whichever arrow can't move further and redraws the markers for the current
	/// tank and component.
	/// </summary>
	private void OnEnable()
	{
		if(currentComponent==0)
		{
			clickButton[0].SetActive(false);
		}
		if(currentComponent==3)
		{
			clickButton[1].SetActive(false);
		}
		showLevel ();
	}
	
	
	


}
