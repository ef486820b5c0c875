/*
 * Stores a tank's upgrade levels and the per-level stat tables they can index, marked serializable
 * so the fields can be saved.
 */
using UnityEngine;
using System.Xml.Serialization;
//存档道具
[System.Serializable]//序列化

public class PlayerAttribute{
	public int weaponsLevel;//武器等级
	public int ArmorLevel;//装甲等级
	public int moveSpeedLevel;//行走速度等级(履带 )
	public int attackSpeedLevel;//攻击速度等级
	public int turretSpeedLevel;//炮塔转向速度等级

	public int propsAdsorptionLevel;//道具吸附力

	/// <summary>
	/// This and every table below hold eleven values, so valid indices run from 0 to 10.
	/// </summary>
	public float[] propsAdsorptionDis =new  float[]{0.0f,5f,10f,16f,22f,28f,34f,40f,46f,52f,60f};

	//基础坦克属性
	public float[] walkingSpeed = new float[] {80,100,120,150,50,100,100,100,100,100,100};
	public float[] turretSpeed = new float[]{3.5f,4.0f,4.5f,5,5.5f,6.0f,6.5f,7.0f,7.5f,8.0f, 10f};
	public float[] armorPercentage = new float[]{0,0.05f,0.1f,0.15f,0.2f,0.25f,0.3f,0.35f,0.40f,0.45f,0.5f};
	public float[] weaponsPercentage = new float[]{0,0.05f,0.1f,0.15f,0.2f,0.3f,0.4f,0.5f,0.6f,0.7f,0.8f};
	/// <summary>
	/// Values shrink as the index grows, from 0.25 at 0 to 0.10 at 10.
	/// </summary>
	public float[] attackSpeed= new float[]{0.25f,0.24f,0.23f,0.22f,0.21f,0.2f,0.19f,0.17f,0.15f,0.13f,0.10f};
}
