/*
 * Map chooser over ten maps. It scales the selected map up, slides the strip so that map is
 * centred, and starts it when enough medals are held. OnEnable reads the saved medal count,
 * derives the starting map from it, lights one star per medal and places the strip directly.
 * Update then eases the current map toward scale 2, the previous map back to 1, and the strip
 * toward -1.25 times the index. nextMap and preMap set click, which blocks further presses until
 * the current map settles.
 */
using UnityEngine;
using System.Collections;

public class Map : MonoBehaviour {

    public GameObject[] mapButton;
    public GameObject moveMap;
    public  GameObject[] maps;
    public GameObject[] map_point;
    public int currentmap;
    public UILabel play_medal;
    public UILabel Mapmedal;
    public GameObject tips;
    private int beforeMap;
    private bool click;
    public GameObject[] stars;
	// Use this for initialization

    void Awake()
    {
       
    }

    void Start()
    {
        click=false;
    }

	void Update () {
        mapMoveScale();
	}

    void OnEnable()
    {
        UIManager.playMedal = PlayerPrefs.GetInt("playmedal");
        // Subtract the remainder, divide by three, then subtract one, clamped at zero. For
        // example, 7 medals give 6/3 - 1 = 1, and 2 medals give -1, which is clamped to 0.
        currentmap = (UIManager.playMedal - (UIManager.playMedal % 3)) / 3-1;
        if (currentmap < 0)
            currentmap = 0;
        foreach (var map in maps)
        {
            map.transform.localScale = Vector3.one;
        }
        // One star object per medal, so stars needs at least as many entries as the saved count.
        // The label assumes 30 in total.
        for (int i = 0; i < UIManager.playMedal;i++)
        {
            stars[i].SetActive(true);
        }
        play_medal.text = string.Empty +UIManager.playMedal+"/30";
        moveMap.transform.localPosition = new Vector3(-1.25f*currentmap, moveMap.transform.localPosition.y, 0);
        maps[currentmap].transform.localScale=new Vector3(2,2,2);
        map_point[currentmap].SetActive(true);
        if (currentmap == 0)
        {
            // A beforeMap of -1 tells mapMoveScale there is no previous map to shrink.
            beforeMap = -1;
            mapButton[0].SetActive(false);
            
        }
        else if (currentmap == 9)
        {
            beforeMap = 8;
            mapButton[1].SetActive(false);
        }
        else
        {
            mapButton[0].SetActive(true);
            mapButton[1].SetActive(true);
  
        }
    }

    public void nextMap()
    {
        if (click)
            return;
        click = true;

        // The old index is kept so that mapMoveScale can shrink it back to scale 1 while the new
        // map grows.
        beforeMap = currentmap;
        currentmap++;
        map_point[beforeMap].SetActive(false);
        map_point[currentmap].SetActive(true);
        if (currentmap == 9)
        {
            mapButton[1].SetActive(false);
        }
        else
        {
            mapButton[0].SetActive(true);
            mapButton[1].SetActive(true);

        }
    }

    public void preMap()
    {
        if (click)
            return;
        click = true;

        beforeMap = currentmap;
        currentmap--;
        map_point[beforeMap].SetActive(false);
        map_point[currentmap].SetActive(true);
        if (currentmap == 0)
        {
            mapButton[0].SetActive(false);
        }
        else
        {
            mapButton[1].SetActive(true);
            mapButton[1].SetActive(true);

        }
    }

    void mapMoveScale()
    {
      
        maps[currentmap].transform.localScale = Vector3.Lerp(maps[currentmap].transform.localScale, Vector3.one*2, Time.deltaTime * 4f);

        // Lerping by 4 × deltaTime approaches 2 without ever reaching it exactly, so this 0.1
        // threshold is what unlocks nextMap and preMap again.
        if (Mathf.Abs(maps[currentmap].transform.localScale.x - 2)<0.1f)
        {
            click=false;
        }
        if (beforeMap != -1)
        {
            maps[beforeMap].transform.localScale = Vector3.Lerp(maps[beforeMap].transform.localScale, Vector3.one, Time.deltaTime * 4f);
        }

        moveMap.transform.localPosition = Vector3.Lerp(moveMap.transform.localPosition, new Vector3(currentmap * -1.25f, moveMap.transform.localPosition.y,0), Time.deltaTime * 4f);
    }

    public void showTips()
    {
        tips.SetActive(true);
        // The medals needed are three per map index, the same test gameStart uses, so map 4 needs
        // 12.
        Mapmedal.text = string.Empty +currentmap*3;
        StartCoroutine(tipsdisapear());
    }

    public void gameStart()
    {
        // Presses are ignored while the tip is showing, so it stays up for its full 1.5 seconds.
        if (tips.activeSelf)
            return;
        if (UIManager.playMedal >= currentmap*3)
        {
            // The choice is stored in UIManager.currentmap, which Load uses to pick the scene
            // index, and also in PlayerPrefs.
            UIManager.currentmap = currentmap;
            PlayerPrefs.SetInt("currentMaps",currentmap);
            Application.LoadLevel("LoadUI");
        }

        else
        {
            showTips();
        }
    }

    public void back()
    {
        Application.LoadLevel("UI");
    }

    IEnumerator tipsdisapear()
    {
        yield return new WaitForSeconds(1.5f);
        tips.SetActive(false);
    }
}
