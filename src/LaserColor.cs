using UnityEngine;

public class LaserColor : MonoBehaviour {

	public Texture Green;
	public Texture Yellow;
	public Texture Red;

	Renderer rendere;

	void Awake(){
		rendere = GetComponent<Renderer>();
	}

	public void SetColor (LaserParams.ColorType colorType){
		switch (colorType) {
		case LaserParams.ColorType.Green:
			rendere.material.mainTexture = Green;
			break;
		case LaserParams.ColorType.Yellow:
			rendere.material.mainTexture = Yellow;
			break;
		case LaserParams.ColorType.Red:
			rendere.material.mainTexture = Red;
			break;
		}
	}
}
