/*
 * Shows one of four tank pages, 0 to 3, stored in the static currentTankPage so the page survives
 * between scene loads and PriceCost can read it. SelectTank moves the page with clamping and
 * ChangeTank redraws arrows, page dots and tank picture; Start redraws once so the UI matches the
 * stored page.
 */
using UnityEngine;

public class SelectTanks : MonoBehaviour 
{
	public BoxCollider[] tankPageCollider;
	public UISprite[] tankPageSprite;
	public UISprite[] tankPage;
	public UISprite[] PCTank;
	public BoxCollider enterBox;
	public UISprite[] enterSprite;
	public GameObject[] lockLabel;
	public static int currentTankPage;
	
	// Use this for initialization
	void Start() 
	{
		ChangeTank();

	}
	
	/// <summary>
	/// 改变坦克选择页面
	/// </summary>
	void ChangeTank()
	{
		//最后一页，隐藏右滑箭头
		if(currentTankPage == 3)
		{
			// At an end the arrow's collider is disabled and its sprite faded to 30% alpha.
			tankPageCollider[1].enabled = false;
			tankPageSprite[1].color = new Color(1,1,1,0.3f);
		}
		else
		{
			tankPageCollider[1].enabled = true;
			tankPageSprite[1].color = new Color(1,1,1,1);
		}
		
		//第一页，隐藏左滑箭头
		if(currentTankPage == 0)
		{
			tankPageCollider[0].enabled = false;
			tankPageSprite[0].color = new Color(1,1,1,0.3f);
		}
		else
		{
			tankPageCollider[0].enabled = true;
			tankPageSprite[0].color = new Color(1,1,1,1);
		}
		
		//改变坦克选择页码
		for(int i=0;i<tankPage.Length;i++)
		{
			if(i == currentTankPage)
			{
				tankPage[i].spriteName = "UI_PageNumber02";
			}
			else
			{
				tankPage[i].spriteName = "UI_PageNumber01";
			}
		}
		
		//改变要购买的坦克的信息
		if(currentTankPage == 0)
		{
			// Pages 0 and 1 show their tank in PCTank[0], pages 2 and 3 in PCTank[1], hiding the
			// other by alpha.
			PCTank[0].spriteName = "UI_PCTank01";
            PCTank[0].alpha = 1;
            PCTank[1].alpha = 0;
		}
		else if(currentTankPage == 1)
		{
			PCTank[0].spriteName = "UI_PCTank02";
            PCTank[0].alpha = 1;
            PCTank[1].alpha = 0;
		}
		else if(currentTankPage == 2)
		{
			PCTank[1].spriteName = "UI_PCTank03";
            PCTank[1].alpha = 1;
            PCTank[0].alpha = 0;
		}
		else
		{
			// Reached for page 3 and any value outside 0 to 2.
			PCTank[1].spriteName ="UI_PCTank04";
            PCTank[1].alpha = 1;
            PCTank[0].alpha = 0;
		}
	}
	
	/// <summary>
	///翻页按键
	/// </summary>
	/// <param name="obj">gameObject</param>
	void SelectTank(GameObject obj)
	{
		if(obj.name == "PageLeft")
		{
			if(currentTankPage > 0)
			{
				currentTankPage--;
			}
			
			ChangeTank();
		}
		else if(obj.name == "PageRight")
		{
			if(currentTankPage < 3)
			{
				currentTankPage++;
			}	
			
			ChangeTank();	
		}
	}
}
