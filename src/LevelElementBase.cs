/*
 * Shared base for level elements. initialize caches the transform and position. For fading
 * elements it also builds a transparent copy of each child renderer's material. updateBase runs
 * each frame and fades the element by squared camera distance. It restores full alpha when the
 * camera moves away or a viewed level is paused. setMaterialColor uses the original materials at
 * exactly full alpha and the tinted copies otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level element base. Can control alpha channel property.
/// </summary>
public abstract class LevelElementBase : MonoBehaviour {

    /// <summary>
    /// Fade band limits, compared with squared distance to the camera, not plain distance.
    /// </summary>
    public const float DISTANCE_TO_CAMERA_MAX = 8.0f;
    public const float DISTANCE_TO_CAMERA_MIN = 5.0f;

    public const float ALPHA_MAX = 1.0f;
    public const float ALPHA_MIN = 0.0f;
    public const float ANIMATION_TRANSPARENT_TIME = 0.1f;


    public int numberInLevelElements = -1;

    public BoxCollider boxCollider;

    // MaterialBase color.
    private Color color;

    private Transform _transform;
    private Vector3 position;
    private float positionX;
    private float positionY;
    private float positionZ;

    private float alpha;

    private float time;
    private bool alphaEnabled;
    private bool behindBall;
    private bool behindBallAnimation;
    /// <summary>
    /// Squared distance at or under which isCameraNear reports true, a plain distance of about
    /// 2.55.
    /// </summary>
    private float nearDistance = 6.5f;
    /// <summary>
    /// Starts true, so an element that has never faded does not reset its alpha when the camera is
    /// far.
    /// </summary>
    private bool cameraFar = true;
    /// <summary>
    /// Set once full alpha has been applied during a pause, so it is not reapplied every paused
    /// frame. Cleared on the next unpaused frame.
    /// </summary>
    private bool maxAlphaOnPause;

    public List<Renderer> _modelRenderers;

    /// <summary>
    /// Parallel to _modelRenderers by index: each renderer's original material and its transparent
    /// copy.
    /// </summary>
    public  List<Material> _modelMaterialsShared, _modelMaterialsTransparent;

    private bool _isSharedMaterialsEnabled;


    /// <summary>
    /// Only elements whose isTransparentOnCameraNear is true get renderer lists and materials.
    /// Others keep alphaEnabled false, so setAlpha on them only logs.
    /// </summary>
    public virtual void initialize() {
        _transform = transform;
        position = _transform.position;
        positionX = _transform.position.x;
        positionY = _transform.position.y;
        positionZ = _transform.position.z;

        if (isTransparentOnCameraNear()) {
            color = getBaseColor();

            _modelRenderers = new List<Renderer>();
            Renderer[] modelRenderers = gameObject.GetComponentsInChildren<Renderer>();
            if (modelRenderers != null) {
                for (int i = 0; i < modelRenderers.Length; i++) {
                    if (modelRenderers[i] != null) {
                        _modelRenderers.Add(modelRenderers[i]);
                    }
                }
            }

            _modelMaterialsShared = new List<Material>();
            _modelMaterialsTransparent = new List<Material>();
            for (int i = 0; i < _modelRenderers.Count; i++) {
                _modelMaterialsShared.Add(_modelRenderers[i].sharedMaterial);
                Texture texture = _modelRenderers[i].sharedMaterial.mainTexture;
                // Each copy uses the base color, white with getAlphaMax as alpha, plus the
                // original's main texture.
                Material transparentMaterial = MaterialBase.getMobileUnlitTransparent(color);
                transparentMaterial.mainTexture = texture;
                _modelMaterialsTransparent.Add(transparentMaterial);
                _isSharedMaterialsEnabled = false;
            }

            alphaEnabled = true;
            // alpha starts at 0, so this call goes through. At alpha 1 it puts the original
            // materials on, because the shared flag is still false.
            setAlpha(getAlphaMax());
        }
    }

    public virtual bool isTransparentOnCameraNear() {
        return true;
    }

    public virtual float getAlphaMax() {
        return ALPHA_MAX;
    }

    public virtual float getAlphaMin() {
        return ALPHA_MIN;
    }

    public virtual bool isStaticPosition() {
        return true;
    }

    public Transform getTransform() {
        return _transform;
    }

    public abstract LevelElementType getElementType();

    public abstract bool isCanTakeElement();

    public abstract bool isCanMoveOnElement();

    public virtual void destroyElement() {
        destroyElement(true);
    }

    /// <summary>
    /// With false, only the component is removed and the object with its visuals stays;
    /// ElementFallingBrick relies on this while its parts fall.
    /// </summary>
    public virtual void destroyElement(bool destroyGameObject) {
        boxCollider = null;
        _transform = null;
        // Destroy waits for the frame's end; this element's Update must not run until then.
        enabled = false;
        if (destroyGameObject) {
            // The transparent materials were made for this element's renderers, which go with it.
            if (_modelMaterialsTransparent != null) {
                foreach (Material material in _modelMaterialsTransparent) {
                    Destroy(material);
                }
            }
            Destroy(gameObject);
        } else {
            Destroy(gameObject.GetComponent<LevelElementBase>());
        }
    }

    public void setAlpha(float value) {
        if (alphaEnabled) {
            // Skipping unchanged values avoids reassigning materials every frame.
            if (alpha != value) {
                alpha = value;

                color.a = alpha;
                setMaterialColor(color);
            }
        } else {
            SLog.log("LevelElementBase.setAlpha (): add transparent element property!");
        }
    }

    public void setMaterialColor (Color color) {
        float alpha = color.a;
        // Only exactly 1 counts as opaque; 0.999, for example, still uses the transparent copies.
        if (alpha == ALPHA_MAX && !_isSharedMaterialsEnabled) {
            for (int i = 0; i < _modelRenderers.Count; i++) {
                if (_modelRenderers[i] != null) {
                    _modelRenderers[i].material = _modelMaterialsShared[i];
                }
            }
            _isSharedMaterialsEnabled = true;
        } else {
            if (_isSharedMaterialsEnabled) {
                for (int i = 0; i < _modelRenderers.Count; i++) {
                    if (_modelRenderers[i] != null) {
                        _modelRenderers[i].material = _modelMaterialsTransparent[i];
                    }
                }
                _isSharedMaterialsEnabled = false;
            }
            // Color is pushed on every non-opaque call, while material swaps happen only when the
            // mode changes.
            for (int i = 0; i < _modelRenderers.Count; i++) {
                if (_modelRenderers[i] != null) {
                    _modelRenderers[i].material.SetColor("_Color", color);
                }
            }
        }
    }

    public virtual Color getBaseColor() {
        float v = ALPHA_MAX;
        return new Color(v, v, v, getAlphaMax());
    }

    public virtual void addBoxCollider(Vector3 size) {
        boxCollider = gameObject.AddComponent<BoxCollider>();
        // Colliders start as disabled triggers until a subclass or setBoxColliderEnabled turns
        // them on.
        boxCollider.isTrigger = true;
        boxCollider.size = size;
        boxCollider.center = new Vector3(0, 0, 0);
        boxCollider.enabled = false;
    }

    public virtual void setBoxColliderEnabled(bool enabled) {
        if (boxCollider) {
            boxCollider.enabled = enabled;
        }
    }

    private void Update() {
        updateBase();
    }

    public void updateBase() {
        if (!TimeController.getPause()) {
            maxAlphaOnPause = false;

            if (isTransparentOnCameraNear()) {
                if (isCameraNear()) {
                    cameraFar = false;
                    float distance = getDistanceToCamera();
                    if (distance > DISTANCE_TO_CAMERA_MAX) {
                        setAlpha(getAlphaMax());
                    } else if (distance < DISTANCE_TO_CAMERA_MIN) {
                        setAlpha(getAlphaMin());
                    } else {
                        // Linear fade across the band. A squared distance of 6.5 gives radiusStep
                        // 0.5, so with limits 0 and 1 the alpha is 0.5.
                        float radiusStep = (distance - DISTANCE_TO_CAMERA_MIN) / (DISTANCE_TO_CAMERA_MAX - DISTANCE_TO_CAMERA_MIN);
                        setAlpha(getAlphaMin() + radiusStep * (getAlphaMax() - getAlphaMin()));
                    }
                } else if (!cameraFar) {
                    setAlpha(getAlphaMax());
                    cameraFar = true;
                }
            }
        } else {
            // Only while a level is being viewed, fading elements are made fully opaque once per
            // pause.
            if (GameMainController.isViewLevelNow() && alphaEnabled && !maxAlphaOnPause) {
                setAlpha(getAlphaMax());
                maxAlphaOnPause = true;
            }
        }
    }

    public virtual bool isCameraNear() {
        // Non-static elements refresh the stored coordinates; the test itself reads the live
        // transform position.
        if (!isStaticPosition()) {
            positionX = _transform.position.x;
            positionY = _transform.position.y;
            positionZ = _transform.position.z;
        }

        if (Vector3.SqrMagnitude(_transform.position - ElementBall.getCameraPosition()) > nearDistance) {
            return false;
        }

        return true;
    }

    public virtual float getDistanceToCamera() {
        // Static elements measure from the position stored at initialize, and only non-static ones
        // re-read the transform.
        if (!isStaticPosition()) {
            position = _transform.position;
        }
        return (position - ElementBall.getCameraPosition()).sqrMagnitude;
    }

}
