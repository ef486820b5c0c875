using UnityEngine;

/// <summary>
/// Empty behaviour with no logic yet.
/// </summary>
public class gamefail : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
