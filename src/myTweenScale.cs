using UnityEngine;

/// <summary>
/// Pop-in effect: on enable the object shrinks to zero and then eases back to its earlier scale.
/// </summary>
public class myTweenScale : MonoBehaviour {

	private float targetScale;


	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Moves a sixth of the remaining gap per second of frame time, so it approaches the target
		// scale without overshoot.
		transform.localScale = Vector3.Lerp(transform.localScale, 
		                                    new Vector3(targetScale, targetScale, targetScale), 
		                                    Time.deltaTime*6);
	}

	void OnEnable()
	{
		// Records the target once, before the first zeroing, so a re-enable partway through keeps
		// the full scale; it relies on the x scale being uniform.
		if (targetScale == 0)
			targetScale = transform.localScale.x;
		
		transform.localScale =  Vector3.zero;
	}
}
