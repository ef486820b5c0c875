using UnityEngine;

/// <summary>
/// Scrolls the material's main texture vertically; u is not used.
/// </summary>
public class UVanimation : MonoBehaviour {
	public float t;
	public Material mat;
	public float u=-0.002f, v=-0.005f;
	public float scale = 1.0f;
	
	
	private Vector2 offset=new Vector2(0 , 0);
	
	void Update () {
		t+=Time.deltaTime;
		// Offset moves by v*scale per 1/60 s of the time passed since the last move; -0.005
		// gives -0.3 per second.
		if(t>0.01) {
			offset=new Vector2( offset.x,offset.y + (v*scale *t*60));
			mat.SetTextureOffset("_MainTex", offset);
		
			t=0;
		}
	}
}
