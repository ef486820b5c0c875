/*
 * On a screen 1024 pixels wide, stretches the object's x scale to 1.024.
 */
using UnityEngine;

public class UIadust : MonoBehaviour {
	// Use this for initialization
	void Start () {
	if(Screen.width==1024){
		transform.localScale= new Vector3(1.024f,transform.localScale.y,transform.localScale.z);
		}
	}
	
}
