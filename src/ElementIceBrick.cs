/*
 * Ice brick element: getElement attaches and initializes the component, and the overrides make it
 * a surface the ball can move on but not take.
 */
using UnityEngine;

/// <summary>
/// Control ice brick element. Do nothing.
/// </summary>
public class ElementIceBrick : LevelElementBase {

    public static ElementIceBrick getElement(GameObject iceBrickGO) {
        ElementIceBrick element = iceBrickGO.AddComponent<ElementIceBrick>();
        element.initialize();
        return element;
    }

    public override LevelElementType getElementType() {
        return LevelElementType.IceBrick;
    }

    public override bool isCanTakeElement() {
        return false;
    }

    public override bool isCanMoveOnElement() {
        return true;
    }

}
