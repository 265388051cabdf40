/*
 * Platform that shuttles between its start and a point movingDistance units ahead along its
 * forward axis. It follows a BezierCurves path for movingDistance seconds, rests for two seconds,
 * then returns the same way. During moving frames it notifies the ball given to setBall. Pause and
 * game end freeze it.
 */
using UnityEngine;

/// <summary>
/// Control moving brick element. Move in piont, on contact begin to move in other point - and backwards.
/// </summary>
public class ElementMovingBrick : LevelElementBase {

    public const float ANIMATION_TIME = 1;
    public const float IMMOBILITY_TIME = 2;
    public const float DISTANCE = 1;

    private ElementBall _ball;

    private BezierCurves bezierCurves;

    private Vector3 fromPoint, toPoint;
    private float time, movingTime;
    private bool immobility, movingBack;

    public static ElementMovingBrick getElement(GameObject movingBrickGO, int movingDistance) {
        ElementMovingBrick element = movingBrickGO.AddComponent<ElementMovingBrick>();
        element.initialize(movingDistance);
        return element;
    }

    /// <summary>
    /// Fraction of a one-second move covered this frame, e.g. about 0.0167 at 60 frames per second.
    /// </summary>
    public static float getMovingBrickSpeed() {
        return Time.deltaTime / (ANIMATION_TIME);
    }

    public void initialize(int movingDistance) {
        base.initialize();

        this.fromPoint = getTransform().position;
        // The target is rounded by SimpleOperations.getRoundedVector. movingTime equals the
        // distance in units, so each unit takes one second.
        this.toPoint = SimpleOperations.getRoundedVector(fromPoint + DISTANCE * movingDistance * getTransform().forward, true);
        this.movingTime = DISTANCE * movingDistance;
        bezierCurves = new BezierCurves(fromPoint, toPoint);

        time = movingTime;
        immobility = false;
        movingBack = false;
    }

    public void setBall(ElementBall ball) {
        _ball = ball;
    }

    public Vector3 getFromPoint() {
        return fromPoint;
    }

    public Vector3 getToPoint() {
        return toPoint;
    }

    public override LevelElementType getElementType() {
        return LevelElementType.MovingBrick;
    }

    public override bool isCanTakeElement() {
        return false;
    }

    public override bool isCanMoveOnElement() {
        return true;
    }

    public override bool isStaticPosition()
    {
        return false;
    }

    private void Update() {
        updateBase();
        
        if (!TimeController.getPause() && !GameMainController.isGameEnd()) {
        
            time -= Time.deltaTime;
            if (immobility) {
                if (time < 0) {
                    time = movingTime;
                    immobility = false;
                }
            } else {
                // percent runs 0 to 1 going out and 1 to 0 coming back. With movingDistance 3, one
                // second into the outward move time is 2, so percent is 1 - 2/3 = 0.33.
                if (time > 0) {
                    float percent;
                    if (movingBack) {
                        percent = time / movingTime;
                    } else {
                        percent = 1 - (time / movingTime);
                    }
                    getTransform().position = bezierCurves.calculate(percent);
                } else {
                    // The frame that takes time to zero or below places the brick exactly on the
                    // end point instead of evaluating the curve. It then starts the rest and flips
                    // direction.
                    if (movingBack) {
                        getTransform().position = fromPoint;
                    } else {
                        getTransform().position = toPoint;
                    }
                    time = IMMOBILITY_TIME;
                    immobility = true;
                    movingBack = !movingBack;
                }
                // The ball is told on every moving frame, including that final one, but not during
                // the rest.
                if (_ball != null) {
                    _ball.onMovingBrickChangePosition();
                }
            }
        }
    }

}
