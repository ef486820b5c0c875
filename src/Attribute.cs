/*
 * Serializable bundle pairing a bullet index with per-gun spawn points, tweens and muzzle flashes.
 */
using UnityEngine;

#region juli
[System.Serializable]
public class Attribute
{
	public int bulletIndex;
	public Transform[] bulletPos;
	public TweenPosition[] gunTP;
	public MuzzleFlashAnimate[] muzzle;
	
}
#endregion
