/*
 * Request for the Captured animation, carrying only its type tag and the ball, with no linked
 * element.
 */
using UnityEngine;

public class AnimParamsCaptured : GameAnimationParamsBase
{
    public AnimParamsCaptured(ElementBall ball)
    {
        _type = GameAnimationType.Captured;
        _ball = ball;
    }
}
