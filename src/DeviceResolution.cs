/*
 * Sizes the screen against a fixed port 900 units tall, using the ratio of the longer screen side
 * to the shorter. World sizes are those pixel sizes divided by 100.
 */
using UnityEngine;

public class DeviceResolution
{
	public static Vector2 portSize = new Vector2(1600, 900);

	public static Vector2 getScreenInWorld ()
	{
		return new Vector2 (getScreenAspectRatio () * portSize.y / 100f, portSize.y / 100f);
	}

	public static Vector2 getScreenInWorldPixels ()
	{
		return new Vector2 (getScreenAspectRatio () * portSize.y, portSize.y);
	}

	private static float getScreenAspectRatio ()
	{
		// The ratio is always at least 1, so portrait and landscape give the same result. For
		// 1920x1080 it is about 1.78, which gives 1600x900 pixels and 16x9 in world units.
		if (Screen.width > Screen.height) {
			return (float)Screen.width / Screen.height;
		} else {
			return (float)Screen.height / Screen.width;
		}
	}

	public static Vector3 getScreenLocalScale ()
	{
		return new Vector3 (getScreenAspectRatio () * portSize.y, 1, portSize.y);
	}


	public static Vector2 getBackgroundInWorldPixels (float textureAspectRatio)
	{
		Vector2 screenInWorld = getScreenInWorldPixels ();
		float textureWidth = portSize.y * textureAspectRatio;
		// The result is the wider of the screen and the texture at port height. A 2:1 texture
		// gives 1800 wide, wider than a 16:9 screen's 1600, so it gives 1800x900.
		if (screenInWorld.x > textureWidth) {
			return	screenInWorld;
		} else {
			return	new Vector2 (textureWidth, screenInWorld.y); 
		}
	}


}
