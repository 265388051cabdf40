/*
 * Brick that breaks into nine child parts when setActive is called. It hides its own mesh, makes
 * its collider a trigger and sets global physics gravity along the fall direction. It then drops
 * the parts one by one in an order chosen by that direction. Start must have collected the parts
 * before activation, and the fall sequences index Parts 0 to 8, so the object needs at least nine
 * ElementFallingBrickPart children. One second after activation the element removes its own
 * component; the game object and parts stay and destroy themselves later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Falling brick 
/// </summary>
public class ElementFallingBrick : LevelElementBase
{
	/// <summary>
	/// Seconds between setActive and the component removing itself. A drop sequence takes 0.37
	/// seconds, so all parts have been released before then.
	/// </summary>
	public const float ACTIVE_TIME = 1f;


	public static ElementFallingBrick getElement(GameObject fallingBrickGO)
	{
		ElementFallingBrick element = fallingBrickGO.AddComponent<ElementFallingBrick>();
		element.initialize();
		return element;
	}

	/// <summary>
	/// Unity runs Start before the object's first Update, after getElement's initialize. Parts, bc
	/// and mr are set only from this point, and setActive needs all three.
	/// </summary>
	private void Start()
	{
        Parts = new List<ElementFallingBrickPart>();
        Parts.AddRange(GetComponentsInChildren<ElementFallingBrickPart>());
        bc = GetComponent<Collider>();
        mr = GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// Filled in child order by GetComponentsInChildren; the fall sequences refer to parts by their
    /// position in this list.
    /// </summary>
    public List<ElementFallingBrickPart> Parts;
    private Vector3 _fallDirection;
    private float time;
    private bool activated = false;

    Collider bc;
    MeshRenderer mr;

	public override LevelElementType getElementType()
	{
		return LevelElementType.FallingBrick;
	}

	public override bool isCanTakeElement()
	{
		return false;
	}

	public override bool isCanMoveOnElement()
	{
		return true;
	}

    /// <summary>
    /// fallDirection should be one of the six unit axis vectors. A second call restarts the
    /// countdown and runs the drop again.
    /// </summary>
    public void setActive(Vector3 fallDirection)
    {
        _fallDirection = fallDirection;
        time = ACTIVE_TIME;
        DropParts();
        activated = true;
        if (GameSettings.VibrationOn)
        {
            Handheld.Vibrate();
        }
    }

	public bool isActive()
	{
		return activated;
	}

	/// <summary>
	/// After activation, time counts down only while unpaused. The first frame it goes below zero
	/// calls destroyElement(false), which removes this component and so ends the countdown.
	/// </summary>
	private void Update() {
		updateBase();

        if (!TimeController.getPause())
        {
            if (activated)
            {
                time -= Time.deltaTime;
                if (time < 0)
                {
                    destroyElement(false);
                }
            }
        }
	}

    /// <summary>
    /// Parts become visible and shake while the whole-brick mesh is hidden, so the brick looks
    /// intact until each part falls.
    /// </summary>
    private void DropParts()
    {
        foreach(ElementFallingBrickPart part in Parts)
        {
            part.mr.enabled = true;
            part.StartShaking();
        }

        mr.enabled = false;

        // Physics.gravity is global, so this redirects gravity for every rigidbody in the scene,
        // not only these parts. Each part turns on its own gravity in Fall.
        Physics.gravity = _fallDirection * 9.8f;
        // As a trigger, the brick's collider no longer blocks the falling parts physically.
        bc.isTrigger = true;

        // Exact vector equality picks the sequence. Any other direction starts no coroutine, and
        // the parts keep shaking without falling.
        if (_fallDirection == Vector3.forward)
        {
            StartCoroutine(FallForward());
        }
        else if (_fallDirection == Vector3.back)
        {
            StartCoroutine(FallBack());
        }
        else if (_fallDirection == Vector3.up)
        {
            StartCoroutine(FallUp());
        }
        else if (_fallDirection == Vector3.down)
        {
            StartCoroutine(FallDown());
        }
        else if (_fallDirection == Vector3.left)
        {
            StartCoroutine(FallLeft());
        }
        else if (_fallDirection == Vector3.right)
        {
            StartCoroutine(FallRight());
        }
    }

    /// <summary>
    /// Each sequence releases all nine parts with five-hundredths-of-a-second gaps and a final 0.02
    /// second gap, 0.37 seconds in total. The six sequences differ only in the order of indices.
    /// </summary>
    IEnumerator FallBack()
    {
        Parts[6].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[4].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[8].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[5].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[3].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[7].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[2].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[0].Fall(_fallDirection);
        yield return new WaitForSeconds(0.02f);
        Parts[1].Fall(_fallDirection);
    }
    IEnumerator FallForward()
    {
        Parts[1].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[0].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[2].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[7].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[3].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[5].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[8].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[4].Fall(_fallDirection);
        yield return new WaitForSeconds(0.02f);
        Parts[6].Fall(_fallDirection);
    }
    IEnumerator FallUp()
    {
        Parts[1].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[3].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[6].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[2].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[8].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[0].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[7].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[5].Fall(_fallDirection);
        yield return new WaitForSeconds(0.02f);
        Parts[4].Fall(_fallDirection);
    }
    IEnumerator FallDown()
    {
        Parts[4].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[5].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[7].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[0].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[8].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[2].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[6].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[3].Fall(_fallDirection);
        yield return new WaitForSeconds(0.02f);
        Parts[1].Fall(_fallDirection);
    }
    IEnumerator FallLeft()
    {
        Parts[8].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[1].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[5].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[0].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[6].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[4].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[7].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[2].Fall(_fallDirection);
        yield return new WaitForSeconds(0.02f);
        Parts[3].Fall(_fallDirection);
    }
    IEnumerator FallRight()
    {
        Parts[3].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[2].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[7].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[4].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[6].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[0].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[5].Fall(_fallDirection);
        yield return new WaitForSeconds(0.05f);
        Parts[1].Fall(_fallDirection);
        yield return new WaitForSeconds(0.02f);
        Parts[8].Fall(_fallDirection);
    }
}
