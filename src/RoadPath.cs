using UnityEngine;
[System.Serializable]
public class Road
{
    public Transform[] roadPath;
}

public class RoadPath : MonoBehaviour {
    public Road[] Path;
   
    public static RoadPath myRoad;
// Use this for initialization
	void Start ()
    {
        // Set in Start, so it stays null until the first RoadPath runs Start. The last one to
        // start wins.
        myRoad = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
