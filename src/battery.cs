/*
 * A damageable target that turns its BulletFlower on or off from isShoot and shows an NGUI health
 * bar for 1.5 seconds after each hit. On death it spawns effects, a random drop and score, then
 * hands itself to ObjectBuffer.DestroyBufferObject.
 */
using UnityEngine;

public class battery : MonoBehaviour {
	public float _currentHealth;
	public bool isShoot;
	public int coinNum;
	public BulletFlower bullet_flower;
	public GameObject[] deadlySpecialEffect;
	public float maxHealth;
	public GameObject[] destroyEffect;
	private float healthBarHeight;
	public GameObject bloodBarPrefab;
	// 血条
	private Transform _bloodBar;
	private bool isShowBlood;
	private float showBloodTime;

	// Use this for initialization
	void Start () {
		isShoot=false;
		_currentHealth = maxHealth;
	}
	
	// Update is called once per frame
	void Update () {
		// Outside the run state the bar is hidden and nothing else updates, so the shooter keeps
		// whatever enabled state it had.
		if(UIManager.gameState!=UIManager.GameState.run){
			CloseBloodBar();
			return;
		}
		
		if(isShoot){
			bullet_flower.enabled=true;
		}else{
			bullet_flower.enabled=false;
		}
		if(isShowBlood){
			showBloodTime+=Time.deltaTime;
			// Each hit resets the timer to 0, so the bar stays up while hits keep coming less than
			// 1.5 seconds apart.
			if(showBloodTime>1.5f){
				CloseBloodBar();
				isShowBlood=false;
			}else{
				ShowBloodBar();
			}
		}
	}
	void ApplyPlayDamage(int damage){
		_currentHealth-=damage;
		isShowBlood=true;
		showBloodTime=0;
		if(_currentHealth<=0){
			DeadSpecialEffect();
			InitProp();
			PlayerManager.AddScore(50);
			ObjectBuffer.InstantiateObject(39,transform.position,Quaternion.identity);
			ObjectBuffer.InstantiateObject(12,transform.position+Vector3.up*0.7f,Quaternion.Euler(-90,0,0));
			// Integer Random.Range excludes its upper bound, so this picks pool entry 28 or 29.
			ObjectBuffer.InstantiateObject(Random.Range(28,30),transform.position,Quaternion.Euler(-90,0,0));
			Debug.Log("i will error");
			ObjectBuffer.DestroyBufferObject(gameObject);
		}
	}
	void InitProp(){
		// i runs from 0 to 99. Values 0–4 (5%) spawn one of entries 20–23, values 5–24 (20%) spawn
		// entry 9, and the remaining 75% spawn coinNum copies of entry 8, offset by -5..4 on x and
		// z.
		int i=Random.Range(0,100);
		if(i>=0 && i<5){
			ObjectBuffer.InstantiateObject(Random.Range(20,24),transform.position,Quaternion.identity);
		}else if(i>=5 && i<25){
			ObjectBuffer.InstantiateObject(9,transform.position,Quaternion.identity);
		}
		else{
			for(int j=0;j<coinNum;j++){
				ObjectBuffer.InstantiateObject(8,transform.position	+new Vector3(Random.Range(-5,5),0,Random.Range(-5,5)),Quaternion.identity);
			}
		}
	}
	void DeadSpecialEffect(){
		GameObject obj;
		// Random.Range(0,2) picks index 0 or 1, so destroyEffect needs at least two entries.
		obj=NGUITools.AddChild(UIManager.UIMANAGER.SpecificEffect,destroyEffect[Random.Range(0,2)]);
		obj.GetComponent<SpecialEffect>().createPos=transform.position;
	}
	void ShowBloodBar(){
		if(_bloodBar==null){
			_bloodBar = NGUITools.AddChild(UIManager.UIMANAGER.Bloodshow,bloodBarPrefab).transform;
		}
		_bloodBar.localScale=new Vector3(1f,0.8f,1f);
		// Projects a point 9 units above the target into screen space, then into the UI camera's
		// world space, and keeps only x and y.
		Vector3 screenPos=Camera.main.WorldToScreenPoint(transform.position+Vector3.up*9f);
		Vector3 uiPos=UICamera.currentCamera.ScreenToWorldPoint(screenPos);
		_bloodBar.position=new Vector3(uiPos.x,uiPos.y,0);
		// Mathf.Max keeps the slider at 0 once health has gone negative.
		_bloodBar.gameObject.GetComponent<UISlider>().sliderValue=Mathf.Max(0,_currentHealth/maxHealth);
		NGUITools.SetActive(_bloodBar.gameObject,true);
	}
	void CloseBloodBar(){
		if(_bloodBar!=null)
			NGUITools.SetActive(_bloodBar.gameObject,false);
	}
	void OnDisable(){
		// The bar is destroyed rather than hidden, and the timer is cleared, so a reused instance
		// starts with no bar; ShowBloodBar creates a new one when needed.
		if(_bloodBar!=null)
			Destroy(_bloodBar.gameObject);
		isShowBlood=false;
		showBloodTime=0;
	}
}
