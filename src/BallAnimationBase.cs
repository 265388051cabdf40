/*
 * Shared base for ball motion animations. It moves the ball along bezierCurves from fromPoint to
 * toPoint over getAnimationTime() and turns the mesh about the ball's right axis. When the params
 * carry a linked element, the points are offsets from that element's position, read every frame so
 * the ball follows it. Subclasses must build bezierCurves, set the points, call initializeAngles
 * and override getAnimationTime before frames run, because the base initialize only caches the
 * transforms.
 */
using UnityEngine;

public class BallAnimationBase : GameAnimationBase {
	public Vector3 fromPoint;
	public Vector3 toPoint;
	public BezierCurves bezierCurves;

	public Quaternion fromAngle;
	public Quaternion toAngle;

	public Quaternion fromAngleMesh;
	public Quaternion toAngleMesh;
	
	public float rotateAngle;
	public float rotateAngleMesh;

	public Transform ballTransform;
	public Transform ballMeshTransform;
	public Transform linkedTransform;
	/// <summary>
	/// Set only in initialize when a linked element exists; it switches every position step to
	/// offset mode and makes the base notify the ball at start and end.
	/// </summary>
	public bool linkedAnimation;

	public override void initialize()
	{
		ballTransform = _animParams.getElementBall().getTransform();
		ballMeshTransform = _animParams.getElementBall().getBallMeshTransform();
		LevelElementBase linkElem = _animParams.getLinkedElement();
		if(linkElem != null)
		{
			linkedTransform = linkElem.getTransform();
			linkedAnimation = true;
		}
	}

	public override void destroySelf()
	{
		linkedTransform = null;
		ballTransform = null;
		ballMeshTransform = null;
		bezierCurves = null;
		base.destroySelf();
	}
	
	public override void onAnimationStart()
	{
		if(linkedAnimation)
		{
			ballTransform.position = linkedTransform.position + fromPoint;
			_animParams.getElementBall().onLinkedAnimationStart();
		}
		else
		{
			ballTransform.position = fromPoint;
		}
		ballTransform.rotation = fromAngle;
		ballMeshTransform.rotation = fromAngleMesh;
	}

	public override void onAnimation()
	{
		if(linkedAnimation)
		{
			// Progress runs from 0 at start to 1 when _time reaches 0.
			ballTransform.position = linkedTransform.position + bezierCurves.calculate(1.0f - _time / getAnimationTime());
		}
		else
		{
			ballTransform.position = bezierCurves.calculate(1.0f - _time / getAnimationTime());
		}
		if(rotateAngleMesh != 0f)
		{
			// The frame's share of the mesh roll; the small error left after the last frame is
			// removed by onAnimationEnd setting toAngleMesh.
			float angle = rotateAngleMesh * Time.deltaTime / getAnimationTime();
			ballMeshTransform.RotateAround(ballMeshTransform.position, ballTransform.right, angle);
		}
	}
	
	public override void onAnimationEnd()
	{
		if(linkedAnimation)
		{
			ballTransform.position = linkedTransform.position + toPoint;
			_animParams.getElementBall().onLinkedAnimationEnd(_animParams.getLinkedElement());
		}
		else
		{
			ballTransform.position = toPoint;
		}
		ballTransform.rotation = toAngle;
		ballMeshTransform.rotation = toAngleMesh;
	}

	/// <summary>
	/// Predicts next frame's position by assuming the next deltaTime equals this one and clamping
	/// at the end of the curve; without a curve it logs and returns Vector3.zero.
	/// </summary>
	public virtual Vector3 getBallNextPosition()
	{
		if(bezierCurves != null)
		{
			float nextTime = _time - Time.deltaTime;
			if(nextTime < 0f)
			{
				nextTime = 0f;
			}
			if(linkedAnimation)
			{
				return linkedTransform.position + bezierCurves.calculate(1.0f - nextTime / getAnimationTime());
			}
			else
			{
				return bezierCurves.calculate(1.0f - nextTime / getAnimationTime());
			}
		}
		SLog.log("BallAnimationBase.getBallNextPosition(): bezierCurves == null");
		return Vector3.zero;
	}

	/// <summary>
	/// Assumes the offset between the ball and its mesh stays the same over the next frame.
	/// </summary>
	public virtual Vector3 getBallMeshNextPosition()
	{
		Vector3 diff = ballTransform.position - ballMeshTransform.position;
		
		return getBallNextPosition() - diff;
	}

	/// <summary>
	/// Finds the end rotations by applying the turns and reading the result, then restores the
	/// start rotations. The mesh turns about the ball's right axis after the ball itself has been
	/// turned.
	/// </summary>
	public void initializeAngles(float angle, float angleMesh)
	{
		rotateAngle = angle;
		rotateAngleMesh = angleMesh;
		
		fromAngle = ballTransform.rotation;
		fromAngleMesh = ballMeshTransform.rotation;
		
		if(angle != 0f)
		{
			ballTransform.RotateAround(ballTransform.position, ballTransform.right, angle);
		}
		if(angleMesh != 0f)
		{
			ballMeshTransform.RotateAround(ballMeshTransform.position, ballTransform.right, angleMesh);
		}
		
		toAngle = ballTransform.rotation;
		toAngleMesh = ballMeshTransform.rotation;
		
		ballTransform.rotation = fromAngle;
		ballMeshTransform.rotation = fromAngleMesh;
	}
}
