/*
 * Holds the player's static handles and picks its attack target. Every 0.2 s in the run state,
 * GetTarget scans a sphere on layer 15 for the nearest enemy with no layer-17 collider in the line
 * of sight and stores it in PlayerManager.playerTarget, unless a manual target is still active.
 * Holding the mouse over a layer-15 collider makes it the manual target, turns the first weapon
 * toward it and ends the first-time click guide.
 */
using UnityEngine;
public class player : MonoBehaviour
{
	/// <summary>
	/// Set in Start; _npc reads playTransform and currentPlay.comboBefore, so both are null until a
	/// player has started.
	/// </summary>
	public static player currentPlay;

	public static Transform playTransform;

	public Collider[] nearCollider;
	Collider enemy_near;
	Collider enemy_near_friend;//线框失效
	public float R ;
	public Transform clickMz;
	public float changetargetTime = 0.4f;
	private float disTofriend = 1000;

	public float comboTime;//组合时间
	public float comboBefore;

	float searchTime;
	// Use this for initialization
	void Start ()
	{
		clickMz = null;

		currentPlay = this;//give personal value;

		playTransform = transform;
		searchTime =0.2f;
	}
	
	// Update is called once per frame
	void Update ()
	{

		if(UIManager.gameState !=UIManager.GameState.run)
		{
			return;
		}
			
		// Counts down 0.2 s between scans, so the first scan waits that long after Start.
		if(searchTime < 0)
		{
			GetTarget();
			searchTime = 0.2f;
		}else
		{
			searchTime -= Time.deltaTime;
		}

		clickTank();
	}
	float dis =1000;
	RaycastHit hit;
	void GetTarget()
	{
		// A manual target set by clickTank, with AutoOrientation false, is kept while its object
		// is active; otherwise the scan runs.
		if (!PlayerManager.AutoOrientation &&  PlayerManager.playerTarget !=null && PlayerManager.playerTarget.gameObject.activeSelf)
		{
			return ;
		}
		dis = 1000;
		enemy_near = null;
		// The radius grows once the guide is done: guideClick 0 gives 0.5 * R, and 1 gives R.
		nearCollider = Physics.OverlapSphere(transform.position, (UIManager.guideClick +1) * 0.5f *R, 1 << 15 );
		
		if( nearCollider.Length >0)
		{
			for(int i =0 ;i < nearCollider.Length ;i++ )
			{
				// The ray to each candidate tests only layer 17 and stops at the candidate's
				// distance, so only colliders on that layer in between block it.
				if(!Physics.Raycast(transform.position ,  nearCollider[i].gameObject.transform.position - transform.position,out hit, Vector3.Distance(transform.position,nearCollider[i].gameObject.transform.position),1 << 17))
				{
					//最近的敌人
					if( Vector3.Distance( transform.position , nearCollider[i].gameObject.transform.position) < dis)
					{
						dis = Vector3.Distance(transform.position , nearCollider[i].gameObject.transform.position);
						enemy_near = nearCollider[i];
					}
				}

				if(changetargetTime > 0.4f)
				{
					if(Friender.my_friend != null && Vector3.Distance(Friender.my_friend.transform.position , nearCollider[i].gameObject.transform.position) < disTofriend)
					{
						disTofriend = Vector3.Distance(Friender.my_friend.transform.position , nearCollider[i].gameObject.transform.position);
						enemy_near_friend = nearCollider[i];
						changetargetTime = 0;
					}
				}else
				{
					changetargetTime +=Time.deltaTime;
				}

				// While the guide is not done, the chosen target gets the click guide, and canRun
				// false pauses npc_ai until the player clicks.
				if(enemy_near !=null && enemy_near.gameObject.activeSelf)
				{
					PlayerManager.playerTarget = enemy_near.gameObject.transform;
					if(UIManager.guideClick == 0)
					{
						UIManager.UIMANAGER.showClockGuide(PlayerManager.playerTarget.gameObject);
						UIManager.canRun = false;
					}
				}
			}
		}else
		{
			// An empty scan clears the target, but a scan whose candidates are all blocked leaves
			// the previous one.
			PlayerManager.playerTarget = null;
		}
	
	}

	void clickTank()
	{
		if(Input.GetMouseButton(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray ,out hit , Mathf.Infinity, 1 << 15))
			{
				// The first click during the guide resumes play, marks the guide done and saves
				// once.
				if(!UIManager.canRun)
				{
					UIManager.canRun = true;
					UIManager.guideClick = 1;
					UIManager.SaveData();//只存一次
					UIManager.UIMANAGER.closeClockGuide();
				}

				PlayerManager.playerTarget = hit.collider.gameObject.transform;
				PlayerManager.AutoOrientation = false;

				
				Quaternion rotatef = Quaternion.LookRotation(hit.transform.position  - PlayerManager.WeaponsScript.weapons[0].position);
				// Slerp with t = 1 returns the target rotation, so the weapon snaps to the hit
				// object's yaw at once.
				PlayerManager.WeaponsScript.weapons[0].rotation =  Quaternion.Slerp(PlayerManager.WeaponsScript.weapons[0].rotation, Quaternion.Euler(0f, rotatef.eulerAngles.y , 0f) , 1 );
			}
		}
	}

	void getFriendTarget()
	{
		// Resets the nearest-friend distance so the friend search in GetTarget starts from 1000
		// again.
		disTofriend = 1000;
	} 

}
