/*
 * Coin element that can be taken but not moved on. It gives its child model a random starting yaw,
 * then spins it steadily while the game is not paused, on top of the base class's camera fading.
 */
using System;
using UnityEngine;

/// <summary>
/// Control coin element, can be taked by ball.
/// </summary>
public class ElementCoin : LevelElementBase {
    private Transform modelTransform;

    public static ElementCoin getElement(GameObject coinGO) {
        ElementCoin element = coinGO.AddComponent<ElementCoin>();
        element.initialize();
        return element;
    }

    /// <summary>
    /// The Model child is looked up first and must exist, because both the random yaw here and the
    /// spin in Update rotate the model, not the element's own transform.
    /// </summary>
    public override void initialize() {
        modelTransform = transform.Find("Model");
        base.initialize();
        addBoxCollider(new Vector3(0.5f, 0.5f, 0.5f));
        modelTransform.localEulerAngles += new Vector3(0, UnityEngine.Random.Range(0, 360), 0);
    }


    public override LevelElementType getElementType() {
        return LevelElementType.Coin;
    }

    public override bool isCanTakeElement() {
        return true;
    }

    public override bool isCanMoveOnElement() {
        return false;
    }

    /// <summary>
    /// Calls updateBase itself so camera fading keeps running. The spin is 50 degrees per second
    /// around local Y, e.g. 1.5 degrees in a 0.03 second frame.
    /// </summary>
    private void Update() {
        updateBase();
        if (!TimeController.getPause()) {
            float angle = 50 * Time.deltaTime;
            modelTransform.localEulerAngles += new Vector3(0, angle, 0);
        }
    }

}
