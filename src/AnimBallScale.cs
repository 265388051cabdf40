/*
 * Drives an idle squash-and-stretch on a ball mesh. Each frame the scale's x grows toward
 * localScaleMax while y shrinks and the mesh sinks, then the motion reverses toward localScaleMin.
 * Jump and move starts hold the mesh at the min pose until onAnimationEnd clears their flags. A
 * finished jump plays the landing sound and makes the next swing four times faster. Teleport
 * coroutines shrink the scale to zero and grow it back, and the idle swing is suspended in
 * between. initialize must run before Update, because Update works on the cached _transform.
 */
using UnityEngine;
using System.Collections;

public class AnimBallScale : MonoBehaviour
{
	public bool jumpAnimation;
	public bool moveAnimation;
	public bool afterJumpAnimation;

	/// <summary>
	/// True while swinging toward localScaleMax, false while swinging toward localScaleMin.
	/// </summary>
	public bool scaleDirection;

	public Transform _transform;

	public Vector3 localScaleMax = new Vector3(1.05f, 0.975f, 1f);
	public Vector3 localScaleMin = new Vector3(0.98f, 1.01f, 1f);

	public Vector3 localPositionMax = new Vector3(0f, -0.0125f, 0f);
	public Vector3 localPositionMin = new Vector3(0f, 0.005f, 0f);

	/// <summary>
	/// Set by the shrink coroutine and cleared only when the grow coroutine reaches scale 1, so
	/// Update skips the idle swing from TeleportInAnimation until TeleportOutAnimation finishes.
	/// </summary>
	bool teleportAnimation = false;

	public static AnimBallScale getAnimBallScale(GameObject ballMeshGO)
	{
		AnimBallScale ballScale = ballMeshGO.AddComponent<AnimBallScale>();
		ballScale.initialize();
		return ballScale;
	}

	public void initialize()
	{
		_transform = transform;
	}

	/// <summary>
	/// afterJumpAnimation is not counted here, so the fast post-landing swing does not report as an
	/// animation.
	/// </summary>
	public bool isAnimation()
	{
		if(jumpAnimation || moveAnimation)
		{
			return true;
		}
		return false;
	}

	public void onJumpAnimationStart()
	{
		jumpAnimation = true;
		// Forcing the min direction while jumpAnimation is set keeps Update from flipping back to
		// growing, so the mesh rests at the min pose for the whole jump.
		scaleDirection = false;
		afterJumpAnimation = false;
	}

	public void onMoveAnimationStart()
	{
		moveAnimation = true;
		scaleDirection = false;
		afterJumpAnimation = false;
	}

	public void onAnimationEnd()
	{
		// A jump takes precedence: if both flags are set, this call clears only jumpAnimation, and
		// a second call is needed to clear moveAnimation.
		if(jumpAnimation)
		{
			jumpAnimation = false;
			SoundController.instance.PlayBallLending();
			afterJumpAnimation = true;
		}
		else if(moveAnimation)
		{
			moveAnimation = false;
		}
	}

	public void TeleportInAnimation()
	{
		StartCoroutine(ballToLowScale());
	}

	public void TeleportOutAnimation()
	{
		StartCoroutine(ballToNormalScale());
	}

	private IEnumerator ballToLowScale()
	{
		teleportAnimation = true;
		float animationSpeed = 5f;
		// At speed 5 per second a scale of 1 reaches 0 in about 0.2 s; the clamp lands exactly on
		// 0 so the loop ends.
		while(transform.localScale.x > 0f)
		{
			float newScale = transform.localScale.x - Time.deltaTime * animationSpeed;
			if(newScale < 0f)
			{
				newScale = 0f;
			}
			transform.localScale = new Vector3(newScale, newScale, newScale);
			yield return null;
		}
	}

	private IEnumerator ballToNormalScale()
	{
		float animationSpeed = 5f;
		// Sets all three axes to the same value, so the idle swing resumes from a uniform (1,1,1)
		// scale, which lies between the min and max x values.
		while(transform.localScale.x < 1f)
		{
			float newScale = transform.localScale.x + Time.deltaTime * animationSpeed;
			if(newScale > 1f)
			{
				newScale = 1f;
			}
			transform.localScale = new Vector3(newScale, newScale, newScale);
			yield return null;
		}
		teleportAnimation = false;
	}

	void Update ()
	{
		if(teleportAnimation)
		{
			return;
		}
		if(!TimeController.getPause() && !GameMainController.isGameEnd())
		{
			// At 60 fps deltaTime is about 0.0167, so scaleDelta is about 0.0025: x moves 0.0025,
			// y moves 0.00125 and y position moves 0.000625 per frame. The 0.07 gap between min
			// and max x takes about 28 frames, or about 7 frames after a jump.
			float scaleDelta = Time.deltaTime * 0.15f;
			if(afterJumpAnimation)
			{
				scaleDelta *= 4f;
			}
			Vector3 scaleStep = new Vector3(scaleDelta * 1f, -scaleDelta * 0.5f, 0f);
			Vector3 localPosDelta = new Vector3(0f, scaleDelta * 0.25f, 0f);
			if(scaleDirection)
			{
				// Only x is checked; on overshoot the scale and position snap to the exact max
				// pose, the direction flips and the post-jump speedup ends.
				if(_transform.localScale.x + scaleStep.x < localScaleMax.x)
				{
					_transform.localScale += scaleStep;
					_transform.localPosition -= localPosDelta;
				}
				else
				{
					_transform.localScale = localScaleMax;
					_transform.localPosition = localPositionMax;
					scaleDirection = false;
					afterJumpAnimation = false;
				}
			}
			else
			{
				if(_transform.localScale.x - scaleStep.x > localScaleMin.x)
				{
					_transform.localScale -= scaleStep;
					_transform.localPosition += localPosDelta;
				}
				else
				{
					_transform.localScale = localScaleMin;
					_transform.localPosition = localPositionMin;
					// The mesh stays parked at the min pose for as long as a jump or move flag is
					// set.
					if(!jumpAnimation && !moveAnimation)
					{
						scaleDirection = true;
					}
				}
			}
		}
	}
}
