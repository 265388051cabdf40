/*
 * Turns the ball about its up axis by the params angle over 0.3 s while turning its mesh the
 * opposite way. initialize finds the target rotations by applying the whole turn and then
 * restoring the start. Each frame applies a deltaTime share, and the end sets both transforms to
 * the targets and notifies the ball.
 */
using UnityEngine;

public class AnimRotateBall : GameAnimationBase
{
	public const float ANIMATION_TIME = 0.3f;

	private Quaternion fromAngle;

	private Quaternion toAngle;

	private Quaternion fromAngleMesh;

	private Quaternion toAngleMesh;

	private float rotateAngle;

	private Transform ballTransform;

	private Transform ballMeshTransform;

	public static AnimParamsRotateBall getParams(ElementBall ball, AnimParamsRotateBall.RotateType rotateType)
	{
		return new AnimParamsRotateBall(ball, rotateType);
	}

	public override void initialize()
	{
		_time = ANIMATION_TIME;
		ballTransform = _animParams.getElementBall().getTransform();
		ballMeshTransform = _animParams.getElementBall().getBallMeshTransform();
		fromAngle = ballTransform.rotation;
		fromAngleMesh = ballMeshTransform.rotation;
		rotateAngle = ((AnimParamsRotateBall)_animParams).getAngle();
		// Applying the whole turn and reading the result is how the targets are obtained. The
		// lines after it put both transforms back, so nothing shows before the animation runs.
		ballTransform.RotateAround(ballTransform.position, ballTransform.up, rotateAngle);
		ballMeshTransform.RotateAround(ballMeshTransform.position, ballTransform.up, 0f - rotateAngle);
		toAngle = ballTransform.rotation;
		toAngleMesh = ballMeshTransform.rotation;
		ballTransform.rotation = fromAngle;
		ballMeshTransform.rotation = fromAngleMesh;
	}

	public override void onAnimationStart()
	{
		ballTransform.rotation = fromAngle;
	}

	public override void onAnimation()
	{
		// For a right turn, a 0.03 s frame gives 90 * 0.03 / 0.3 = 9 degrees.
		float angle = rotateAngle * Time.deltaTime / ANIMATION_TIME;
		ballTransform.RotateAround(ballTransform.position, ballTransform.up, angle);
		ballMeshTransform.RotateAround(ballMeshTransform.position, ballTransform.up, 0f - angle);
	}

	public override void onAnimationEnd()
	{
		// Setting the stored targets removes any shortfall or overshoot left by frame-sized steps.
		ballTransform.rotation = toAngle;
		ballMeshTransform.rotation = toAngleMesh;
		_animParams.getElementBall().onBallChangePosition();
	}

	public override void destroySelf()
	{
		ballTransform = null;
		base.destroySelf();
	}
}
