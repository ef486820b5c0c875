/*
 * Places a UI effect in the NGUI layer. When type is empty, it re-projects createPos each frame
 * from the main camera to the UI camera, keeping the effect over that 3D point.
 */
using UnityEngine;

public class SpecialEffect : MonoBehaviour 
{
    //坐标点
    public Vector3 createPos;
    //boss来袭精灵
    public UISprite warnSprite;
    //uigui界面的坐标
    Vector3 screenPos;
    public string type;
    private Transform _thisTransform;
    private float time;

  
	void Start () 
	{
        _thisTransform = this.transform;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (type == "warn")
        {

        }
        else if (type == string.Empty) //空  显示道具产生的文字效果
        {
            //第一步将3d世界坐标转换为屏幕坐标
            Vector3 screenPos = Camera.main.WorldToScreenPoint(createPos);
            //第二部将屏幕坐标转换世界坐标
            Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
            transform.position = new Vector3(worldPos.x, worldPos.y, 0);
        }
        
	}

    void DestroyThis()
    {
        // Destroys the object outright rather than returning it to ObjectBuffer.
        DestroyObject(gameObject);
    }
}
