/*
 * Drives one pooled enemy: a sleep/patrol/chase state machine picks the navigation target that
 * npc_ai steers toward, and the same component tracks health, a timed floating health bar and
 * death rewards. Patrol walks the waypoints of RoadPath.myRoad.Path[npcPathIndex] as a ring; chase
 * targets player.playTransform and randomly falls back to patrol. OnEnable registers the unit with
 * NPCManager and starts two repeating checks, player distance and on-screen visibility. OnDisable
 * undoes both and calls Reset, which rescales health by the loaded level before the next reuse.
 * Death spawns pooled effects and pickups, then hands this object back to ObjectBuffer.
 */
using UnityEngine;


/// <summary>
/// Sleep stops all behaviour in Update and in npc_ai, partol follows waypoints, and gotoplayer
/// targets the player.
/// </summary>
public enum Enum_npc_state {npc_sleep,npc_partol, npc_gotoplayer };

/// <summary>
/// Indices into npc_ai.direction; ChangeDirection reads the flags at these positions, so the order
/// must match that array's five slots.
/// </summary>
public enum Enum_AI_Trigger
{
	Left_Trigger,
	Left_front_Trigger,
	Front_Trigger,
	Right_front_Trigger,
	Right_Trigger,
}
public class _npc : MonoBehaviour
{
	
	public int npcPathIndex;
	//boss射击间隔时间
	private float shootIntervalA;
	private float shootIntervalB;
	private float shootIntervalC;
	public int roadPoint;//从路径上的第几个点开始
	public bool isShoot;

	public BulletFlower bullet_flower;
	public float stopDistance;//enmey离player多远开始跟踪player 

	/// <summary>
	/// Seconds spent on the current waypoint during patrol; past 7 s a waypoint switch is forced.
	/// </summary>
	private float times;

	/// <summary>
	/// Seconds spent chasing, compared with followTime before the random fallback to patrol.
	/// </summary>
	private float follow_time;
	public float followTime;//跟踪player的时间

	public SphereCollider Warning_Collider;
	public SphereCollider Attack_Collider;
	public SphereCollider Awake_Collider;
	public float Waring_Radius;
	public float Attack_Radius;

	public Enum_npc_state my_npc_state;//npc枚举  

	public Transform npc_target;
	public float MoveSpeed;
	/// <summary>
	/// When true, the next patrol frame advances to the next waypoint; changeTarget keeps it true
	/// while that waypoint is within 10 units, so close points are skipped frame by frame.
	/// </summary>
	public bool change;
	/// <summary>
	/// Distance to the player, refreshed by Distance every 1.5 s and 1000 until the first refresh;
	/// npc_ai compares it with stopDistance.
	/// </summary>
	public float npcDis=1000;
	private Transform playerTransform;
	public bool inScreen;//npc是否可见
	private Vector3 _screenPos;
	/*---------blood param---------*/
	public int coinNum=1;
	public float _currentHealth ;
	public Transform explosions;//被打中后要实现的爆炸等
	/*---------------------boss 死----------------------*/
	public GameObject[] deadlySpecialEffect;
	/*---------------------tank 死----------------------*/
	public GameObject[] destroyEffect;

	public BulletFlower bulletFlower;
	public MaterialFlash flash;
	public float maxHealth;
	public int type;

	private float bombTime;

	private float preMaxBlood;

	public Transform _thisTransform;
	//NPC池中的序号
	private int index;

	public int brokenEffect;

	private float healthBarHeight =0;

	public GameObject bloodBarPrefab;
	private Transform _bloodBar;//血条prefab生成一个实体

	private bool isShowBlood;//是否显示血条
	private float showBloodTime;//血条显示时间
	public Transform tntExplode;
	void Awake ()
	{
	}

	/// <summary>
	/// Start runs once, so these resets happen only on first activation; later pool reuses go
	/// through OnEnable and OnDisable only.
	/// </summary>
	private void Start ()
	{ 
		if(_thisTransform == null)
		{
			_thisTransform = transform;
		}
		isShoot = false;
		change = false;
		my_npc_state = Enum_npc_state.npc_sleep;
		times = 0;
		follow_time = 0;
		playerTransform = player.playTransform;
		bullet_flower.enabled = false;
	}
	
	void Update ()
	{
		// Outside the run state the health bar is hidden and all logic pauses, including the
		// health bar timer.
		if(UIManager.gameState !=UIManager.GameState.run)
		{
			CloseBloodBar();
			return;
		}

		if(my_npc_state == Enum_npc_state.npc_sleep)
		{
			bullet_flower.enabled = false;
			return;
		}
		if(isShoot)
		{
			bullet_flower.enabled = true;
		}else
		{
			bullet_flower.enabled = false;
		}

		//将player赋值给导航器
		if(my_npc_state == Enum_npc_state.npc_gotoplayer)
		{
			npc_target = player.playTransform;
			follow_time += Time.deltaTime;
			
			// Once followTime has elapsed, each frame has a 34% chance to fall back to patrol
			// (Random.Range(0,100) returns 0..99 and only 66..99 pass); change = true makes patrol
			// pick a waypoint at once.
			if(follow_time > followTime && UnityEngine.Random.Range(0,100) > 65)
			{
				change = true;
				follow_time = 0;
				my_npc_state = Enum_npc_state.npc_partol;
				
			}

			
		}
		
		if(my_npc_state == Enum_npc_state.npc_partol)
		{
			//追踪者要一直追杀Boss 首次！哈哈哈哈
			if(Application.loadedLevel == 10)
			{
				npc_target = player.playTransform;
			}else
			{
				if(change)
				{
					changeTarget();
				}
				
				
				// Checked after changeTarget: with no switch pending, times counts up, and past 7
				// s it is reset and a switch requested, so a waypoint that is never reached is
				// abandoned after about 7 s.
				if(!change )
				{
					if(times >7)
					{
						change = true;
						times = 0;
					}else
						times += Time.deltaTime;
				}
			}
		}

		// Damage sets isShowBlood and zeroes showBloodTime; the bar then follows the unit each
		// frame and hides 1.5 s after the last hit.
		if(isShowBlood)
		{
			showBloodTime += Time.deltaTime;
			if(showBloodTime > 1.5f)
			{
				CloseBloodBar();
				isShowBlood = false;
			}else
				ShowBloodBar();
		}
	}

	//换寻路的目标
	void changeTarget()
	{
		// Advances roadPoint around the ring, so with 5 points index 4 becomes 5 % 5 = 0; the old
		// point's BoxCollider is switched off and the new one's switched on.
		RoadPath.myRoad.Path[npcPathIndex].roadPath[roadPoint].gameObject.GetComponent<BoxCollider>().enabled = false;
		int count = RoadPath.myRoad.Path[npcPathIndex].roadPath.Length;
		roadPoint ++; 
		roadPoint %= count;
		//赋值给导航
		npc_target = RoadPath.myRoad.Path[npcPathIndex].roadPath[roadPoint];

      //计算导航目标与npc的位置,magnitude
		if( Vector3.Distance(transform.position,npc_target.position) < 10 )
		{
			// Within 10 units counts as reached, so change stays true and the next patrol frame
			// advances again; further away, patrol waits for the 7 s timer in Update.
			change = true;
		}
		else
		{
			change = false;
		}
		RoadPath.myRoad.Path[npcPathIndex].roadPath[roadPoint].gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	//判断npc是否在屏幕内

	public void _isInScreen()
	{
		// Called every 1.2 s after a 1 s delay from OnEnable; a sleeping unit counts as off
		// screen, and the test is strict, so a point exactly on an edge counts as outside.
		if(my_npc_state != Enum_npc_state.npc_sleep)
		{
			Vector3 pos = Camera.main.WorldToScreenPoint(_thisTransform.position);
			if(pos.x > 0 && pos.x < Screen.width && pos.y >0 && pos.y < Screen.height )
			{
				inScreen = true;
			}else
				inScreen = false;
		} else
		{
			inScreen = false;
		}
	}
	void Distance()
	{
		// While no player transform is set, npcDis keeps its last value.
		if(player.playTransform != null)
		{
			npcDis = Vector3.Distance(transform.position,player.playTransform.position);
		}
	}
	void OnEnable()
	{
		// Captures maxHealth so Reset can restore it before rescaling.
		preMaxBlood = maxHealth;
		times = 0;
		change = true;
		// A unit back from the pool keeps the level-scaled health that Reset gave it.
		_currentHealth = Mathf.Max(_currentHealth, maxHealth);
		InvokeRepeating("Distance",1,1.5f);
		InvokeRepeating("_isInScreen",1,1.2f);

		// The slot is kept so OnDisable removes exactly this entry.
		index = NPCManager.AddSceneNpc(this);
		NPCManager.npcSum++;
	}

	void OnDisable()
	{
		CancelInvoke("Distance");
		CancelInvoke("_isInScreen");
		
		NPCManager.npcSum--;//放回池里去
		NPCManager.RemoveSceneNpc(index);

		if(_bloodBar !=null)
		{
			NGUITools.SetActive(_bloodBar.gameObject,false);
		}
		isShowBlood = false;
		showBloodTime = 0;
		// Reset runs on every disable, so the rescaled health is in place before the next OnEnable
		// applies its Max.
		Reset();
	}

	//命中爆炸特效

	void DeadSpecialEffect()
	{
		// The int overload of Random.Range excludes the upper bound, so r is 0 or 1 and
		// destroyEffect needs at least two entries.
		int r =UnityEngine.Random.Range(0,2);
		GameObject game = NGUITools.AddChild(UIManager.UIMANAGER.SpecificEffect,destroyEffect[r]);
		game.GetComponent<SpecialEffect>().createPos = _thisTransform.position;
	}

	/// <summary>
	/// Plays the death effects with no health, score or drop handling, then hands this object back
	/// to ObjectBuffer.
	/// </summary>
	public void boom()
	{
		//爆炸

		Instantiate(deadlySpecialEffect[0], transform.position ,Quaternion.identity);
		ObjectBuffer.InstantiateObject(12, _thisTransform.position + Vector3.up * 0.7f, Quaternion.Euler(-90f, 0, 0));
		ObjectBuffer.InstantiateObject(UnityEngine.Random.Range(28,30), _thisTransform.position, Quaternion.Euler(-90f, 0, 0) );
		ObjectBuffer.DestroyBufferObject(gameObject);
	}
	
	/// <summary>
	/// Subtracts damage, flashes the material and restarts the 1.5 s health bar display; at zero or
	/// below it counts a kill, spawns effects and a possible drop, and returns this object to
	/// ObjectBuffer.
	/// </summary>
	private void ApplyPlayDamage(int damage)
	{
		_currentHealth -= damage;
		flash.Flash();
		isShowBlood = true;
		showBloodTime = 0;

		if(_currentHealth <= 0)
		{
			PlayerManager.killNum++;
			UIManager.UIMANAGER.Oh_shit(2);
			int r = UnityEngine.Random.Range(0,100);

			DeadSpecialEffect();//特效
			InitProp();
			
			// A kill within 10 s of the previous one raises the combo count and sets
			// Combo.backtime to 4; comboBefore is updated on every kill, so the window restarts
			// from each one.
			if(Time.time - player.currentPlay.comboBefore <=10)
			{
				PlayerManager.combeCount++;
				Combo.backtime =4;
			}
			player.currentPlay.comboBefore = Time.time;
			PlayerManager.AddScore(10);

			ObjectBuffer.InstantiateObject(39 , transform.position , Quaternion.identity);

			ObjectBuffer.InstantiateObject(12, _thisTransform.position + Vector3.up * 0.7f, Quaternion.Euler(-90f, 0, 0));
			ObjectBuffer.InstantiateObject(UnityEngine.Random.Range(28,30), _thisTransform.position, Quaternion.Euler(-90f, 0, 0) );
			ObjectBuffer.DestroyBufferObject(gameObject);
		}
	}
	//显示血条
	private void ShowBloodBar()
	{
		if(_bloodBar == null)
		{
			// The bar is created on first display and reused afterwards; OnDisable and
			// CloseBloodBar only hide it.
			_bloodBar = NGUITools.AddChild( UIManager.UIMANAGER.Bloodshow , bloodBarPrefab).transform;
		}
		_bloodBar.localScale = new Vector3(1f, 0.7f, 1);

		// Projects a point 12 units above the unit to screen space, then into the UI camera's
		// world space, dropping z so the bar sits on the UI plane.
		Vector3 screenpos = Camera.main.WorldToScreenPoint(_thisTransform.position + Vector3.up* 12);
		Vector3 wpos = UICamera.currentCamera.ScreenToWorldPoint(screenpos);
		_bloodBar.position = new Vector3(wpos.x, wpos.y, 0);
		// Clamped at 0 because overkill leaves health negative: -5 / 100 gives 0, not -0.05.
		_bloodBar.gameObject.GetComponent<UISlider>().sliderValue = Mathf.Max(0,(_currentHealth/maxHealth));
		NGUITools.SetActive (_bloodBar.gameObject, true);
	}
	private void CloseBloodBar()
	{
		if(_bloodBar !=null)
		{
			NGUITools.SetActive(_bloodBar.gameObject,false);
		}
	}
	//npc死后重置了
	private void Reset()
	{
		if(_thisTransform)
		{
			_thisTransform.localScale = 4.5f * Vector3.one;
		}
		maxHealth = preMaxBlood; 
		// Health grows with the loaded level index: maxHealth 100 on level 6 gives 100 + 20 * 2 =
		// 140, and levels below 4 subtract instead.
		_currentHealth = maxHealth  +20 *(Application.loadedLevel - 4 ) ;
	}

	void InitProp()
	{
		// Drop table over r in 0..99: 0–4 (5%) one of objects 20–23; 5–14 (10%), 15–24 (10%) and
		// 25–29 (5%) one fixed object each; 30–69 (40%) coinNum copies of object 8; 70–99 (30%)
		// nothing.
		int r = UnityEngine.Random.Range(0,100);
		//随机出现武器
		if(r >=0 && r< 5)
		{
			ObjectBuffer.InstantiateObject(UnityEngine.Random.Range(20,24) , _thisTransform.position , Quaternion.identity);
		}else if (r>= 5 && r <15)
		{
			ObjectBuffer.InstantiateObject(9 , _thisTransform.position , Quaternion.identity);
		}else if(r >=15 && r < 25)
		{
			//魔力
			ObjectBuffer.InstantiateObject(10 , _thisTransform.position , Quaternion.identity);
		}else if(r >=25 && r < 30)
		{
			ObjectBuffer.InstantiateObject(11 , _thisTransform.position , Quaternion.identity);
		}else if(r >= 30 && r < 70)
		{
			for(int i =0 ;i < coinNum ; i++)
			{
				// Each copy is offset by whole-number x and z in -5..4, since the int overload
				// excludes 5.
				ObjectBuffer.InstantiateObject(8 , _thisTransform.position+new Vector3(UnityEngine.Random.Range(-5,5),0,UnityEngine.Random.Range(-5,5)) , Quaternion.identity);
			}
		}
	}
}
