/*
 * Direction vectors written by TankMoveController and read by motor subclasses such as
 * TankMovementMotor.
 */
using UnityEngine;

public class MovementMotor : MonoBehaviour {
	[HideInInspector]
    public Vector3 movementDirection;
	[HideInInspector]
    public Vector3 movementTarget;
	[HideInInspector]
    public Vector3 facingDirection;
	[HideInInspector]
	public Vector3 turretDirection;
}
