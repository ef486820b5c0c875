/*
 * Picks one random cell of a 3 by 3 texture atlas, then fades the material's alpha from 1 to 0
 * over ten seconds and hands the object back to ObjectBuffer. OnEnable resets alpha so a reused
 * object fades again, but it keeps the cell chosen in Start.
 */
using UnityEngine;

public class TexAnima : MonoBehaviour {

	int _currentIndex;
	float alpha; 
	// Use this for initialization
	void Start () {
		_currentIndex = Random.Range(0,9);
		Vector2 tileSize = new Vector2(0.33f, 0.33f);
		int tileX = _currentIndex % 3;
		int tileY = _currentIndex / 3;
		// Row 0 is at the top of the texture, so y is flipped. Index 5 gives column 2 and row 1,
		// which is an offset of (0.66, 0.34).
		Vector2 newTexOffset = new Vector2(tileX * tileSize.x, 1.0f - tileSize.y - (tileY * tileSize.y));
		renderer.material.SetTextureOffset("_MainTex", newTexOffset);
		renderer.material.SetTextureScale("_MainTex", tileSize);
	}

    private void OnEnable()
    {
		alpha = 1.0f;
    }
	
	// Update is called once per frame
	void Update () {
		alpha -= Time.deltaTime*0.1f;
		if(alpha <=0){
			alpha=0;
            DestroyThis();
		}

		renderer.material.color=new Color(1.0f,1.0f,1.0f,alpha);
    }

    void DestroyThis()
    {
        ObjectBuffer.DestroyBufferObject(this.gameObject);
    }
}
