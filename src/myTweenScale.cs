using UnityEngine;

/// <summary>
/// Pop-in effect: on enable the object shrinks to zero and then eases back to its earlier scale.
/// </summary>
public class myTweenScale : MonoBehaviour {

	private float float_scale;


	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// Moves a sixth of the remaining gap per second of frame time, so it approaches the target
		// scale without overshoot.
		transform.localScale = Vector3.Lerp(transform.localScale, 
		                                    new Vector3(float_scale, float_scale, float_scale), 
		                                    Time.deltaTime*6);
	}

	void OnEnable()
	{
		// Records the target once, before the first zeroing, so a re-enable partway through keeps
		// the full scale; it relies on the x scale being uniform.
		if (float_scale == 0)
			float_scale = transform.localScale.x;
		
		transform.localScale =  Vector3.zero;
	}
}
