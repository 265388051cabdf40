using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps the item's RectTransform. initialize must run before any getter or setter, or the cached
/// transform is null.
/// </summary>
public class BaseItemUI : MonoBehaviour {
    private RectTransform itemRectTransform;

    /// <summary>
    /// Initialize UI item.
    /// </summary>
    public virtual void initialize() {
        itemRectTransform = gameObject.GetComponent<RectTransform>();
        // Reset because reparenting a clone can leave it scaled by the canvas.
        itemRectTransform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <returns>The position.</returns>
    public Vector2 getPosition() {
        return itemRectTransform.anchoredPosition;
    }

    /// <summary>
    /// Sets the position.
    /// </summary>
    /// <param name="position">Position.</param>
    public void setPosition(Vector2 position) {
        itemRectTransform.anchoredPosition = position;
    }

    /// <summary>
    /// Gets the size.
    /// </summary>
    /// <returns>The size.</returns>
    public Vector2 getSize() {
        return itemRectTransform.sizeDelta;
    }

    /// <summary>
    /// Sets the size.
    /// </summary>
    /// <param name="size">Size.</param>
    public void setSize(Vector2 size) {
        itemRectTransform.sizeDelta = size;
    }

    /// <summary>
    /// Gets the child.
    /// </summary>
    /// <returns>The child.</returns>
    /// <param name="childName">Child name.</param>
    public GameObject getChild(string childName) {
        // Find searches children by name or path. A missing child makes the .gameObject access
        // throw.
        return gameObject.transform.Find(childName).gameObject;
    }
}
