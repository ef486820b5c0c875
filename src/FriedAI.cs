/*
 * Steers an NPC each frame from five flags in direction. ChangeDirection turns the flags into a
 * move mode, and Update then acts on it: it turns toward the friend's target and advances at full
 * speed, or steers toward the leftFront or rightFront point at 40% speed. Nothing moves while the
 * friend is asleep. A call repeated every two seconds clears all flags, so the mode falls back to
 * Front.
 */
using System;
using UnityEngine;

public class FriedAI : MonoBehaviour
{

    public float stopTime;//幾秒後會停下
    private float stop;//停下的倒數計時
    public float roateTime;//幾秒反轉一次
    private float rt_time;//反轉時間的倒數計時
    public Transform leftFront;
    public Transform rightFront;
    public bool[] direction;//用來轉向

    public Enum_AI_Move npc_move;

    private Transform _thisTransform;

    public Friender friend;
    // Use this for initialization
    void Start()
    {
        stop = 0;
        rt_time = 0;
        // Random.Range with int arguments returns 95 to 114, so this lands between 0.95 and 1.14.
        stopTime = UnityEngine.Random.Range(95, 115) * 1f / 100.0f;
        roateTime = UnityEngine.Random.Range(95, 115) * 1f / 100.0f;
        direction = new bool[5];

        _thisTransform = transform;

        // Replaced by ChangeDirection on the first Update run while the friend is awake.
        npc_move = Enum_AI_Move.Stop;

    }

    // Update is called once per frame
    void Update()
    {
        if (friend.play_friender_state == Enum_npc_state.npc_sleep)
            return;
        
        // Runs before the switch so the mode always matches the current flags this frame.
        ChangeDirection();

        switch (npc_move)
        {
            case Enum_AI_Move.Front:
                {
                    if (friend.friend_target != null)
                    {
                        Quaternion _lookRotation = Quaternion.LookRotation((friend.friend_target.position - _thisTransform.position));
                        // Only the look rotation's yaw is kept so the NPC stays upright, and a
                        // factor of deltaTime*4 eases toward it instead of snapping.
                        _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0, _lookRotation.eulerAngles.y, 0), Time.deltaTime * 4);

                        // Translate is in local space, so the NPC moves along its newly turned
                        // facing.
                        _thisTransform.Translate(Vector3.forward * Time.deltaTime * friend.moveSpeed);
                    }
                }
                break;
            case Enum_AI_Move.Left:
                {
                    Quaternion _lookRotation = Quaternion.LookRotation(leftFront.position - _thisTransform.position);
                    _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0, _lookRotation.eulerAngles.y, 0), Time.deltaTime * 4);

                    _thisTransform.Translate(Vector3.forward * Time.deltaTime * friend.moveSpeed * 0.4f);
                }
                break;
            case Enum_AI_Move.Right:
                {
                    Quaternion _lookRotation = Quaternion.LookRotation(rightFront.position - _thisTransform.position);
                    _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0, _lookRotation.eulerAngles.y, 0), Time.deltaTime * 4);

                    _thisTransform.Translate(Vector3.forward * Time.deltaTime * friend.moveSpeed * 0.4f);
                }
                break;
            case Enum_AI_Move.Stop:
            case Enum_AI_Move.RD_rotate:
                break;
        }
    }

    void OnEnable()
    {
        // With zero delay and then every 2 seconds, the flags are cleared, so a turn lasts only
        // until the next reset unless the flags are set again.
        InvokeRepeating("ResetDirection", 0.0f, 2f);
    }

    void OnDisable()
    {
        CancelInvoke("ResetDirection");
        ResetDirection();
    }

    //重製讓AI可以開始做移動
    private void ResetDirection()
    {
        for (int i = 0; i < direction.Length; i++)
        {
            direction[i] = false;
        }

        npc_move = Enum_AI_Move.Front;
    }

    //根據不同方向，改變移動
    private void ChangeDirection()
    {
        if (direction[0])
        {
            // With flag 0 set, Left wins unless flag 3 or 1 is set; then Right if flags 4 and 2
            // are clear, else Left. For example, flags 0 and 1 set gives Right.
            if (!direction[3] && !direction[1])
                npc_move = Enum_AI_Move.Left;
            else if (!direction[4] && !direction[2])
                npc_move = Enum_AI_Move.Right;
            else
                npc_move = Enum_AI_Move.Left;
        }
        else  if (direction[1])
        {
            npc_move = Enum_AI_Move.Right;
        }
        else if (direction[2])
        {
            npc_move = Enum_AI_Move.Left;
        }
        else if (direction[3])
        {
            npc_move = Enum_AI_Move.Right;
        }
        else if (direction[4])
        {
            npc_move = Enum_AI_Move.Left;
        }
        else
        {
            npc_move = Enum_AI_Move.Front;
        }
    }


}
