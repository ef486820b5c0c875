/*
 * Steers the body that its _npc component controls. Each running frame, ChangeDirection turns five
 * obstacle flags plus the chase distance into a move mode, and Update turns that mode into a
 * yaw-only turn and a forward move at npc.MoveSpeed. Stop mode instead waits about a second, then
 * switches the _npc back to patrol with a waypoint change pending. While enabled, the flags are
 * cleared and the mode set to Front every 8 s.
 */
using UnityEngine;

public enum Enum_AI_Move
{
	Stop,
	Left,
	Right,
	Front,
	RD_rotate,
}


public class npc_ai : MonoBehaviour
{
	public float stopTime;//停止转向时间
	private float stop ;

	public float roateTime;//后退时间
	private float rt_time;

	public Transform leftFront;
	public Transform rightFront;

	public bool [] direction;
	public Enum_AI_Move npc_move;
	private Transform _thisTransform;

	public _npc npc;

	// Use this for initialization
	void Start ()
	{
		stop = 0;
		rt_time = 0;
		// Random.Range(95,115) with ints yields 95..114, so both times fall between 0.95 and 1.14
		// s.
		stopTime =  UnityEngine.Random.Range(95,115)*1f/100;
		roateTime =UnityEngine.Random.Range(95,115)*1f/100;
		// One flag per Enum_AI_Trigger value, indexed by the enum's int value.
		direction = new bool[5];
		_thisTransform = transform;
		npc_move = Enum_AI_Move.Stop;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(UIManager.gameState !=UIManager.GameState.run)
		{
			return;
		}
		
		if(!UIManager.canRun)
		{
			return;
		}
		if(npc.my_npc_state == Enum_npc_state.npc_sleep)
		{
			return;
		}

		ChangeDirection();
		
		// RD_rotate has no case here, so in that mode the unit does not move, and ChangeDirection
		// leaves the mode unchanged.
		switch(npc_move)
		{
		case Enum_AI_Move.Front:

			if(npc.npc_target != null)
			{

				// Only the yaw of the look rotation is kept, so the body stays level; Front turns
				// at rate 8, twice the rate used for Left and Right.
				Quaternion rotatef = Quaternion.LookRotation(npc.npc_target.position - _thisTransform.position);
				_thisTransform.rotation =  Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0f, rotatef.eulerAngles.y , 0f) , Time.deltaTime*8 );

				_thisTransform.Translate(Vector3.forward*Time.deltaTime*npc.MoveSpeed);
			}
			break;
		case Enum_AI_Move.Left:
			// Left and Right steer toward the leftFront and rightFront transforms while still
			// moving forward.
			Quaternion rotatel = Quaternion.LookRotation(leftFront.position - _thisTransform.position);
			_thisTransform.rotation =  Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0f, rotatel.eulerAngles.y , 0f) , Time.deltaTime*4 );

			_thisTransform.Translate(Vector3.forward*Time.deltaTime*npc.MoveSpeed);
			break;
		case Enum_AI_Move.Right:
			Quaternion rotater = Quaternion.LookRotation(rightFront.position - _thisTransform.position);
			_thisTransform.rotation =  Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0f, rotater.eulerAngles.y , 0f) , Time.deltaTime*4 );
			_thisTransform.Translate(Vector3.forward*Time.deltaTime*npc.MoveSpeed);
			break;

		case Enum_AI_Move.Stop:
			// Each frame has an 81% chance (0..80 of 0..99) to add delta time, so the wait runs
			// somewhat longer than stopTime; once past it the _npc goes to patrol and asks for a
			// new waypoint.
			if(UnityEngine.Random.Range(0,100) > 80)
			{
			}else
			{
				stop+=Time.deltaTime;
				if(stop > stopTime)
				{
					npc.my_npc_state = Enum_npc_state.npc_partol;
					npc.change = true;
					stop = 0;
				}
			}
			break;
		}
		


	}

	void OnEnable()
	{
		// Delay 0 and a repeat of 8 s, clearing stale obstacle flags throughout the time the unit
		// is enabled.
		InvokeRepeating("ResetDirection",0 ,8);	
	}
	void OnDisable()
	{
		CancelInvoke("ResetDirection");
		// Clearing on disable means a reused unit starts with no flags in Front mode.
		ResetDirection();
	}
	
	void ResetDirection()
	{
		for(int i =0 ; i < direction.Length ;i++)
		{
			direction[i] = false;
		}
		npc_move = Enum_AI_Move.Front;
	}

	void ChangeDirection()
	{
		// Highest priority: a chasing unit closer to the player than stopDistance stops; npcDis is
		// only refreshed every 1.5 s.
		if( npc.my_npc_state == Enum_npc_state.npc_gotoplayer && npc.npcDis < npc.stopDistance)//制造迷雾片刻停顿
		{
			npc_move = Enum_AI_Move.Stop;
			return;
		}
		
		if(npc_move == Enum_AI_Move.RD_rotate)
		{
			return;
		}
		
		// With the left flag set: clear diagonals give Left, else clear right and front give
		// Right, else Left; without it, the first set flag among left-front, front, right-front
		// and right decides, and no flags means Front.
		if(direction[(int)Enum_AI_Trigger.Left_Trigger])
		{
			if(!direction[(int)Enum_AI_Trigger.Right_front_Trigger] && !direction[(int)Enum_AI_Trigger.Left_front_Trigger])
			{
				npc_move = Enum_AI_Move.Left;
			}
			else if(!direction[(int)Enum_AI_Trigger.Right_Trigger] && !direction[(int)Enum_AI_Trigger.Front_Trigger])
			{
				npc_move = Enum_AI_Move.Right;
			}else
			{
				npc_move = Enum_AI_Move.Left;
			}
		}
		else if(direction[(int)Enum_AI_Trigger.Left_front_Trigger])
		{
			npc_move = Enum_AI_Move.Right;
		}else if(direction[(int)Enum_AI_Trigger.Front_Trigger])
		{
			npc_move = Enum_AI_Move.Left;
		}else if(direction[(int)Enum_AI_Trigger.Right_front_Trigger])
		{
			npc_move = Enum_AI_Move.Right;
		}else if(direction[(int)Enum_AI_Trigger.Right_Trigger])
		{
			npc_move = Enum_AI_Move.Left ;
		}else
		{
			npc_move = Enum_AI_Move.Front ;
		}
	}
}
