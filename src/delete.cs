using UnityEngine;

/// <summary>
/// Clears all saved PlayerPrefs data as soon as this object loads and again at Start.
/// </summary>
public class delete : MonoBehaviour {

	
	void Awake()
    {
        PlayerPrefs.DeleteAll();
    }

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.DeleteAll();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
