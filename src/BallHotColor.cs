/*
 * Tints a ball mesh from white toward red as hot time grows by lowering its material's green and
 * blue channels together.
 */
using UnityEngine;

public class BallHotColor : MonoBehaviour
{
	public const float HOT_FAIL_TIME = 4.5f;
	private Material material;
	private Color color = Color.white;
	/// <summary>
	/// Starts at 255 to match the white color set in initialize.
	/// </summary>
	private int colorOld = 255;

	public static BallHotColor getBallHotColor(GameObject ballMeshGO)
	{
		BallHotColor ballHotColor = ballMeshGO.AddComponent<BallHotColor>();
		ballHotColor.initialize();
		return ballHotColor;
	}

	public void initialize()
	{
		material = gameObject.GetComponent<Renderer>().material;
		material.SetColor("_Color", color);
	}

	public void setHotTime(float value)
	{
		// value 0 gives 255 (white), 2.25 gives 127, and 4.5 gives 0. The material is updated only
		// when this integer level changes.
		int channelValue = (int)(255f * (HOT_FAIL_TIME - value) / HOT_FAIL_TIME);
		if (channelValue != colorOld)
		{
			color.g = channelValue / 255f;
			color.b = channelValue / 255f;
			material.SetColor("_Color", color);
		}
		colorOld = channelValue;
	}
}
