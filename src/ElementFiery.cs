/*
 * Fire element that can neither be taken nor moved on. It adds no collider, and its initialize
 * only runs the base setup, so the base camera fading applies.
 */
using UnityEngine;

public class ElementFiery : LevelElementBase {


    public static ElementFiery getElement(GameObject fieryGO) {
        ElementFiery element = fieryGO.AddComponent<ElementFiery>();
        element.initialize();
        return element;
    }


    public override void initialize() {
        base.initialize();
    }

    public override LevelElementType getElementType() {
        return LevelElementType.Fiery;
    }

    public override bool isCanTakeElement() {
        return false;
    }

    public override bool isCanMoveOnElement() {
        return false;
    }

}
