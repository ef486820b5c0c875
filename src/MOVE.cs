using UnityEngine;

public class MOVE : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
	float t;
    void Update()
    {
		t += Time.deltaTime;
        // Ten units per second along local right, independent of frame rate.
        transform.Translate(Vector3.right * 10*Time.deltaTime);
    }
}
