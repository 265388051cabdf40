using UnityEngine;

/// <summary>
/// The ball. It stands in a cell with its up away from the face it rolls on, so its fall direction
/// is its down. Its children are the mesh (scale animation and heat colour), the camera under a
/// parent that the intro flies and the look turns, and the parts it breaks into.
/// </summary>
public class ElementBall : MonoBehaviour
{
	public const float LOOK_SENSITIVITY = 15f;
	public const float PILL_ANIMATION_TIME = 5f;
	public const float PILL_ROLL_ANGLE = 15f;

	private static Transform cameraTransformNow;

	public BallPartsHolder partsHolder;

	private LevelController _levelController;
	private Transform _transform;
	private Transform ballMeshTransform;
	private Transform cameraTransform;
	private Camera ballCamera;
	private AnimBallScale animBallScale;
	private BallHotColor ballHotColor;
	private AudioSource rollSource;
	private SmoothLook smoothLook;

	private float hotTime;
	private bool lookNow;
	private float pillTime;

	private ElementMovingBrick linkedMovingBrick;
	private Vector3 movingBrickOffset;
	private bool linkedAnimationNow;

	/// <summary>
	/// Puts the ball on the start cube, one unit along its up, turned as the cube is.
	/// </summary>
	public static ElementBall getElementBall(GameObject startGO, LevelController levelController)
	{
		Transform startTransform = startGO.transform;
		GameObject ballGO = Instantiate(ResourcesBase.load("Prefabs/Ball/Ball") as GameObject,
		                                startTransform.position + startTransform.up, startTransform.rotation);
		ballGO.name = "Ball";
		ElementBall ball = ballGO.AddComponent<ElementBall>();
		ball.initialize(levelController);
		return ball;
	}

	public void initialize(LevelController levelController)
	{
		_levelController = levelController;
		_transform = transform;
		ballMeshTransform = _transform.Find("Mesh");
		animBallScale = AnimBallScale.getAnimBallScale(ballMeshTransform.gameObject);
		ballHotColor = BallHotColor.getBallHotColor(ballMeshTransform.gameObject);
		cameraTransform = _transform.Find("CameraParent/Camera");
		cameraTransformNow = cameraTransform;
		ballCamera = cameraTransform.GetComponent<Camera>();
		partsHolder = GetComponentInChildren<BallPartsHolder>();
		rollSource = GetComponent<AudioSource>();
		smoothLook = new SmoothLook();
		smoothLook.originalRotation = cameraTransform.parent.localRotation;
	}

	/// <summary>
	/// Where no ball stands, as in a level with errors, the camera counts as at the origin.
	/// </summary>
	public static Vector3 getCameraPosition()
	{
		return cameraTransformNow != null ? cameraTransformNow.position : Vector3.zero;
	}

	public Transform getTransform()
	{
		return _transform;
	}

	public Vector3 getPosition()
	{
		return _transform.position;
	}

	public Vector3 getFallDirection()
	{
		return -_transform.up;
	}

	public Vector3 getPositionAround(ElementsAroundType type)
	{
		return ElementsAround.getPositionAround(_transform, type);
	}

	public Transform getBallMeshTransform()
	{
		return ballMeshTransform;
	}

	public Transform getCameraTransform()
	{
		return cameraTransform;
	}

	public void setCameraEnabled(bool enabled)
	{
		ballCamera.enabled = enabled;
	}

	public AnimBallScale getAnimBallScale()
	{
		return animBallScale;
	}

	public float getHotTime()
	{
		return hotTime;
	}

	public void setHotTime(float value)
	{
		hotTime = value;
		ballHotColor.setHotTime(value);
	}

	//=================================================
	// look around
	//=================================================
	/// <summary>
	/// Turns the camera around the ball by the drag deltas: x turns it left and right, z tilts it,
	/// within the SmoothLook limits.
	/// </summary>
	public void lookAt(float deltaX, float deltaZ)
	{
		lookNow = true;
		smoothLook.rotationX = -deltaX * LOOK_SENSITIVITY;
		smoothLook.rotationY = -deltaZ * LOOK_SENSITIVITY;
		cameraTransform.parent.localRotation = smoothLook.getLocalRotation(true);
	}

	public bool isLookNow()
	{
		return lookNow;
	}

	public void stopLook()
	{
		lookNow = false;
		smoothLook.rotArrayX.Clear();
		smoothLook.rotArrayY.Clear();
		cameraTransform.parent.localRotation = smoothLook.originalRotation;
	}

	//=================================================
	// pill
	//=================================================
	/// <summary>
	/// The pill makes the camera sway from side to side for a few seconds.
	/// </summary>
	public void onPillReceived()
	{
		pillTime = PILL_ANIMATION_TIME;
	}

	public bool isPillAnimationNow()
	{
		return pillTime > 0f;
	}

	private void Update()
	{
		if (pillTime > 0f && !TimeController.getPause())
		{
			pillTime -= Time.deltaTime;
			float angle = pillTime > 0f ? Mathf.Sin(pillTime * Mathf.PI) * PILL_ROLL_ANGLE : 0f;
			cameraTransform.parent.localRotation = smoothLook.originalRotation * Quaternion.Euler(0f, 0f, angle);
		}
	}

	//=================================================
	// moving bricks
	//=================================================
	/// <summary>
	/// The ball rides the brick: it keeps its offset from the brick while the brick moves.
	/// </summary>
	public void onMovingBrickContact(ElementMovingBrick movingBrick)
	{
		if (linkedMovingBrick != null && linkedMovingBrick != movingBrick)
		{
			linkedMovingBrick.setBall(null);
		}
		linkedMovingBrick = movingBrick;
		linkedMovingBrick.setBall(this);
		movingBrickOffset = _transform.position - linkedMovingBrick.getTransform().position;
	}

	public void onMovingBrickContactEnd()
	{
		if (linkedMovingBrick != null)
		{
			linkedMovingBrick.setBall(null);
			linkedMovingBrick = null;
		}
	}

	public ElementMovingBrick getLinkedMovingBrick()
	{
		return linkedMovingBrick;
	}

	/// <summary>
	/// During a linked animation the animation places the ball itself.
	/// </summary>
	public void onMovingBrickChangePosition()
	{
		if (linkedMovingBrick != null && !linkedAnimationNow)
		{
			_transform.position = linkedMovingBrick.getTransform().position + movingBrickOffset;
		}
	}

	public void onLinkedAnimationStart()
	{
		linkedAnimationNow = true;
	}

	/// <summary>
	/// After a move linked to a moving brick the ball rides that brick.
	/// </summary>
	public void onLinkedAnimationEnd(LevelElementBase linkedElement)
	{
		linkedAnimationNow = false;
		ElementMovingBrick movingBrick = linkedElement as ElementMovingBrick;
		if (movingBrick != null)
		{
			onMovingBrickContact(movingBrick);
		}
	}

	public void onBallChangePosition()
	{
		if (linkedMovingBrick != null)
		{
			movingBrickOffset = _transform.position - linkedMovingBrick.getTransform().position;
		}
	}

	public void PlayRollSound(bool play)
	{
		if (play && !rollSource.isPlaying)
		{
			rollSource.Play();
		}
		else if (!play)
		{
			rollSource.Stop();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		_levelController.onBallCollision(other);
	}
}
