using UnityEngine;

public class SoundManager : MonoBehaviour {

	// Use this for initialization
	void Awake () 
    {
        // Volume is read once in Awake; later changes to MusicVulome are not applied here.
        audio.volume = UIManager.MusicVulome;
	}
	
}
