/*
 * Shows a loading screen while scene index 1 loads asynchronously, stretching LoadBar with
 * progress and swapping loadEnter[0] for loadEnter[1] once it is done.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour 
{
	public Transform[] loadEnter;
	public Transform LoadBar;
	AsyncOperation async = null;
	
	void Start () 
	{	
		loadEnter[1].localScale = new Vector3(0,0,0);
		loadEnter[0].localScale = new Vector3(1,1,1);
		StartCoroutine(Load());
	}
	IEnumerator Load()
	{
 		async = Application.LoadLevelAsync(1);
 		yield return async;
 		//成功关闭加载界面，进入主界面
 		loadEnter[0].localScale = new Vector3(0,0,0);
		loadEnter[1].localScale = new Vector3(1,1,1);
	}
    void OnDestroy() 
    {
        async = null;
    }
	void Update() 
	{
		// Width is progress times 502, so half done gives 251.
		LoadBar.localScale = new Vector3(async.progress * 502f,41f,0);
	}

}
