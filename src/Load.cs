/*
 * Loading screen that widens a bar by 500 units per second and, after 2.3 seconds, loads build
 * index 4 plus the chosen map.
 */
using UnityEngine;

public class Load : MonoBehaviour {
	// Use this for initialization
    public UISprite loadSlide;
    private float barWidth;
	void Start () {
        Invoke("Loads", 2.3f);
	}

    private void Loads()
    {
        Application.LoadLevel(4 + UIManager.currentmap);
    }


    void Update()
    {
        barWidth+=500*Time.deltaTime;
        loadSlide.SetDimensions((int)barWidth, 20);
    }

}
