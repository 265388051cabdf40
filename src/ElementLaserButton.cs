/*
 * Button element tied to a laser color: it can be taken but not moved on, and it shows the laser
 * texture for the color in its LaserButtonParams.
 */
using UnityEngine;

/// <summary>
/// Control laser button element, tunr on and off laser.
/// </summary>
public class ElementLaserButton : LevelElementBase {

    private LaserButtonParams laserButtonParams;

    public static ElementLaserButton getElement(GameObject laserButtonGO) {
        ElementLaserButton element = laserButtonGO.AddComponent<ElementLaserButton>();
        element.initialize();
        return element;
    }

    public override void initialize() {

        laserButtonParams = gameObject.GetComponent<LaserButtonParams>();

        if (laserButtonParams == null) {
            SLog.logError("LevelController: Element LaserButton don't have LaserButtonParams");
        }

        // The texture goes onto the renderer's own material before base.initialize. The base class
        // copies that main texture into the transparent material it uses while fading.
        GameObject modelGo = transform.Find("Model").gameObject;
        modelGo.GetComponent<Renderer>().material.mainTexture 
            = ResourcesBase.load(LaserParams.getLaserTextureName(getColorType())) as Texture;

        base.initialize();
        // A flat trigger 0.3 high, moved 0.25 down within the cell.
        addBoxCollider(new Vector3(0.5f, 0.3f, 0.5f));
        boxCollider.center = new Vector3(0, -0.25f, 0);
    }

    public override LevelElementType getElementType() {
        return LevelElementType.LaserButton;
    }

    public override bool isCanTakeElement() {
        return true;
    }

    public override bool isCanMoveOnElement() {
        return false;
    }

    public LaserParams.ColorType getColorType() {
        return laserButtonParams.colorType;
    }

}
