/*
 * At start, turns on the tip label that matches the type string; a type that matches nothing shows
 * no label.
 */
using UnityEngine;

public class UnlockTip : MonoBehaviour {
	public UILabel[] tipLabel;
	public string type;

	void Start () {
		// UnlockTank, GetGold, LackGold0 and LackGold1 use indices 0 to 3, so tipLabel needs four
		// entries.
		if (type == "UnlockTank") {
			tipLabel[0].enabled = true;
		} else if (type == "GetGold") {
			tipLabel[1].enabled = true;
		} else if (type == "LackGold0") {
			tipLabel[2].enabled = true;
		} else if (type == "LackGold1") {
			tipLabel[3].enabled = true;
		}	
	}
}
