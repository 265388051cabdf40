/*
 * Laser beam element sized from its LaserParams. initialize colors the beam and cell renderers,
 * stretches model and collider along local up to LaserLength cells, and records one point per
 * cell. The collider's enabled flag is the laser's on/off state. setLaserEnabled keeps renderers
 * and sound in step with it, while onBallCollision only disables the collider. Camera fading is
 * turned off because isCameraNear returns false.
 */
using UnityEngine;

/// <summary>
/// Control laser element, kill ball and push it back.
/// </summary>
public class ElementLaser : LevelElementBase {
    
    private LaserParams laserParams;
    private GameObject [] lasersGameObjects;
    private LaserColor [] laserRenderers;
    private LaserCellColor [] laserCells;
    private Vector3[] lasersPoints;
    private AudioSource laserSound;

    public static ElementLaser getElement(GameObject laserGO) {
        ElementLaser element = laserGO.AddComponent<ElementLaser>();
        element.initialize();
        return element;
    }

    public override void initialize() {

        // Every later step reads colorType or LaserLength from these params.
        laserParams = gameObject.GetComponent<LaserParams>();

        if (laserParams == null) {
            SLog.logError("LevelController: Element Laser don't have LaserParams");
        }

        Transform model = transform.Find("Model");
        // The model needs children named Laser1 to Laser4; Find returns null for a missing one,
        // and reading gameObject from it throws.
        int numberOfLasers = 4;
        lasersGameObjects = new GameObject[numberOfLasers];
        for (int i = 0; i < numberOfLasers; i++) {
            lasersGameObjects[i] = model.Find("Laser" + (i + 1).ToString()).gameObject;
        }

        laserRenderers = GetComponentsInChildren<LaserColor>();

        foreach(LaserColor laserRenderer in laserRenderers)
        {
            laserRenderer.SetColor(laserParams.colorType);
        }

        laserCells = GetComponentsInChildren<LaserCellColor>();

        foreach (LaserCellColor cell in laserCells)
        {
            cell.SetColor(laserParams.colorType);
        }

        base.initialize();
        // The box is LaserLength tall and shifted up by (LaserLength - 1) / 2, so it starts at the
        // element's own cell. For LaserLength 3 it is centered at 1 and spans -0.5 to 2.5 along
        // local up.
        addBoxCollider(new Vector3(0.48f, laserParams.LaserLength, 0.48f));
        boxCollider.center = new Vector3(0, (laserParams.LaserLength - 1) * 0.5f, 0);
        boxCollider.enabled = true;

        Transform bg2 = transform.Find("BG2");
        bg2.localPosition = new Vector3(0, (laserParams.LaserLength - 1) + 0.49f, 0);

        model.localScale = new Vector3(1, laserParams.LaserLength, 1);
        model.localPosition = new Vector3(0, (laserParams.LaserLength - 1) * 0.5f, 0);

        laserSound = GetComponentInChildren<AudioSource>();

        // laserRenderers and laserSound are already assigned here, so visuals and sound match the
        // initial state from the params.
        setLaserEnabled(laserParams.LaserEnabled);

        // Cell centers along local up, taken once; for LaserLength 3 they sit 0, 1 and 2 units
        // from the element.
        lasersPoints = new Vector3[laserParams.LaserLength];
        lasersPoints[0] = getTransform().position;
        for (int i = 1; i < laserParams.LaserLength; i++) {
            lasersPoints[i] = lasersPoints[0] + getTransform().up * i;
        }
    }

    public override LevelElementType getElementType() {
        return LevelElementType.Laser;
    }

    public override bool isCanTakeElement() {
        return false;
    }

    public override bool isCanMoveOnElement() {
        return false;
    }

    /// <summary>
    /// Keeps outside collider toggles from overriding the laser state that the collider holds.
    /// </summary>
    public override void setBoxColliderEnabled(bool enabled) {
        // Parent class collider don't change.
    }

    public void onBallCollision() {
        boxCollider.enabled = false;
    }

    public bool isLaserEnabled() {
        return boxCollider.enabled;
    }

    public void setLaserEnabled(bool enabled) {
        boxCollider.enabled = enabled;
        foreach(LaserColor laserRenderer in laserRenderers)
        {
            laserRenderer.GetComponent<Renderer>().enabled = enabled;
        }
        if (laserSound != null) {
            laserSound.enabled = enabled;
        }
    }

    public void changeLaserState() {
        setLaserEnabled(!isLaserEnabled());
    }

    public LaserParams.ColorType getColorType() {
        return laserParams.colorType;
    }

    public override bool isCameraNear()
    {
        return false;
    }

    /// <summary>
    /// Smallest squared distance from any beam point to the camera, so a long beam counts as close
    /// when any of its cells is close.
    /// </summary>
    public override float getDistanceToCamera()
    {
        float closestDistance = getDistance(lasersPoints[0]);
        for (int i = 1; i < lasersPoints.Length; i++)
        {
            float testDistance = getDistance(lasersPoints[i]);
            if (testDistance < closestDistance)
                closestDistance = testDistance;
        }
        return closestDistance;
    }

    float getDistance(Vector3 position)
    {
        return (position - ElementBall.getCameraPosition()).sqrMagnitude;
    }
}
