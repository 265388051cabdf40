/*
 * Flies the camera's parent along a cubic Bezier curve into its current pose, starting from a
 * point behind it and off to one side, while rolling it about its forward axis. initialize reads
 * distance, start corner, roll and timing from AnimParamsBirdFly, records the current pose as the
 * end, moves the camera to the start and pre-rolls it by -rotateAngle. The base Update then drives
 * onAnimation each frame and onAnimationEnd to snap to the recorded end pose.
 */
using UnityEngine;

public class AnimBirdFly : GameAnimationBase {
	public float animationTime;
	public float rotateAngle;
	
	public Vector3 fromPoint;
	public Vector3 middlePoint1;
	public Vector3 middlePoint2;
	public Vector3 toPoint;
	public BezierCurves bezierCurves;

	public Quaternion fromAngle;
	public Quaternion toAngle;
	
	public Transform cameraTransform;
	
	public static AnimParamsBirdFly getParams(ElementBall ball, LevelParams.BirdFlyStartType startType, LevelParams.BirdFlyDistanceType distanceType, LevelParams.BirdFlyRotateType rotateType)
	{
		return new AnimParamsBirdFly(ball, startType, distanceType, rotateType);
	}
	
	public override void initialize()
	{
		AnimParamsBirdFly animParams = (AnimParamsBirdFly)_animParams;
		animationTime = animParams.getAnimationTime();
		rotateAngle = animParams.getRotateAngle();
		cameraTransform = animParams.getElementBall().getCameraTransform().parent;
		_offset = animParams.getAnimationOffset();
		
		_time = animationTime;
		// Example, TopRight at Normal distance: top 0.5, right 1, length 25, so fromPoint =
		// position - 25*forward + 12.5*up + 25*right, which is behind, above and to the right.
		Vector3 flyDirection = cameraTransform.forward - animParams.getStartLengthTop() * cameraTransform.up - animParams.getStartLengthRight() * cameraTransform.right;
		fromPoint = cameraTransform.position - animParams.getDistanceLength() * flyDirection;
		
		middlePoint1 = cameraTransform.position - animParams.getDistanceLength() * flyDirection * 0.9f;
		// The second control point is a fifth of the distance back along forward and up only, with
		// no sideways part, so the last stretch of the flight lines up with the camera's view.
		middlePoint2 = cameraTransform.position - animParams.getDistanceLength() / 5f * (cameraTransform.forward - animParams.getStartLengthTop() * cameraTransform.up);
		toPoint = cameraTransform.position;
		bezierCurves = new BezierCurves(fromPoint, middlePoint1, middlePoint2, toPoint);
		initializeAngles(rotateAngle);
		
		cameraTransform.position = fromPoint;
	}
	
	public override void onAnimation()
	{
		// _time counts down from animationTime, so the curve parameter runs from 0 to 1.
		cameraTransform.position = bezierCurves.calculate(1.0f - _time / animationTime);
		// This is the frame's share of the total roll; the frame sum only approximates
		// rotateAngle, and onAnimationEnd sets toAngle exactly.
		float angle = rotateAngle * Time.deltaTime / animationTime;
		cameraTransform.RotateAround(cameraTransform.position, cameraTransform.forward, angle);
	}
	
	public override void onAnimationEnd()
	{
		cameraTransform.position = SimpleOperations.getRoundedVector(toPoint, false);
		cameraTransform.rotation = toAngle;
	}
	
	public override void destroySelf()
	{
		cameraTransform = null;
		bezierCurves = null;
		
		base.destroySelf();
	}
	
	/// <summary>
	/// Records the current rotation as the end pose, then rolls the camera back by -angle to get
	/// the start pose; the camera is left in that start pose.
	/// </summary>
	public void initializeAngles(float angle)
	{
		toAngle = cameraTransform.rotation;
		
		if(angle != 0f)
		{
			cameraTransform.RotateAround(cameraTransform.position, cameraTransform.forward, -angle);
		}
		
		fromAngle = cameraTransform.rotation;
	}
}
