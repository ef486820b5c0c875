/*
 * Drives the tank garage screen: a turning camera, browsing three tanks left and right, buying
 * locked tanks with coins, a refit panel and a drone view. Shared state lives in static UIManager
 * fields (currentTank, tank_lock, playCoins, playerAttribute, drone levels), which these methods
 * read, change and persist through UIManager.SaveData. A tank switch runs in order: nextTank or
 * preTank sets click and plays tween group 0, tweenAnimationU plays group 1 and calls ChangeTank,
 * and rest clears click so another switch can start. Each frame Update turns the camera, eases
 * four stat bars toward values from UIManager tables and refreshes the coin and price labels.
 */
using UnityEngine;
using UMiPaySDK4Unity;

public class UIShow : MonoBehaviour {

	//tank
	public static bool isrotate;
	public static UIShow myUIshow;
	public GameObject liftUI;
	public GameObject liftButton;
	public GameObject Bank;
	public GameObject tankCamera;
	public GameObject RefitButton;
	public GameObject refitShow;
	public GameObject TankUI;
	public GameObject buyTank;
	public UILabel tankPrice;
	public UISprite[] sprites;
	public UILabel playCoin;
	/// <summary>
	/// Index of the shown tank, 0 to 2; static so selectTank reads it as UIShow.currentTank.
	/// </summary>
	public static int currentTank;
	public GameObject[] tanks;
	//无人机
	public GameObject[] assistant;
	public GameObject selectTankUI;
	public GameObject selectAssistUI;
	public GameObject[]assistanPoint;
	/// <summary>
	/// Four bars in the order weapons, attack speed, move speed, armor, matching the stat indices
	/// that slide reads.
	/// </summary>
	public UISprite[] sliders;//4

	public UIPlayTween tween;
	public GameObject startButton;//开始游戏按钮
	/// <summary>
	/// 1 steps to the next tank and 0 to the previous one; ChangeTank reads it.
	/// </summary>
	private int left_right;//左右
	/// <summary>
	/// True while a tank switch is under way; it blocks new switches, the refit panel and the drone
	/// view until rest clears it.
	/// </summary>
	private bool click;
	private float armorFill;
	private float weaponsFill;
	private float moveSpeedFill;
	private float attackSpeedFill;

	//assistan
	public UILabel up_assistan_price;

	//通用
	public GameObject[] selectButton;
	public AudioClip uPsound;
	public GameObject effect;

	void Start () {
		if(PaymentSDK.getInstance.haveGift()){
			liftButton.SetActive(true);
		}
		else{
			liftButton.SetActive(false);
		}
		myUIshow = this;
		isrotate = true;
		// Saved data must be loaded before currentTank and tank_lock are read below.
		UIManager.GetData ();
		currentTank = UIManager.currentTank;
		// Tanks run from 0 to 2, so the previous arrow hides on the first tank and the next arrow
		// on the last.
		selectButton[0].SetActive(currentTank != 0);
		selectButton[1].SetActive(currentTank != 2);
		// A tank_lock of 0 means locked, which shows the buy button; any other value shows the
		// start button.
		buyTank.SetActive(UIManager.tank_lock[currentTank]==0);
		startButton.SetActive(UIManager.tank_lock[currentTank]!=0);
		foreach(GameObject tran in tanks) {
			tran.SetActive(false);
		}
		tanks[currentTank].SetActive(true);
	
	}
	

	void Update () {
		if(isrotate){
			tankRotate();
		}
		slide ();
		//如果当前按钮激活则实时显示金币
		if(playCoin.gameObject.activeSelf ){
			playCoin.text = ""+ UIManager.playCoins;
		}
		//判断是否解锁
		if(buyTank.activeSelf){
			// The buy panel hides once the tank is unlocked; until then its label shows 5000 for
			// tank 1 and 20000 for any other, the prices lockTank charges.
			if(UIManager.tank_lock[currentTank]==1){
				buyTank.SetActive(false);
			}
			else if (currentTank==1){
				tankPrice.text = ""+5000;
			}
			else{
				tankPrice.text = ""+20000;
			}
		}
		//无人机数据
		up_assistan_price.text =  ""+UIManager.update_data[Mathf.Min(4, UIManager.assistantLevel[UIManager.currentAssistant])];
	}
	//slide

	public void slide()
	{
		// Targets come from the tank's level tables unless the drone panel is open, when they come
		// from the current drone's level row.
		if(!selectAssistUI.activeSelf)
		{ 
			// TankSlide is indexed by tank, stat (0 weapons, 1 attack speed, 2 move speed, 3
			// armor) and that stat's level.
			weaponsFill =UIManager.TankSlide[currentTank,0,UIManager.playerAttribute[currentTank].weaponsLevel];
			attackSpeedFill =UIManager.TankSlide[currentTank,1,UIManager.playerAttribute[currentTank].attackSpeedLevel];
			moveSpeedFill =UIManager.TankSlide[currentTank,2,UIManager.playerAttribute[currentTank].moveSpeedLevel];
			armorFill =UIManager.TankSlide[currentTank,3,UIManager.playerAttribute[currentTank].ArmorLevel];
		}
		else
		{
			weaponsFill = UIManager.assitant_Data [UIManager.assistantLevel [UIManager.currentAssistant], 0]  ;
			attackSpeedFill = UIManager.assitant_Data [UIManager.assistantLevel [UIManager.currentAssistant], 1] ;
			moveSpeedFill = UIManager.assitant_Data [UIManager.assistantLevel [UIManager.currentAssistant], 2] ;
			armorFill = UIManager.assitant_Data [UIManager.assistantLevel [UIManager.currentAssistant], 3] ;

		} 
		// Each bar climbs 0.5 per second and falls 0.4 per second only when it is more than 0.02
		// above its target, so it settles instead of jittering; rising from 0 to a target of 0.6
		// takes 1.2 seconds.
		if(sliders[0].fillAmount<weaponsFill)
		{
			sliders[0].fillAmount += 0.5f* Time.deltaTime;
		}
		else if(sliders[0].fillAmount-weaponsFill >0.02f)
		{	
			sliders[0].fillAmount -=0.4f*Time.deltaTime;
		}

		if(sliders[1].fillAmount<attackSpeedFill)
		{
			sliders[1].fillAmount += 0.5f* Time.deltaTime;
		}
		else if(sliders[1].fillAmount-attackSpeedFill >0.02f)
		{	
			sliders[1].fillAmount -=0.4f*Time.deltaTime;
		}

		if(sliders[2].fillAmount<moveSpeedFill)
		{
			sliders[2].fillAmount += 0.5f* Time.deltaTime;
		}
		else if(sliders[2].fillAmount-moveSpeedFill >0.02f)
		{	
			sliders[2].fillAmount -=0.4f*Time.deltaTime;
		}

		if(sliders[3].fillAmount<armorFill)
		{
			sliders[3].fillAmount += 0.5f* Time.deltaTime;
		}
		else if(sliders[3].fillAmount-armorFill >0.02f)
		{	
			sliders[3].fillAmount -=0.4f*Time.deltaTime;
		}
	}
	//跳转至另一个地图选择台
	public void JumpToMapUI(){
		// Only an unlocked tank may enter the map scene.
		if(UIManager.tank_lock[currentTank]==1){
			Application.LoadLevel("MapChoose");
		}
	}


	public void clickLift(){
		// On Android the banner ad closes while the gift panel is open, and closeLift shows it
		// again.
		if (Application.platform == RuntimePlatform.Android) {
			Adunion4Unity.Instance.closeBannerAd();
		}

		liftUI.SetActive (true);
		TankUI.SetActive (false);
	}

	public void closeLift(){
		if (Application.platform == RuntimePlatform.Android) {
			Adunion4Unity.Instance.showBannerAd(7);
								}
		liftUI.SetActive (false);
		TankUI.SetActive (true);
	}
	//解锁坦克
	public void lockTank(){
		// Tank 1 costs 5000 and tank 2 costs 20000; coins are taken and the tank unlocked before
		// saving, and a shortfall opens the bank instead. Tank 0 does nothing here.
		if(currentTank==1){
			if(UIManager.playCoins>=5000){
				UIManager.playCoins-=5000;
				UIManager.tank_lock[1]=1;
				UIManager.SaveData();
				buyTank.SetActive(false);
				startButton.SetActive(true);
			}
			else{
				bank();
			}
		}
		if(currentTank==2){
			if(UIManager.playCoins>=20000){
				UIManager.tank_lock[2]=1;
				UIManager.playCoins-=20000;
				UIManager.SaveData();
				buyTank.SetActive(false);
				startButton.SetActive(true);
			
			}
			else{
				bank();
			}
		}
	}
	public void bank(){
		// Camera rotation stops while the bank covers the tank UI; closeBank restores both.
		isrotate=false;
		TankUI.SetActive(false);
		Bank.SetActive(true);
	
	}

	public void closeBank(){
		isrotate=true;
		TankUI.SetActive(true);
		Bank.SetActive(false);
	}

	public void ClickRefit()
	{
		// Refit is refused during a tank switch and on a locked tank.
		if(click)
		{
			return ;
		}
		//判断是否锁住
		if(UIManager.tank_lock[currentTank]==0){
			return ;
		}
		isrotate = false;
		RefitButton.SetActive(false);
		// Both arrows hide so the tank can't change under the refit panel; CloseRefit brings them
		// back by position.
		selectButton[0].SetActive(false);
		selectButton[1].SetActive(false);
		
		refitShow.SetActive(true);
	}
	public void CloseRefit()
	{
		isrotate  =true;
		RefitButton.SetActive(true);
		Debug.Log(currentTank);
		if(currentTank == 0)
		{
			selectButton[1].SetActive(true);
			selectButton[0].SetActive(false);
		}
		else if (currentTank==2)
		{
			selectButton[1].SetActive(false);
			selectButton[0].SetActive(true);
		}
		else
		{
			selectButton[0].SetActive(true);
			selectButton[1].SetActive(true);
		
		}
		refitShow.SetActive(false);
	}
	/// <summary>
	/// Back closes the refit panel when it is open, and otherwise leaves for the start scene.
	/// </summary>
	public void Back()
	{	if(refitShow.activeSelf)
		{
			CloseRefit();
		}
		else
		{
			Application.LoadLevel ("Start");
		}
	}
	//按钮
	public void nextTank()
	{
		if(!click)
		{
			click = true;
			left_right  =1;
			tweenAnimationD();
		}
	}
	public void preTank()
	{
		if(!click)
		{
			click = true;
			left_right  =0;
			tweenAnimationD();
		}
	}
//动画 播放
	public void tweenAnimationD()
	{
		// Group 0 is the outgoing tween; tweenAnimationU plays group 1 and swaps the tank.
		tween.tweenGroup = 0;
		tween.Play (true);
	}
	public void tweenAnimationU()
	{
		tween.tweenGroup = 1;
		tween.Play (true);
		ChangeTank();
	}
	/// <summary>
	/// Moves currentTank one step in the direction of left_right, and the arrows hidden at 0 and 2
	/// keep it in range. It then stores the choice in UIManager, shows the buy or start button by
	/// lock state and saves.
	/// </summary>
	public void ChangeTank()
	{
		
		if(left_right==1)
		{
			tanks[currentTank].SetActive(false);
			++currentTank;
			tanks[currentTank].SetActive(true);
			// The last tank hides the next arrow; any other tank shows both arrows.
			if(currentTank ==2)
			{
				selectButton[1].SetActive(false);
			}
			else
			{
				selectButton[0].SetActive(true);
				selectButton[1].SetActive(true);
			}
		}
		if(left_right==0)
		{
			tanks[currentTank].SetActive(false);
			--currentTank;
			tanks[currentTank].SetActive(true);
			if(currentTank ==0)
			{
				selectButton[0].SetActive(false);
			}
			else
			{
				selectButton[0].SetActive(true);
				selectButton[1].SetActive(true);
			}
		
		}
		UIManager.currentTank = currentTank;
		//判断是否解锁
		if(UIManager.tank_lock[currentTank]==0){

			Debug.Log("hahahah");
			Debug.Log(currentTank);
			buyTank.SetActive(true);
			
			startButton.SetActive(false);
		}
		else{
			
			buyTank.SetActive(false);
			startButton.SetActive(true);
		}
		UIManager.SaveData ();
	}

	public void showAssistant()
	{
		if(click)
		{
			return ;
		}
		// The drone view is refused during a switch, while the refit panel is open, or when
		// hasAssistan is 0.
		if(refitShow.activeSelf)
		{
			return ;
		}
		//判断是否拥有无人机
		if(UIManager.hasAssistan==0){
			return ;
		}

		// showtank swaps these two sprite names back.
		sprites[0].spriteName="x30";
		sprites[1].spriteName="x29";
		tanks[currentTank].SetActive(false);
		assistant[UIManager.currentAssistant].SetActive(true);
		selectTankUI.SetActive(false);
		selectAssistUI.SetActive(true);
		// One point is lit per drone level, so assistanPoint needs as many entries as the highest
		// level.
		for(int i =0   ; i<UIManager.assistantLevel[UIManager.currentAssistant];++i)
		{
			assistanPoint[i].SetActive(true);
		}
		// The bars restart from 0 so they animate up to the new values; showtank and OnEnable do
		// the same.
		foreach(UISprite sprs in sliders)
		{
			sprs.fillAmount = 0.0f;
		}
	}
	public void showtank()
	{
		sprites[1].spriteName="x30";
		sprites[0].spriteName="x29";
		tanks[currentTank].SetActive(true);
		assistant[UIManager.currentAssistant].SetActive(false);
		selectTankUI.SetActive(true);
		selectAssistUI.SetActive(false);
		foreach(UISprite sprs in sliders)
		{
			sprs.fillAmount = 0.0f;
		}

	}
	//currentAssistant
	public void UpgradeAssitant()
	{
		// Upgrades stop at level 5. The price is update_data at the current level, so levels 0 to
		// 4 use its first five entries, which is why Update clamps the displayed index to 4.
		if(UIManager.assistantLevel[UIManager.currentAssistant]<5)
		{
			if(UIManager.playCoins>=UIManager.update_data[UIManager.assistantLevel[UIManager.currentAssistant]])
			{
				UIManager.playCoins -=UIManager.update_data[UIManager.assistantLevel[UIManager.currentAssistant]];
				UIManager.assistantLevel[UIManager.currentAssistant]++;
				// The new level n lights point n-1, matching the loop in showAssistant.
				assistanPoint[UIManager.assistantLevel[UIManager.currentAssistant]-1].SetActive(true);
				UIManager.SaveData();
				//假装有特效
				Instantiate(effect);
				//升级音效
				UIManager.PlayMusic(uPsound);
				
			}
			else
			{
				bank();
			}
			
		}
	}
	public void rest()
	{
		// Clears the switch guard that nextTank and preTank set.
		click = false;
	}
	//领取钥匙
	
	public void getKey(){
		if(PaymentSDK.getInstance.haveGift()){
			PaymentSDK.getInstance.startGetFreeKey(5);
		}
	}
	
	//兑换礼包
	public void lift(){
		if(PaymentSDK.getInstance.haveGift()){
			PaymentSDK.getInstance.startExchangeGift(5);
		}
	}
	private void tankRotate(){
		// Turns the camera 10 degrees per second about the vertical axis.
		tankCamera.transform.Rotate(Vector3.up*10*Time.deltaTime);
	}
	private void OnEnable()
	{ 
		// Each enable restarts the bars from 0 and sets the arrows and the buy or start button
		// from currentTank and tank_lock.
		foreach(UISprite sprs in sliders)
		{
			sprs.fillAmount = 0.0f;
		}

		if(currentTank==0)
		{
			selectButton[0].SetActive(false);
		}
		if(currentTank==2)
		{
			selectButton[1].SetActive(false);
		}
		if(UIManager.tank_lock[currentTank]==0){
			
			buyTank.SetActive(true);
			
			startButton.SetActive(false);
		}
		else{
			
			buyTank.SetActive(false);
			startButton.SetActive(true);
		}
	}
}
