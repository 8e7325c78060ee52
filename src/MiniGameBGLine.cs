/*
 * Scrolls a line's texture to the left at a random speed. Once the offset passes -1, it waits
 * resetTime seconds and then jumps back to 1.
 */
using UnityEngine;

public class MiniGameBGLine : MonoBehaviour {
	private Vector2 offset;
	private Material material;
	float scrollSpeed;

	public float resetTime;
	float counter;

	// Use this for initialization
	void Start () {
		material = renderer.material;
		
		offset = new Vector2(Random.Range(1f,2f),0f);
		
		renderer.sortingLayerName = "MiniGame";

		scrollSpeed = Random.Range(3.5f,5.5f);

		Color color = Color.white;
		
		MeshFilter mFilter = GetComponent<MeshFilter>();
        
        Color[] newColors = new Color[mFilter.mesh.uv.Length];
        
        for (int x = 0; x < mFilter.mesh.uv.Length; x++)
        {
            // Alpha grows with the distance of y+1 from zero, capped at 5; at local y 1.5 it is
            // 2.5/5*0.25=0.125.
            newColors[x] = new Color(color.r, color.g, color.b, Mathf.Abs(Mathf.Clamp(transform.localPosition.y+1, -5, 5) / 5f) * 0.25f);
        }

         mFilter.mesh.colors = newColors;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The texture moves two thirds of scrollSpeed units per second.
		offset -= new Vector2(scrollSpeed/1.5f,0)*Time.deltaTime;

		material.mainTextureOffset = offset;

		if (offset.x < -1) {
			counter += Time.deltaTime;
			if(counter >= resetTime){
				counter = 0;
				offset = new Vector2(1f,0f);
			}
		}
	}
}
