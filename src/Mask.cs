/*
 * Fades the mask sprite from opaque to transparent over frames.
 */
using UnityEngine;

public class Mask : MonoBehaviour {
	public UISprite mask;
	private float _alpha = 1f;

	void Update () {
		// Per-frame step, so fading takes about 100 frames.
		_alpha -= 0.01f;
		if(_alpha <= 0f) {
			_alpha = 0f;
		}
		mask.alpha = _alpha;

	}

}
