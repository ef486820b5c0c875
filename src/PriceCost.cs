using UnityEngine;

public class PriceCost : MonoBehaviour 
{
	public UILabel l;
	// Use this for initialization
	void Start () 
	{
		// The price is read once at Start from the static page; pages 0 and other values leave the
		// label unchanged.
		switch(SelectTanks.currentTankPage)
		{
			case 1:
				l.text = "cost\n2000$?";
			break;
			case 2:
				l.text = "cost\n4000$?";
			break;
			case 3:
				l.text = "cost\n8000$?";
			break;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
}
