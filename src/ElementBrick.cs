/*
 * Plain brick element: getElement attaches the component to a scene object and initializes it, and
 * the overrides make it a surface the ball can move on but not take.
 */
using UnityEngine;


/// <summary>
/// Control brick element. Do nothing.
/// </summary>
public class ElementBrick : LevelElementBase {

    public static ElementBrick getElement(GameObject brickGO) {
        ElementBrick element = brickGO.AddComponent<ElementBrick>();
        element.initialize();
        return element;
    }

    public override LevelElementType getElementType() {
        return LevelElementType.Brick;
    }

    public override bool isCanTakeElement() {
        return false;
    }

    public override bool isCanMoveOnElement() {
        return true;
    }

}
