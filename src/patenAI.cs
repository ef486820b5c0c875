/*
 * Steers a partner toward PlayerManager.ptTargetTransform using five sensor flags. Each Update
 * calls ChangeDirection to pick a mode in the static ptMovement from the flags and partner's
 * distance fields. It then turns toward the target about the Y axis and moves forward at
 * partner.moveSpeed. The flags are cleared every five seconds while enabled, and again on disable.
 * Its own trigger handlers write flags on the parents of sensor colliders that enter or leave it,
 * for sensors named front, left, right, leftfront and rightfront.
 */
using UnityEngine;

public class patenAI : MonoBehaviour {
	public Friender partner;
	public bool[] direction=new bool[5];//记录前、左、右、左前、右前

	/// <summary>
	/// Static, so every patenAI instance shares one value, and each one overwrites it in
	/// ChangeDirection.
	/// </summary>
	public static string ptMovement;//当前寻路状态，FM前进到目标点，LF或RF，向前面的两个方向寻路

	public Transform[] target;

	private Transform _thisTransform;
	public Collider[] c;
	// Use this for initialization
	void Start () {
		_thisTransform=transform;
		// Collects colliders on layer 15 within radius 15, only once at Start; 1<<15 is the bit
		// for that layer in the mask.
		c=Physics.OverlapSphere(_thisTransform.position, 15,1<<15);
		ptMovement="FM";
	}
	
	// Update is called once per frame
	void Update () {
		if (UIManager.gameState != UIManager.GameState.run)
		{
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// once.
			Destroy(gameObject);
		}
		ChangeDirection();
		// All three modes compute the same rotation toward the target and the same forward move;
		// only FM checks the target for null first.
		switch(ptMovement){
		case "FM":
			if(PlayerManager.ptTargetTransform != null)
			{
				Quaternion newRotation = Quaternion.LookRotation(PlayerManager.ptTargetTransform.position- _thisTransform.position);
				// Keeps only the yaw of the look rotation, so the body stays upright. Slerp with
				// deltaTime*2 closes a fraction of the remaining angle each frame.
				_thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation,Quaternion.Euler(0,newRotation.eulerAngles.y,0),Time.deltaTime*2);  
				_thisTransform.Translate(Vector3.forward*Time.deltaTime*partner.moveSpeed);
			}
			break;
		case "LF":
			Quaternion left = Quaternion.LookRotation(PlayerManager.ptTargetTransform.position- _thisTransform.position);
			_thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation,Quaternion.Euler(0,left.eulerAngles.y,0),Time.deltaTime*2);
			_thisTransform.Translate(Vector3.forward*Time.deltaTime*partner.moveSpeed);
			break;
		case "RF":
			Quaternion right = Quaternion.LookRotation(PlayerManager.ptTargetTransform.position- _thisTransform.position);
			_thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation,Quaternion.Euler(0,right.eulerAngles.y,0),Time.deltaTime*2);
			_thisTransform.Translate(Vector3.forward*Time.deltaTime*partner.moveSpeed);
			break;
		}
	}
	void OnEnable() {
		// Runs at once and then every 5 seconds, so a flag that is not set again is cleared within
		// 5 seconds.
		InvokeRepeating("ResetDirection", 0, 5.0f);
	}
	void OnDisable() {
		// Stops the repeat, then clears the flags so that a re-enabled object starts with none
		// set.
		CancelInvoke("ResetDirection");
		ResetDirection();
	}
	void ResetDirection(){
		for (int i = 0; i < direction.Length; i++) {
			direction[i]=false;
		}
	}
	void ChangeDirection(){
		// The distance check beats every sensor: at or within stopDistance the mode is LF.
		// Otherwise flags are tested in order front, left, right, left-front, right-front. For
		// example, front and left set with right and right-front clear gives RF. When nothing
		// matches, ptMovement keeps its previous value.
		if(partner.playDics<=partner.stopDistance){
			ptMovement="LF";
		}else if(direction[0]){
			// With front blocked, LF is preferred if left and left-front are clear, then RF if
			// right and right-front are clear, else LF.
			if(!direction[3]&&!direction[1]){//左边与左前无
				ptMovement="LF";
			}else if(!direction[4]&&!direction[2]){//右边与右前无
				ptMovement="RF";
			}else{
				ptMovement="LF";//寻找左边
			}
		}
		else if(direction[1]){
			ptMovement="RF";
		}
		else if(direction[2]){
			ptMovement="LF";
		}else if(direction[3]){
			ptMovement="RF";
		}else if(direction[4]){
			ptMovement="LF";
		}
	}
	
	
	void OnTriggerEnter(Collider other) {
		// Matches the other collider's name, then its tag picks the component on its parent: Enemy
		// or Hum use npc_ai, and any other tag uses patenAI. Names map to slots front 0, left 1,
		// right 2, leftfront 3, rightfront 4.
		switch(other.gameObject.name){
		case "front":
			if(other.gameObject.tag=="Enemy"){
				other.transform.parent.GetComponent<npc_ai>().direction[0]=true;
			}else if(other.gameObject.tag=="Hum"){
				other.transform.parent.GetComponent<npc_ai>().direction[0]=true;
			}else{
				other.transform.parent.GetComponent<patenAI>().direction[0]=true;
			}
			break;
		case "left":
			if(other.gameObject.tag=="Enemy"){
				other.transform.parent.GetComponent<npc_ai>().direction[1]=true;
			}else if(other.gameObject.tag=="Hum"){
				other.transform.parent.GetComponent<npc_ai>().direction[1]=true;
			}else{
				other.transform.parent.GetComponent<patenAI>().direction[1]=true;
			}
			break;
		case "right":
			if(other.gameObject.tag=="Enemy"){
				other.transform.parent.GetComponent<npc_ai>().direction[2]=true;
			}else if(other.gameObject.tag=="Hum"){
				other.transform.parent.GetComponent<npc_ai>().direction[2]=true;
			}else{
				other.transform.parent.GetComponent<patenAI>().direction[2]=true;
			}
			break;
		case "leftfront":
			if(other.gameObject.tag=="Enemy"){
				other.transform.parent.GetComponent<npc_ai>().direction[3]=true;
			}else if(other.gameObject.tag=="Hum"){
				other.transform.parent.GetComponent<npc_ai>().direction[3]=true;
			}else{
				other.transform.parent.GetComponent<patenAI>().direction[3]=true;
			}
			break;
		case "rightfront":
			if(other.gameObject.tag=="Enemy"){
				other.transform.parent.GetComponent<npc_ai>().direction[4]=true;
			}else if(other.gameObject.tag=="Hum"){
				other.transform.parent.GetComponent<npc_ai>().direction[4]=true;
			}else{
				other.transform.parent.GetComponent<patenAI>().direction[4]=true;
			}
			break;
		// Colliders with any other name are ignored.
		default:
			break;
		}
		
	}
	
	/// <summary>
	/// Clears the slot that OnTriggerEnter set for the same name and tag.
	/// </summary>
	void OnTriggerExit(Collider other) {
		switch(other.gameObject.name){
		case "front":
			if(other.gameObject.tag=="Enemy"){
				other.transform.parent.GetComponent<npc_ai>().direction[0]=false;
			}else if(other.gameObject.tag=="Hum"){
				other.transform.parent.GetComponent<npc_ai>().direction[0]=false;
			}else{
				other.transform.parent.GetComponent<patenAI>().direction[0]=false;
			}
			break;
		case "left":
			if(other.gameObject.tag=="Enemy"){
				other.transform.parent.GetComponent<npc_ai>().direction[1]=false;
			}else if(other.gameObject.tag=="Hum"){
				other.transform.parent.GetComponent<npc_ai>().direction[1]=false;
			}else{
				other.transform.parent.GetComponent<patenAI>().direction[1]=false;
			}
			break;
		case "right":
			if(other.gameObject.tag=="Enemy"){
				other.transform.parent.GetComponent<npc_ai>().direction[2]=false;
			}else if(other.gameObject.tag=="Hum"){
				other.transform.parent.GetComponent<npc_ai>().direction[2]=false;
			}else{
				other.transform.parent.GetComponent<patenAI>().direction[2]=false;
			}
			break;
		case "leftfront":
			if(other.gameObject.tag=="Enemy"){
				other.transform.parent.GetComponent<npc_ai>().direction[3]=false;
			}else if(other.gameObject.tag=="Hum"){
				other.transform.parent.GetComponent<npc_ai>().direction[3]=false;
			}else{
				other.transform.parent.GetComponent<patenAI>().direction[3]=false;
			}
			break;
		case "rightfront":
			if(other.gameObject.tag=="Enemy"){
				other.transform.parent.GetComponent<npc_ai>().direction[4]=false;
			}else if(other.gameObject.tag=="Hum"){
				other.transform.parent.GetComponent<npc_ai>().direction[4]=false;
			}else{
				other.transform.parent.GetComponent<patenAI>().direction[4]=false;
			}
			break;
		default:
			break;
		}
	}
}
