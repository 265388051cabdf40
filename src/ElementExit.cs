/*
 * Exit element that the ball can take only after setOpen has been called; nothing in this class
 * clears the open flag again. Opening also reapplies alpha, activates the ExitParts found under
 * the object and plays the exit sound.
 */
using UnityEngine;

/// <summary>
/// Control exit element, ball can take it, if open.
/// </summary>
public class ElementExit : LevelElementBase {

    private bool open;
    private float alphaOpened = 1.0f;
    /// <summary>
    /// Both alpha levels are 1, so getAlphaMax returns full opacity whether the exit is open or
    /// closed.
    /// </summary>
    private float alphaClosed = 1.0f;

    public static ElementExit getElementExit(GameObject exitGO) {
        ElementExit element = exitGO.AddComponent<ElementExit>();
        element.initialize();
        return element;
    }

    public override void initialize() {
        base.initialize();
        addBoxCollider(new Vector3(0.25f, 0.25f, 0.5f));
    }

    public override LevelElementType getElementType() {
        return LevelElementType.Exit;
    }

    public override bool isCanTakeElement() {
        if (isOpened()) {
            return true;
        } 
        return false;
    }

    public override bool isCanMoveOnElement() {
        return false;
    }

    public override float getAlphaMax() {
        if (isOpened()) {
            return alphaOpened;
        }
        return alphaClosed;
    }
        
    /// <summary>
    /// Needs an ExitParts component among the children and a SoundController instance. Calling it
    /// again repeats the activation and the sound.
    /// </summary>
    public void setOpen() {
        open = true;
        setAlpha(alphaOpened);
        GetComponentInChildren<ExitParts>().ActivateExit();
        SoundController.instance.PlayExitActivated();
    }

    public bool isOpened() {
        return open;
    }
}
