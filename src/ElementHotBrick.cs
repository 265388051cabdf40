/*
 * Hot brick element: getElement attaches and initializes the component, and the overrides make it
 * a surface the ball can move on but not take.
 */
using UnityEngine;

/// <summary>
/// Control hot brick element. Do nothing.
/// </summary>
public class ElementHotBrick : LevelElementBase {

    public static ElementHotBrick getElement(GameObject hotBrickGO) {
        ElementHotBrick element = hotBrickGO.AddComponent<ElementHotBrick>();
        element.initialize();
        return element;
    }

    public override LevelElementType getElementType() {
        return LevelElementType.HotBrick;
    }

    public override bool isCanTakeElement() {
        return false;
    }

    public override bool isCanMoveOnElement() {
        return true;
    }

}
