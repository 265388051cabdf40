/*
 * Plays a ball-captured effect: the ball's parts break apart toward its fall direction and its
 * fire mesh is hidden. The effect lasts ANIMATION_TIME, then ANIMATION_DELAY_ON_END more, before
 * the base class tells the manager it has ended. The effect starts in onAnimationStart; the
 * per-frame and end hooks do nothing.
 */
using UnityEngine;

public class AnimCaptured : GameAnimationBase
{
    public const float ANIMATION_TIME = 1f;
    public const float ANIMATION_VISIBLE_TIME = 0.1f;
    public const float ANIMATION_INVISIBLE_TIME = 0.05f;
    public const float ANIMATION_DELAY_ON_END = 0.5f;

    public Transform ballMeshTransform;
    public Renderer ballMeshRenderer;
    public float stateTime;
    public bool visible;

    public static AnimParamsCaptured getParams(ElementBall ball)
    {
        return new AnimParamsCaptured(ball);
    }

    public override void initialize()
    {
        ballMeshTransform = _animParams.getElementBall().getBallMeshTransform();
        ballMeshRenderer = ballMeshTransform.GetComponent<Renderer>();

        _time = ANIMATION_TIME;
        _delayOnEnd = ANIMATION_DELAY_ON_END;
        // Starts the state timer one visible period below the total time, with the mesh marked
        // visible.
        stateTime = ANIMATION_TIME - ANIMATION_VISIBLE_TIME;
        visible = true;
    }

    public override void onAnimationStart()
    {
        ElementBall ballObj = _animParams.getElementBall();
        Vector3 dir = ballObj.getFallDirection();
        ballObj.partsHolder.DestroyAnimation(dir);
        // The fire mesh is found through the ball's BallHotColor child and is only disabled, not
        // destroyed.
        MeshRenderer fire = ballObj.GetComponentInChildren<BallHotColor>().GetComponent<MeshRenderer>();
        if(fire != null)
        {
            fire.enabled = false;
        }
    }

    public override void onAnimation()
    {

    }

    public override void onAnimationEnd()
    {

    }

    public override void destroySelf()
    {
        ballMeshTransform = null;
        base.destroySelf();
    }
}
