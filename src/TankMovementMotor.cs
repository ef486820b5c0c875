using UnityEngine;

/// <summary>
/// Pushes the rigidbody toward movementDirection and turns the current tank's armor toward the
/// facing.
/// </summary>
public class TankMovementMotor : MovementMotor {
	public float walkingSnappyness = 50;
	public float turningSmoothing = 0.3f;
	
	public Transform[] weapons;
	
	public Transform[] armors;
	
	void Awake () {
	
	}
	
	void Start() {
	
	}
	
	void FixedUpdate() {
		// Velocity is zeroed on every physics step while paused or blocked, so the tank cannot
		// drift.
		if(UIManager.gameState!=UIManager.GameState.run) {
			rigidbody.velocity = Vector3.zero;
			return;
		}
		
		if(!UIManager.canRun){
			rigidbody.velocity = Vector3.zero;
			return;
		}

		Vector3 tempMove;
		if(UIManager.speedProp>0){
			// While speedProp is above zero the target speed is fixed at 100 per unit of
			// direction, whatever the upgrade level.
			tempMove = movementDirection * 50 * 2;
		}
		else {
			// Otherwise it is 50 plus 60 times the TankSlide entry for the speed level, e.g. an
			// entry of 0.5 gives 80.
			tempMove = movementDirection * (50+ 60*UIManager.TankSlide[UIManager.currentTank,2,UIManager.playerAttribute[UIManager.currentTank].moveSpeedLevel]);
		}
		Vector3 velocityChange = (tempMove - rigidbody.velocity);
		// With gravity on, vertical speed is left to gravity.
		if (rigidbody.useGravity)
			velocityChange.y = 0;
		// Acceleration mode ignores mass. With the default 50, the gap closes at 35 times the
		// difference per second.
		rigidbody.AddForce (velocityChange * walkingSnappyness *0.7f, ForceMode.Acceleration);

		Vector3 tempFacing = facingDirection;
		// Facing falls back to the movement direction. When both are zero, spin stops.
		if(tempFacing == Vector3.zero) tempFacing = movementDirection;
		
		
		if (tempFacing == Vector3.zero)
			rigidbody.angularVelocity = Vector3.zero;
		else	// Make the character face the direction he is moving in
		{
			if(UIManager.guideClick ==1) {
				UIManager.VirtKeyMove[0] = true;
			}
			// ArmorLevel must be a valid index into armors.
			armors[UIManager.playerAttribute[UIManager.currentTank].ArmorLevel].rotation 
				= Quaternion.Slerp(armors[UIManager.playerAttribute[UIManager.currentTank].ArmorLevel].rotation, Quaternion.LookRotation (tempFacing),Time.deltaTime*3);
			
		}
    }
	
	/// <summary>
	/// Signed angle about axis, e.g. forward to right about up gives +90.
	/// </summary>
	static float AngleAroundAxis( Vector3 dirA, Vector3 dirB, Vector3 axis ) {
		// Project A and B onto the plane orthogonal target axis
		dirA = dirA - Vector3.Project( dirA, axis );
		dirB = dirB - Vector3.Project( dirB, axis );
		
		// Find (positive) angle between A and B
		float angle = Vector3.Angle( dirA, dirB );
		
		// Return angle multiplied by the sign of the rotation around the axis
		return angle * ( Vector3.Dot( axis, Vector3.Cross( dirA, dirB ) ) < 0 ? -1 : 1 );
	}
}
