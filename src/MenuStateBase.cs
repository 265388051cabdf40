/*
 * Base for menu states added as components; show and hide do nothing by default.
 */
using UnityEngine;

public class MenuStateBase : MonoBehaviour {

    public virtual void show(bool animated) {
    }

    public virtual void hide(bool animated) {
    }

    /// <summary>
    /// Removes only this component, not the GameObject it is attached to.
    /// </summary>
    public void destroyState() {
        Object.Destroy(this);
    }
}
