using UnityEngine;

/// <summary>
/// Orthographic camera looking down on the UI planes of one group (see UIGroups). The touch
/// buttons lie below it, 100 world pixels to a unit, and it sees the whole screen in world units.
/// </summary>
public class UICamera : MonoBehaviour
{
	public static string uiCameraName = "UICamera";

	/// <summary>
	/// Height of the camera over the group; the touch buttons lie at 70 and 80.
	/// </summary>
	private const float CAMERA_HEIGHT = 100f;

	private Camera uiCamera;

	public static UICamera getUICamera()
	{
		GameObject cameraGO = new GameObject(uiCameraName);
		cameraGO.layer = UIBase.getUILayer();
		UICamera newUICamera = cameraGO.AddComponent<UICamera>();
		newUICamera.initialize();
		return newUICamera;
	}

	private void initialize()
	{
		uiCamera = gameObject.AddComponent<Camera>();
		uiCamera.orthographic = true;
		uiCamera.orthographicSize = DeviceResolution.getScreenInWorld().y / 2f;
		transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		showUIGroup(UIGroupType.Base);
	}

	public Camera getCamera()
	{
		return uiCamera;
	}

	public void showUIGroup(UIGroupType type)
	{
		transform.position = UIGroups.getUIGroupPosition(type) + new Vector3(0f, CAMERA_HEIGHT, 0f);
	}
}
