/*
 * Places each UI group 100 units further along Z, scaled by the enum value of its type.
 */
using UnityEngine;


public class UIGroups : MonoBehaviour
{
	public static Vector3 getUIGroupPosition(UIGroupType type)
	{
		// A type whose enum value is 2 gives (0, 0, 200).
		return UIBase.getBasePosition() + (int)type * getUIGroupDelta();
	}
	
	public static Vector3 getUIGroupDelta()
	{
		return new Vector3(0.0f, 0.0f, 100.0f);
	}
}
