/*
 * Companion NPC that patrols between waypoints from TankMoveController.playCtroller.friendPoint
 * and fires its BulletFlower at the nearest layer-15 collider. Update runs only while
 * UIManager.gameState is run. Every 0.6 s it rescans for a shoot target, and it enables the bullet
 * component only while that target exists and is active. On patrol it picks a new waypoint
 * whenever changeDirection is set, which happens on a timer or on any trigger contact. Separately,
 * Distance runs every 0.5 s from OnEnable and redirects friend_target to the player, with a speed
 * boost, once the player is over 50 units away.
 */
using UnityEngine;

public class Friender : MonoBehaviour {

    public float health;
    public float currenthealth;
    public float moveSpeed;
    private float speed;
    public float attackDamage;
    public bool isShoot;
    public BulletFlower _bullet;
    public Transform friend_target;
    /// <summary>
    /// Countdown in seconds before the next waypoint change is requested; Start sets 5, then each
    /// expiry resets it to 1.5.
    /// </summary>
    public float changeTime;
    public float playDics;
    private float disToPlay = 1000;
    public bool changeDirection = true;

    public float stopDistance;
    public int gotoPoint;
    //--------------------------
    //戰鬥相關
    public Transform enemy;
    /// <summary>
    /// Static handle assigned in Start; with several instances it holds whichever ran Start last.
    /// </summary>
    static public Friender my_friend;

    public Transform shootTarget;
    public BulletFlower bullet;
    /// <summary>
    /// Countdown to the next GetTarget scan, restarted at 0.6 s after each scan.
    /// </summary>
    private float searchTime;
    public Transform gunCarriage;

    public SphereCollider Attack_Collider;
    public Enum_npc_state play_friender_state;

    /// <summary>
    /// Kept across scans; GetTarget only overwrites it when a closer collider is found in the
    /// current scan.
    /// </summary>
    private Collider nearest;
    void Start()
    {
        searchTime=0.6f;
        my_friend=this;
        changeTime=5;
        currenthealth=health;
        play_friender_state=Enum_npc_state.npc_partol;
        // Base speed is kept separately so Distance can scale moveSpeed up and later restore it.
        speed=moveSpeed;
    }

    void Update () {
        // While not running, neither the scan timer nor the waypoint timer advances.
        if(UIManager.gameState!=UIManager.GameState.run)
        return;
        if(searchTime<0)
        {
            GetTarget();
            searchTime=0.6f;
        }
        else
            searchTime-=Time.deltaTime;
            
        if(shootTarget == null)
        {
            isShoot=false;
        }
        else
        {
            isShoot=true;
        }
        // Overrides the previous check so that a target whose GameObject was deactivated counts as
        // no target.
        if(shootTarget != null)
        {
            if(shootTarget.gameObject.activeSelf==false)
        {
            isShoot=false;
        }
        else
        {
            isShoot=true;
        }
        }
            // Without a target the gun carriage eases back to the body's yaw only; Euler(0, y, 0)
            // drops any pitch or roll.
            if (!isShoot)
            {
                Quaternion r = Quaternion.LookRotation(transform.forward);
                gunCarriage.rotation = Quaternion.Slerp(gunCarriage.rotation, Quaternion.Euler(0, r.eulerAngles.y, 0), Time.deltaTime * 10);
            }
        
        if (isShoot)
        _bullet.enabled=true;
        else
        _bullet.enabled=false;

       // The first change fires in Start's frame because changeDirection starts true; later ones
       // come every 1.5 s or from OnTriggerEnter.
       if(play_friender_state==Enum_npc_state.npc_partol)
       {
           if(changeDirection)
           {
               changeTarget();
           }
           if(changeTime<0)
           {
               changeDirection=true;
               changeTime=1.5f;
           }
           else
               changeTime-=Time.deltaTime;
           
       }
    }

    /// <summary>
    /// For example, with speed 10 and the player 60 units away, moveSpeed becomes 14 and
    /// friend_target becomes the player; within 50 units speed returns to 10, but friend_target
    /// stays until changeTarget replaces it.
    /// </summary>
    void Distance () {
        if(PlayerManager.playerTransform!=null)
        {
            playDics=Vector3.Distance(transform.position,PlayerManager.playerTransform.position);
            if(playDics>50)
            {
                friend_target=PlayerManager.playerTransform;
                moveSpeed=1.4f*speed;
            }
            else
                moveSpeed=speed;
            
           
        }
    }
    /// <summary>
    /// The flag is cleared first, so a request is consumed even when no controller exists yet.
    /// </summary>
    void changeTarget () {
        changeDirection=false;
        if(TankMoveController.playCtroller==null)
        return;
        int count=TankMoveController.playCtroller.friendPoint.Length;
        // Random.Range(0,100) yields 0–99, so values 81–99 (19%) step to the next point in order.
        if(Random.Range(0,100)>80)
        {
            gotoPoint = (gotoPoint+1)%count;
        }
        else
        {
            int randomPoint = Random.Range(0,count);
            // A random pick equal to the current point is bumped forward; with 4 points, current 3
            // and pick 3, the result is (3+1)%4 = 0, so the point changes whenever there are at
            // least two.
            if(gotoPoint!=randomPoint)
				gotoPoint=randomPoint;
				else
					gotoPoint=(gotoPoint+1)%count;
        }
        friend_target = TankMoveController.playCtroller.friendPoint[gotoPoint];

    }

    void JudgeShoot()
	{
	}
    
    /// <summary>
    /// Each re-enable restarts the Distance polling after 2 s and restores full health.
    /// </summary>
    void OnEnable () {
        InvokeRepeating("Distance", 2, 0.5f);
        currenthealth=health;
    }
 
    void OnDisable () {
        CancelInvoke("Distance");
    }
    
    
   
    
    /// <summary>
    /// Any trigger contact, whatever the other collider is, forces a fresh waypoint on the next
    /// patrol update.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        changeDirection=true;
    }
    
    //野生目標 自動追蹤
    void GetTarget()
    {
        // The layer mask 1<<15 limits the search to layer 15 within 200 units; since nearestDis
        // starts at 1000, every hit qualifies and nearest is always set when any collider is
        // found.
        Collider[] colliders;
        float nearestDis =1000;
        colliders = Physics.OverlapSphere(transform.position, 200, 1<<15);
       
        if(colliders.Length>0)
        {
            foreach(Collider collider in colliders)
            {
                if(Vector3.Distance(transform.position,collider.gameObject.transform.position)<nearestDis)
                {
                    nearestDis=Vector3.Distance(transform.position,collider.gameObject.transform.position);
                    nearest=collider;
                }
            }
            shootTarget =nearest.gameObject.transform;
        }
        else
        {
            // With nothing nearby, it falls back to PlayerManager.playerTarget, which may itself
            // be null.
            shootTarget=null;
            if(PlayerManager.playerTarget != null)
            {
                shootTarget=PlayerManager.playerTarget;
            }
        }
    }

    /// <summary>
    /// At zero or below, it spawns three buffered objects: index 39 at the position, index 12
    /// raised 0.7 units, and a random index of 28 or 29 (the integer Range excludes 30). It then
    /// returns itself through ObjectBuffer.
    /// </summary>
    public void ApplyNPCDamage(float damage) 
  {
     currenthealth -= damage;
     if (currenthealth <= 0)
     {
            ObjectBuffer.InstantiateObject(39, transform.position, Quaternion.identity);
            ObjectBuffer.InstantiateObject(12,transform.position+Vector3.up*0.7f,Quaternion.Euler(-90,0,0));
            ObjectBuffer.InstantiateObject(Random.Range(28,30),transform.position, Quaternion.Euler(-90,0,0));
		 ObjectBuffer.DestroyBufferObject(gameObject);
     }
  }
      //--------------------------------------------------------------------
    
}
