/*
 * Key element that can be taken but not moved on. It gets a 0.35 unit trigger cube and a random
 * starting angle around local Z, then spins around Z while unpaused.
 */
using System;
using UnityEngine;

/// <summary>
/// Control key element, make exit open if take it.
/// </summary>
public class ElementKey : LevelElementBase {

    public static ElementKey getElement(GameObject keyGO) {
        ElementKey element = keyGO.AddComponent<ElementKey>();
        element.initialize();
        return element;
    }

    public override void initialize() {
        base.initialize();
        addBoxCollider(new Vector3(0.35f, 0.35f, 0.35f));
        transform.localEulerAngles += new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
    }

    public override LevelElementType getElementType() {
        return LevelElementType.Key;
    }

    public override bool isCanTakeElement() {
        return true;
    }

    public override bool isCanMoveOnElement() {
        return false;
    }

    /// <summary>
    /// Calls updateBase directly so camera fading still runs; the spin rate is 50 degrees per
    /// second.
    /// </summary>
    private void Update() {
        updateBase();
        if (!TimeController.getPause()) {
            float angle = 50 * Time.deltaTime;
            transform.localEulerAngles += new Vector3(0, 0, angle);
        }
    }

}
