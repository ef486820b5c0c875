/*
 * Shows one armor part and one attack-speed part of the tank model, picked by that tank's saved
 * levels; enabling calls upTank, and selectTank calls it after upgrades.
 */
using UnityEngine;

public class tankeLeve : MonoBehaviour {

	public GameObject[] dz;
	public GameObject[] sp;
	public int tanke_Type;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void OnEnable()
	{
		upTank();
	}

	public void upTank()
	{
		foreach(GameObject go in dz)
		{
			go.SetActive(false);
		}
		foreach(GameObject go in sp)
		{
			go.SetActive(false);
		}
		// Levels run from 0 to 3, so dz and sp each need four parts.
		dz[ UIManager.playerAttribute[tanke_Type].ArmorLevel].SetActive(true);
		sp[UIManager.playerAttribute[tanke_Type].attackSpeedLevel].SetActive(true);
	}


}
