/*
 * Colours a teleport on Awake from TeleportParams.colorType on the same object: the green, yellow
 * or red texture goes on all three circle renderers, the matching sprite goes on Center, and the
 * particles get a start gradient of that colour fading from opaque to transparent. A colorType
 * outside these three cases leaves everything as set up in the scene.
 */
using UnityEngine;

public class TeleportColor : MonoBehaviour
{
	public Texture greenTexture;
	public Texture yellowTexture;
	public Texture redTexture;

	public Sprite greenSprite;
	public Sprite yellowSprite;
	public Sprite redSprite;

	public MeshRenderer Circle1;
	public MeshRenderer Circle2;
	public MeshRenderer Circle3;

	public ParticleSystem Particles;
	public SpriteRenderer Center;

	void Awake()
	{
		// Awake reads TeleportParams from this GameObject, so that component must be present when
		// it wakes or the property access throws.
		switch (this.GetComponent<TeleportParams>().colorType)
		{
		case TeleportParams.ColorType.Green:
			setGreenColor();
			break;
		case TeleportParams.ColorType.Yellow:
			setYellowColor();
			break;
		case TeleportParams.ColorType.Red:
			setRedColor();
			break;
		}
	}

	private void setGreenColor()
	{
		Color particlesColor = Color.green;
		
		// Renderer.material gives each circle its own material instance, so retexturing one
		// teleport leaves others that share the material unchanged.
		Circle1.material.mainTexture = greenTexture;
		Circle2.material.mainTexture = greenTexture;
		Circle3.material.mainTexture = greenTexture;
		
		setParticlesColor(particlesColor);
		
		Center.sprite = greenSprite;
	}
	
	private void setYellowColor()
	{
		Color particlesColor = Color.yellow;
		
		Circle1.material.mainTexture = yellowTexture;
		Circle2.material.mainTexture = yellowTexture;
		Circle3.material.mainTexture = yellowTexture;
		
		setParticlesColor(particlesColor);
		
		Center.sprite = yellowSprite;
	}
	
	private void setRedColor()
	{
		Color particlesColor = Color.red;
		
		Circle1.material.mainTexture = redTexture;
		Circle2.material.mainTexture = redTexture;
		Circle3.material.mainTexture = redTexture;
		
		setParticlesColor(particlesColor);
		
		Center.sprite = redSprite;
	}
	
	private void setParticlesColor(Color color)
	{
		Gradient gradient = new Gradient();
		
		// A single colour key holds the colour across the whole gradient, while two alpha keys
		// fade alpha from 1 at time 0 to 0 at time 1.
		GradientColorKey[] colorKey = new GradientColorKey[1];
		GradientAlphaKey[] alphaKey = new GradientAlphaKey[2];
		colorKey[0].color = color;
		colorKey[0].time = 0.0F;
		alphaKey[0].alpha = 1.0F;
		alphaKey[0].time = 0.0F;
		alphaKey[1].alpha = 0.0F;
		alphaKey[1].time = 1.0F;
		gradient.SetKeys(colorKey,alphaKey);
		
		// MainModule is a struct that writes straight through to the particle system, so setting
		// startColor on this local copy takes effect.
		ParticleSystem.MainModule particlesMainModule = Particles.main;
		
		particlesMainModule.startColor = gradient;
	}
}
