/*
 * Fixed base rotation, origin and layer number shared by UI placement code.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
	public static Quaternion getBaseRotation()
	{
		return Quaternion.Euler(0.0f, 180.0f, 0.0f);
	}
	
	public static Vector3 getBasePosition()
	{
		return new Vector3(0.0f, 0.0f, 0.0f);
	}
	
	public static int getUILayer()
	{
		// Layer 5 is Unity's built-in UI layer.
		return 5;
	}
}
