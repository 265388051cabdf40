/*
 * Each getter instantiates a fresh copy of a base material loaded through ResourcesBase. Changes
 * such as the _Color set by the two colour variants therefore affect only the returned copy, not
 * the shared asset.
 */
using UnityEngine;

public class MaterialBase : MonoBehaviour
{
	public static Material getMobileDiffuse()
	{
		return Instantiate(ResourcesBase.load("Materials/Base/MobileDiffuse")) as Material;
	}

	public static Material getMobileUnlit()
	{
		return Instantiate(ResourcesBase.load("Materials/Base/MobileUnlit")) as Material;
	}

	public static Material getMobileAlphaBlended()
	{
		return Instantiate(ResourcesBase.load("Materials/Base/MobileAlphaBlended")) as Material;
	}

	public static Material getTransparentDiffuse(Color color)
	{
		Material material = Instantiate(ResourcesBase.load("Materials/Base/TransparentDiffuse")) as Material;
		// The loaded shader must expose a "_Color" property for this tint to apply.
		material.SetColor("_Color", color);
		return material;
	}

	public static Material getMobileUnlitTransparent(Color color)
	{
		Material material = Instantiate(ResourcesBase.load("Materials/Base/MobileUnlitTransparent")) as Material;
		material.SetColor("_Color", color);
		return material;
	}
}
