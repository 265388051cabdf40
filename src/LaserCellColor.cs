/*
 * Swaps the renderer's texture for the given laser color; accessing material gives this renderer
 * its own copy, so other objects are not recolored, and any other value leaves the texture
 * unchanged.
 */
using UnityEngine;

public class LaserCellColor : MonoBehaviour {
	
	public Texture Green;
	public Texture Yellow;
	public Texture Red;
	
	Renderer targetRenderer;
	
	void Awake(){
		targetRenderer = GetComponent<Renderer>();
	}
	
	public void SetColor (LaserParams.ColorType colorType){
		switch (colorType) {
		case LaserParams.ColorType.Green:
			targetRenderer.material.mainTexture = Green;
			break;
		case LaserParams.ColorType.Yellow:
			targetRenderer.material.mainTexture = Yellow;
			break;
		case LaserParams.ColorType.Red:
			targetRenderer.material.mainTexture = Red;
			break;
		}
	}
}
