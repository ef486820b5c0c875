/*
 * Idle object that starts chasing player.playTransform at 30 units per second, turning on yaw
 * only, once a "PC"-tagged collider enters its trigger. It then widens its sphere trigger to
 * radius 20, and a second PC contact increments PlayerManager.saveNum and destroys it.
 */
using UnityEngine;

public class Hum : MonoBehaviour {

    bool isRun;
	
	void Start () {
        isRun=false;
	}
	
	void Update () {
        if(!isRun)
        return;
        Quaternion rotat;
        rotat=Quaternion.LookRotation(player.playTransform.position-transform.position);
        transform.rotation=Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,rotat.eulerAngles.y,0),Time.deltaTime*4);
        transform.Translate(Vector3.forward*Time.deltaTime*30);
	}
    
    void OnTriggerEnter(Collider other)
    {
        if(other.tag.CompareTo("PC")==0)
        {
            if(!isRun)
            {
                isRun=true;
                // The larger radius makes the second, collecting contact happen from 20 units
                // away.
                gameObject.GetComponent<SphereCollider>().radius=20;
            }
            else
            {
                PlayerManager.saveNum++;
                Destroy(gameObject);
            }
           
        }
    }
}
