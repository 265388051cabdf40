/*
 * Added to a falling brick object by getAnim. Each unpaused frame it moves the brick along the
 * given direction at 10 units per second and fades its material alpha from 1 toward 0 over 0.5 s.
 * It then destroys the object.
 */
using UnityEngine;

public class AnimFallingBrick : MonoBehaviour
{
	private Transform _transform;
	public const float FALL_ANIMATION_TIME = 0.5f;
	public const float FALL_SPEED = 10f;
	public const float ALPHA_MAX = 1f;
	public const float ALPHA_MIN = 0f;
	private Vector3 _fallDirection;
	private float timeAnimation = FALL_ANIMATION_TIME;
	private Material material;
	private Color color;

	public static AnimFallingBrick getAnim(GameObject fallingBrickGO, Vector3 fallDirection)
	{
		AnimFallingBrick anim = fallingBrickGO.AddComponent<AnimFallingBrick>();
		anim.initialize(fallDirection);
		return anim;
	}

	public void initialize(Vector3 fallDirection)
	{
		_transform = transform;
		_fallDirection = fallDirection;
		// initialize must run before Update, which reads this material and _transform every frame.
		material = gameObject.GetComponent<Renderer>().material;
		float alpha = ALPHA_MAX;
		color = new Color(alpha, alpha, alpha, ALPHA_MAX);
	}

	private void Update()
	{
		// While paused, the countdown, the motion and the fade all freeze together.
		if (!TimeController.getPause())
		{
			timeAnimation -= Time.deltaTime;
			_transform.position += _fallDirection * Time.deltaTime * FALL_SPEED;
			// Alpha falls linearly with elapsed time. After 0.25 s of 0.5 s, a = 1 - 1 * (0.25 /
			// 0.5) = 0.5. On the last frame it can dip below 0.
			color.a = ALPHA_MAX - ALPHA_MAX * ((FALL_ANIMATION_TIME - timeAnimation) / FALL_ANIMATION_TIME);
			material.SetColor("_Color", color);
			if (timeAnimation < 0f)
			{
				_transform = null;
				material = null;
				Object.Destroy(gameObject);
			}
		}
	}
}
