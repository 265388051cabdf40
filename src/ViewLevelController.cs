/*
 * Provides a free-look camera over the level. A pivot at the center of the level bounds holds a
 * camera placed at the max corner and aimed at the min corner. lookAt turns drag deltas into
 * rotation through SmoothLook. fadingCameraMove keeps turning with a decaying speed after release,
 * and stopLook ends a drag. The camera starts disabled until setCameraEnabled(true).
 */
using UnityEngine;
using System;

public class ViewLevelController : MonoBehaviour
{
	public const float sensitivityX = 20F;
	public const float sensitivityY = 20F;

	private Transform _cameraTransform;
	public SmoothLook smoothLook;
	private Transform _cameraParentTransform;

	private float deltaPositionXprev;
	private float deltaPositionZprev;

	private Vector3 positionCenter;

	private float lastFrameSpeedX;
	private float lastFrameSpeedZ;

	public static ViewLevelController getViewLevelController (Vector3 levelBorderMin, Vector3 levelBorderMax)
	{
		GameObject gameObject = new GameObject("ViewLevel");
		ViewLevelController viewLevelController = gameObject.AddComponent<ViewLevelController> ();
		viewLevelController.initialize (levelBorderMin, levelBorderMax);

		return viewLevelController;
	}

	private void initialize (Vector3 levelBorderMin, Vector3 levelBorderMax)
	{
		// Midpoint of the bounds: (0,0,0) and (10,4,20) give (5,2,10).
		positionCenter = (levelBorderMax + levelBorderMin) / 2;

		_cameraParentTransform = this.transform;
		_cameraParentTransform.position = positionCenter;
		_cameraParentTransform.LookAt (levelBorderMin);

		GameObject camera = Instantiate (ResourcesBase.load ("Prefabs/Camera/GameCamera") as GameObject, levelBorderMax, _cameraParentTransform.rotation);
		camera.name	= "ViewLevelCamera";
		_cameraTransform = camera.transform;
		//хотя бы так пока
		_cameraTransform.LookAt (levelBorderMin);
		// Setting parent keeps the camera's world pose, so the camera orbits the center as the
		// pivot turns.
		_cameraTransform.parent = _cameraParentTransform;
		_cameraTransform.GetComponent<Camera>().fieldOfView = 50;

		setCameraEnabled (false);

		// Sets the pivot's local rotation after parenting, and this value is what SmoothLook
		// stores as its original rotation.
		_cameraParentTransform.localRotation = new Quaternion (0, 0, 0, 0);

        // The same ±360 limit is passed for both axes.
        float rotationLimit = 360f;
        smoothLook = new SmoothLook();
		smoothLook.minimumX = -rotationLimit;
		smoothLook.maximumX = rotationLimit;
		smoothLook.minimumY = -rotationLimit;
		smoothLook.maximumY = rotationLimit;
		smoothLook.frameCounter = 10;
		smoothLook.originalRotation = _cameraParentTransform.localRotation;
	}

	/// <summary>
	/// Takes the drag delta accumulated since the press and uses only its change since the last
	/// call: X deltas 0.3 then 0.5 lower rotationX by (0.5-0.3)*20 = 4. The change is kept as the
	/// speed for fading.
	/// </summary>
	public void lookAt (float deltaPositionX, float deltaPositionZ)
	{
        //чувствительность
		smoothLook.rotationY -= (deltaPositionZ - deltaPositionZprev) * sensitivityY;
		lastFrameSpeedZ = deltaPositionZ - deltaPositionZprev;

		smoothLook.rotationX -= (deltaPositionX - deltaPositionXprev) * sensitivityX;
		lastFrameSpeedX = deltaPositionX - deltaPositionXprev;

		deltaPositionZprev = deltaPositionZ;
		deltaPositionXprev = deltaPositionX;

		_cameraParentTransform.localRotation = smoothLook.getLocalRotation(true);
	}

	/// <summary>
	/// Each call moves each speed one step toward zero, snaps it to zero once it is within a step,
	/// then applies it like a lookAt step. For example, X speed 0.3 with step 0.01 becomes 0.29 and
	/// lowers rotationX by 5.8.
	/// </summary>
	public void fadingCameraMove ()
	{
		// Nothing is applied once both speeds have reached zero.
		if (lastFrameSpeedZ == 0 && lastFrameSpeedX == 0)
			return;

		float fadingStepZ = getFadingStep (Math.Abs (lastFrameSpeedZ));
		float fadingStepX = getFadingStep (Math.Abs (lastFrameSpeedX));

		if (lastFrameSpeedZ > 0)
			lastFrameSpeedZ -= fadingStepZ;
		else if (lastFrameSpeedZ < 0)
			lastFrameSpeedZ += fadingStepZ;

		if (lastFrameSpeedX > 0)
			lastFrameSpeedX -= fadingStepX;
		else if (lastFrameSpeedX < 0)
			lastFrameSpeedX += fadingStepX;

		if (Math.Abs (lastFrameSpeedZ) <= fadingStepZ)
			lastFrameSpeedZ = 0;

		if (Math.Abs (lastFrameSpeedX) <= fadingStepX)
			lastFrameSpeedX = 0;

		smoothLook.rotationY -= lastFrameSpeedZ * sensitivityY;
		smoothLook.rotationX -= lastFrameSpeedX * sensitivityX;
		_cameraParentTransform.localRotation = smoothLook.getLocalRotation(true);

	}

	/// <summary>
	/// E.g. speed 0.3 drops by 0.01 per call until it reaches 0.2, then by 0.005. At 0.005 or
	/// less the step is the whole speed, so it stops.
	/// </summary>
	public float getFadingStep (float speed)
	{
		if (speed > 1)
			return 0.05f;
		else if (speed > 0.5f)
			return 0.025f;
		else if (speed > 0.2f)
			return 0.010f;
		else if (speed > 0.1f)
			return 0.005f;
		else if (speed > 0.05f)
			return 0.0025f;
		else if (speed > 0.005)
			return 0.001f;

		return speed;

	}

	/// <summary>
	/// Applies one fading step, then zeroes the previous deltas to match the zero delta at the
	/// start of the next drag. It copies SmoothLook's rotAverage values into its rotation targets
	/// and clears its rotArray lists.
	/// </summary>
	public void stopLook()
	{
		fadingCameraMove();

		deltaPositionZprev = 0;
		deltaPositionXprev = 0;

		smoothLook.rotationY = smoothLook.rotAverageY;
		smoothLook.rotationX = smoothLook.rotAverageX;

		smoothLook.rotArrayY.Clear();
		smoothLook.rotArrayX.Clear();
	}

	public void setCameraEnabled (bool enabled)
	{
		// Looks up the Camera on each call, so the camera object must still exist.
		_cameraTransform.GetComponent<Camera>().enabled = enabled;
	}
}
