/*
 * Keeps one pool of pre-made, inactive copies per prefab and hands them out by pool index. Awake
 * sets the static instance and fills every pool, so the static methods work only after it has run.
 * InstantiateObject takes a free copy, places it and activates it. DestroyBufferObject deactivates
 * a pooled copy or destroys an overflow copy.
 */
using UnityEngine;

[System.Serializable]
public class Buffer
{
	public GameObject prefab;
	public int bufferSize;
	private GameObject[] objects;
	private int index;
	private GameObject obj;
	public void Init()
	{
		objects=new GameObject[bufferSize];
		for(int i=0;i<bufferSize;i++)
		{
			objects[i]=Object.Instantiate(prefab) as GameObject;
			objects[i].SetActive(false);
			objects[i].transform.parent=ObjectBuffer.objectBuffer.parent.transform;
		}
	}
	//调用一次子弹，index+=1。
	public GameObject GetGameObject()
	{
		// Checks at most bufferSize slots starting at index and wrapping around, and stops at the
		// first inactive one. For example, with size 4, index 3, slot 3 busy and slot 0 free, obj
		// becomes slot 0.
		for(int count=0;count<bufferSize;count++)
		{
			obj=objects[index];
			if(obj!=null&&!obj.activeSelf)
				break;
			index=(index+1)%bufferSize;
		}
		// When every slot is active, a fresh, unparented copy is made and named "CanDestroy", so
		// that DestroyBufferObject destroys it instead of keeping it.
		if(obj!=null&&obj.activeSelf)
		{
			obj=Object.Instantiate(prefab) as GameObject;
			obj.SetActive(false);
			obj.name="CanDestroy";
			return obj;
		}
		// Advances past the slot just handed out, so the next search starts after it.
		index=(index+1)%bufferSize;
		return obj;
	}
}

public class ObjectBuffer : MonoBehaviour
{
	//这是一个对象池，里面包含项目中所有预制体
	public static ObjectBuffer objectBuffer;
	public Buffer[] buffer;
	public Transform parent;
	void Awake()
	{
		objectBuffer=this;
		for(int i=0;i<buffer.Length;i++)
		{
			buffer[i].Init();
		}
	}
	public static GameObject InstantiateObject(int objectIndex,Vector3 pos,Quaternion mRotation)
	{
		GameObject obj=objectBuffer.buffer[objectIndex].GetGameObject();
		obj.transform.position=pos;
		obj.transform.rotation=mRotation;
		obj.SetActive(true);
		return obj;
	}
	public static void DestroyBufferObject(GameObject obj)
	{
		if(obj.name=="CanDestroy"){
			Destroy (obj);
		}else{
			obj.SetActive(false);
		}
	}
}
