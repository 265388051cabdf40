/*
 * Builds the runtime state of a level and answers the game controller's questions about it.
 * initialize turns the scene object tagged Start into the ball, spawns moving bricks, and indexes
 * every tagged element in a LevelElements component on this controller's GameObject. A step that
 * fails only sets the shared levelError flag, which callers read through isLevelHaveErrors. Setup
 * never aborts. Afterwards the controller answers queries about the ball's surroundings, falling
 * and heat, and routes ball contacts through onBallCollision. That method picks a handler and
 * sound by element type, and reaching an open exit scores stars, saves progress and hands control
 * to the scene.
 */
using UnityEngine;
using System.Collections;

public class LevelController : MonoBehaviour {

	private LevelParams	_levelParams;

	private GameMainController	_gameMainController;

	private ElementBall		ball;

	private LevelElements	levelElements;

	private bool	levelError	= false;

	/// <summary>
	/// Creates a fresh GameObject named LevelController to host the component, then defers to the
	/// overload that attaches and initializes it.
	/// </summary>
	public static LevelController getLevelController(LevelParams levelParams, GameMainController gameController){

		GameObject controllerGO = new GameObject("LevelController");

		return getLevelController(controllerGO, levelParams, gameController);
	}

	public static LevelController getLevelController(GameObject controllerGO, LevelParams levelParams, GameMainController gameController){

		LevelController levelController = controllerGO.AddComponent<LevelController>();
		// initialize runs right after AddComponent, so the returned controller already has its
		// ball and element index built (or its error flag set).
		levelController.initialize(levelParams, gameController);

		return levelController;
	}

	/// <summary>
	/// Order matters here. The Start object is retagged Brick and moving bricks are spawned before
	/// the LevelElements scan, which collects objects by element-type tag, so that scan can include
	/// them. Each step runs even if an earlier one has flagged an error.
	/// </summary>
	public void initialize(LevelParams levelParams, GameMainController gameMainController){

		_levelParams = levelParams;
		_gameMainController = gameMainController;

		checkLevelParams();
		findStartElement();
		findAllMovingBricks();
		findAllLevelElements();
	}

	/// <summary>
	/// True once any setup step has reported a problem. Nothing in this class resets the flag.
	/// </summary>
	public bool isLevelHaveErrors(){

		return levelError;
	}

	private void checkLevelParams(){

		if(_levelParams.isValuesHaveErrors()){
			levelError = true;
		}
	}

	private void findStartElement(){

		// FindGameObjectWithTag yields a single object, so if several objects carry the Start tag
		// only the returned one becomes the ball.
		GameObject startElementGO =  GameObject.FindGameObjectWithTag("Start");

		if(startElementGO != null){

			// Retagging to Brick means the later element scan picks this object up as a Brick
			// element too.
			startElementGO.tag = "Brick";
			ball = ElementBall.getElementBall(startElementGO, this);

		}else{

			levelError = true;
			SLog.logError("LevelController: \"Start\" element not found!");
		}

	}

	private void findAllMovingBricks(){

		// Added to this controller's own GameObject, which therefore also hosts LevelElements.
		MovingBrickController movingBrickController = 
			MovingBrickController.getMovingBrickController(gameObject);

		if(movingBrickController.isLevelElementsHaveErrors()){
			levelError = true;
		}
	}

	private void findAllLevelElements(){

		levelElements = LevelElements.getLevelElements(gameObject);

		if(levelElements.isLevelElementsHaveErrors()){
			levelError = true;
		}
	}

	public ElementBall getElementBall(){

		return ball;
	}

	public LevelElements getLevelElements(){

		return levelElements;
	}

	/// <summary>
	/// With onMovingBrick, neighbours come from the ball's linked moving brick and other moving
	/// bricks beside it, instead of from the fixed cells around the ball.
	/// </summary>
	public BallMoveParams getBallMoveParams(bool onMovingBrick){

		ElementsAround ballAround;

		if(onMovingBrick){
			ballAround = levelElements.getMovingBricksAroundBall(ball);
		}else{
			ballAround = levelElements.getElementsAroundBall(ball);
		}


		return BallMoveParams.getParams(ballAround, onMovingBrick);
	}

	public BallJumpParams getBallJumpParams(bool springboardJump){

		ElementsAround ballAround = levelElements.getElementsAroundBall(ball);

		return BallJumpParams.getParams(ballAround, springboardJump);
	}

	/// <summary>
	/// getElementByPosition compares coordinates for equality, so only an element sitting exactly
	/// in the ball's Bottom neighbour cell is returned.
	/// </summary>
	public LevelElementBase getBallBottomElement(){

		Vector3 ballPositionAround = ball.getPositionAround(ElementsAroundType.Bottom);

		return levelElements.getElementByPosition(ballPositionAround);
	}

	/// <summary>
	/// roundPosition passes the ball position through getRoundedVector first, because the lookup
	/// matches exact cell coordinates and a ball between cells would otherwise match nothing.
	/// </summary>
	public LevelElementBase getElementOnBallPosition(bool roundPosition){

		Vector3 ballPosition = ball.getPosition();

		if(roundPosition){

			ballPosition = SimpleOperations.getRoundedVector(ballPosition, false);
		}

		return levelElements.getElementByPosition(ballPosition);
	}

	/// <summary>
	/// Probes half a unit along the fall direction with a 0.001 radius against bricks of half-size
	/// 0.5. Example with fall direction (0,-1,0): a ball at y 1 probes y 0.5, and a brick centred
	/// at y 0 differs by 0.5, within 0.501, so that brick is returned.
	/// </summary>
	public LevelElementBase isBallStayOnBrick(){

		Vector3 ballPositionAround = ball.getPosition() + ball.getFallDirection() * 0.5f;

		return levelElements.getCollisionBrick(ballPositionAround, 0.001f);
	}
	
	/// <summary>
	/// Probes a full unit along the fall direction, the centre of the next cell. Example: a ball at
	/// y 2.3 falling along (0,-1,0) probes y 1.3 and hits a brick centred at y 1, because 0.3 is
	/// within 0.501.
	/// </summary>
	public LevelElementBase isBallOverBrick(){
		
		Vector3 ballPositionAround = ball.getPosition() + ball.getFallDirection() * 1f;
		
		return levelElements.getCollisionBrick(ballPositionAround, 0.001f);
	}

	/// <summary>
	/// Returns false only when the cell below holds an element the ball can move on. An empty cell
	/// or a non-walkable element means the ball falls. If that element can be taken, its box
	/// collider is switched on first.
	/// </summary>
	public bool isBallFallNow(){

		Vector3 ballPositionAround = ball.getPositionAround(ElementsAroundType.Bottom);

		LevelElementBase bottomElement = levelElements.getElementByPosition(ballPositionAround);

		if(bottomElement != null){

			if(bottomElement.isCanMoveOnElement()){

				return false;

			}else{

				if(bottomElement.isCanTakeElement()){

					bottomElement.setBoxColliderEnabled(true);
				}
			}
		}

		return true;
	}

	public bool isBallFallFromLevel(){

		return levelElements.isBallFallFromLevel(ball.getPosition());
	}

	/// <summary>
	/// Heat grows by Time.deltaTime while the ball stands on a HotBrick or shares its rounded cell
	/// with a Fiery element. Otherwise it cools at the same rate, clamped at zero. With
	/// checkHeating false the ball can only cool. Example: at 0.02 s per call, 50 hot calls in a
	/// row add 1.0 s.
	/// </summary>
	public void checkHotElement(bool checkHeating){

		bool onHotElement = false;

		if(checkHeating){

			LevelElementBase bottomElement = getBallBottomElement();

			if(bottomElement != null){

				if(bottomElement.getElementType() == LevelElementType.HotBrick){

					onHotElement = true;
				}
			}

			LevelElementBase elementOnPosition = getElementOnBallPosition(true);

			if(elementOnPosition != null){
				
				if(elementOnPosition.getElementType() == LevelElementType.Fiery){
					
					onHotElement = true;
				}
			}
		}

		float ballHotTime = ball.getHotTime();

		if(onHotElement){

			ballHotTime += Time.deltaTime;
			ball.setHotTime(ballHotTime);

			// No reset happens here, so startAnimHotFail is called again on every hot call while
			// the time stays at or above HOT_FAIL_TIME.
			if(ballHotTime >= BallHotColor.HOT_FAIL_TIME){

				_gameMainController.startAnimHotFail();
			}

		}else if(ballHotTime > 0f){

			ballHotTime -= Time.deltaTime;

			if(ballHotTime > 0f){

				ball.setHotTime(ballHotTime);

			}else{
				
				ball.setHotTime(0f);
			}
		}
	}

	/// <summary>
	/// Snaps a landing ball onto a moving brick. The resting spot is the brick centre plus the
	/// rounded reverse of the fall direction. Each nonzero axis is tested with isCorrectPosition,
	/// and a passing axis copies the resting coordinate into the ball position. Example: a brick at
	/// y 0 with fall (0,-1,0) gives resting y 1, and a ball at y 0.9 passes because 1.05 ≥ 1.
	/// </summary>
	public bool checkMovingBrickCollision(LevelElementBase bottomBrick){

		Vector3 fallDirection = SimpleOperations.getRoundedVector(ball.getFallDirection() * -1f, false);
		Vector3 correctBallPosition = bottomBrick.getTransform().position + fallDirection;
		Vector3 ballPosition = ball.getPosition();

		bool isCorrectPos = false;

		if(fallDirection.x != 0f){

			isCorrectPos = isCorrectPosition(fallDirection.x, ballPosition.x, correctBallPosition.x);

			if(isCorrectPos){
				ballPosition.x = correctBallPosition.x;
			}
		}

		if(fallDirection.y != 0f){
			
			isCorrectPos = isCorrectPosition(fallDirection.y, ballPosition.y, correctBallPosition.y);
			
			if(isCorrectPos){
				ballPosition.y = correctBallPosition.y;
			}
		}

		if(fallDirection.z != 0f){
			
			isCorrectPos = isCorrectPosition(fallDirection.z, ballPosition.z, correctBallPosition.z);
			
			if(isCorrectPos){
				ballPosition.z = correctBallPosition.z;
			}
		}

		if(isCorrectPos){

			ball.getTransform().position = ballPosition;
			// The cast requires bottomBrick to actually be an ElementMovingBrick.
			ball.onMovingBrickContact((ElementMovingBrick)bottomBrick);
		}

		return isCorrectPos;
	}

	/// <summary>
	/// Accepts the ball once it is no more than 0.15 short of the resting coordinate on the side it
	/// approaches from. fall &gt; 0 tests from below, fall &lt; 0 from above. Example: fall -1,
	/// correct 2, ball 2.1 gives 1.95 ≤ 2, so it passes.
	/// </summary>
	private bool isCorrectPosition(float fall, float ballPosition, float correctPosition){

		float posCorrectionTolerance = 0.15f;

		if(fall > 0f && ballPosition + posCorrectionTolerance >= correctPosition){

			return true;
		}

		if(fall < 0f && ballPosition - posCorrectionTolerance <= correctPosition){

			return true;
		}

		return false;
	}

	/// <summary>
	/// Only objects whose tag names a LevelElementType are handled. The type reported by their
	/// LevelElementBase component chooses the handler and sound. Hazards (thorns, rollers, lasers,
	/// pills) also vibrate the device when GameSettings.VibrationOn is set. Types with no branch
	/// are ignored.
	/// </summary>
	public void onBallCollision(Collider other)
	{
		GameObject otherGO = other.gameObject;

		if(levelElements.isLevelElementTag(otherGO.tag)){

			LevelElementBase element = otherGO.GetComponent<LevelElementBase>();

			LevelElementType elementType = element.getElementType();

			if(elementType == LevelElementType.Key){

				onKeyReceived((ElementKey)element);
				SoundController.instance.PlayKeySound();

			}else if(elementType == LevelElementType.Coin){

				onCoinReceived((ElementCoin)element);
				SoundController.instance.PlayCoinSound();

			}else if(elementType == LevelElementType.Thorns){

				onThornsTouch((ElementThorns)element);
				SoundController.instance.PlayBallTCrashThorns();
				if(GameSettings.VibrationOn)
				{
					Handheld.Vibrate();
				}
			}else if(elementType == LevelElementType.ThornsDynamic){

				onThornsDynamicTouch((ElementThornsDynamic)element);
				SoundController.instance.PlayBallTCrashThorns();
				if(GameSettings.VibrationOn)
				{
					Handheld.Vibrate();
				}
			}else if(elementType == LevelElementType.Springboard){
				
				onSpringboardTouch((ElementSpringboard)element);
				SoundController.instance.PlayBallButtonJump();
				
			}else if(elementType == LevelElementType.Timer){

				onTimerReceived((ElementTimer)element);

			}else if(elementType == LevelElementType.Teleport){

				onTeleportTouch((ElementTeleport)element);

				SoundController.instance.PlayPortal();

			}else if(elementType == LevelElementType.Exit){

				onMovedOnExit();

			}else if(elementType == LevelElementType.Roller){

				onRollerTouch((ElementRoller)element);
				SoundController.instance.PlayBallTCrashThorns();
				if(GameSettings.VibrationOn)
				{
					Handheld.Vibrate();
				}

			}else if(elementType == LevelElementType.MovingBrick){

				// Moving-brick contacts are only logged here.
				SLog.log("onBallCollision: MovingBrick");
				
			}else if(elementType == LevelElementType.Laser){

				onLaserTouch((ElementLaser)element);
				SoundController.instance.PlayBallCrashLaser();
				if(GameSettings.VibrationOn)
				{
					Handheld.Vibrate();
				}
			}else if(elementType == LevelElementType.LaserButton){

				onLaserButtonTouch((ElementLaserButton)element);

			}else if(elementType == LevelElementType.Pill){

				onPillReceived((ElementPill)element);
				SoundController.instance.PlayPoisonSound();
				if(GameSettings.VibrationOn)
				{
					Handheld.Vibrate();
				}
			}
		}
	}

	private void onKeyReceived(ElementKey key){

		levelElements.onKeyReceived(key);
		_gameMainController.getGameUI().getGameKeys().addKey();
	}

	/// <summary>
	/// Ignored until the exit is open. Stars are 3 for all coins, 2 for at least half, else 1. The
	/// half uses float division, so with 7 coins 4 are needed (3 &lt; 3.5). With 10 coins, 5 gives
	/// 2 and 4 gives 1. A level with no coins always scores 3, since 0 == 0.
	/// </summary>
	private void onMovedOnExit(){

		if(levelElements.getElementExit().isOpened()){
		
			int coinsCount = levelElements.getCoinsCount();
			int coinsReceived = levelElements.getCoinsReceived();

			int starsCount = 1;

			if(coinsReceived == coinsCount){

				starsCount = 3;

			}else if(coinsReceived >= coinsCount / 2f){

				starsCount = 2;
			}

			// Saved stars are only ever raised, so replaying with fewer coins keeps the earlier
			// best.
			int ownStars = GameSettings.GetStarsForLevel(_levelParams.getWorld(), 
			                                             _levelParams.getLevel());

			if(ownStars < starsCount){

				GameSettings.SetStarsForLevel(_levelParams.getWorld(), 
					                          _levelParams.getLevel(), starsCount);
			}

			// Progress advances only when this level is the furthest one unlocked in the furthest
			// unlocked world. Level 30 ends a world: below world 3 it unlocks level 1 of the next
			// world. In world 3 the level counter just moves past 30.
			if(GameSettings.OpenLevels == _levelParams.getLevel() &&
			   GameSettings.OpenWorlds == _levelParams.getWorld())
			{
				if(_levelParams.getLevel() == 30)
				{
					if(GameSettings.OpenWorlds < 3)
					{
						GameSettings.OpenWorlds ++;
						GameSettings.OpenLevels = 1;
					}
					else{

						GameSettings.OpenLevels ++;
					}
				
				}else{

					GameSettings.OpenLevels ++;
				}
			}

			SoundController.instance.PlayExit();

			StartCoroutine(OnLevelComplete(starsCount));

		}
	}

	/// <summary>
	/// Runs the ball's exit animation and waits two seconds of scaled game time. It then reports
	/// the stars to the current scene, which must be a SceneGame for the cast to succeed.
	/// </summary>
	private IEnumerator OnLevelComplete(int starsCount)
	{
		FindObjectOfType<BallPartsHolder>().ExitAnimation ();
		yield return new WaitForSeconds(2f);
		((SceneGame)SceneBase.getCurrentSceneClass()).onLevelCompleted(starsCount);
	}

	private void onCoinReceived(ElementCoin coin){

		levelElements.onCoinReceived(coin);
		_gameMainController.getGameUI().getGameScore().addScore();
	}

	/// <summary>
	/// With the collider off, these thorns stop reporting further contacts while the thorns
	/// animation plays.
	/// </summary>
	private void onThornsTouch(ElementThorns thorns){

		thorns.setBoxColliderEnabled(false);
		_gameMainController.startAnimOnThornsTouch();
	}

	private void onThornsDynamicTouch(ElementThornsDynamic thornsDynamic){

		thornsDynamic.onBallCollision();
		_gameMainController.startAnimOnThornsTouch();
	}

	private void onSpringboardTouch(ElementSpringboard springboard){

		springboard.setBoxColliderEnabled(false);
		_gameMainController.startAnimOnSpringboard();
	}

	/// <summary>
	/// Destroying the timer also nulls its slot in LevelElements, so position lookups no longer
	/// find it.
	/// </summary>
	private void onTimerReceived(ElementTimer timer){

		_gameMainController.getGameUI().getGameTimer().addTime(timer.getTimeBonus());
		levelElements.destroyElement(timer);
	}
	
	/// <summary>
	/// The entry teleport's collider is turned off before the search. The destination is another
	/// teleport of the same colour type, and without one only an error is logged.
	/// </summary>
	public void onTeleportTouch(ElementTeleport teleport){

		teleport.setBoxColliderEnabled(false);

		ElementTeleport linkedTeleport = levelElements.getLinkedTeleport(teleport);

		if(linkedTeleport != null){

			Vector3 telePos = linkedTeleport.getTransform().position;
			Quaternion teleRot = linkedTeleport.getTransform().rotation;

			_gameMainController.startAnimTeleportation(telePos, teleRot);

		}else{

			SLog.logError("Not found linked teleport with type: " + teleport.getColorType());
		}
	}

	private void onRollerTouch(ElementRoller roller){
		
		roller.onBallCollision();
		_gameMainController.startAnimCaptured();
	}

	private void onLaserTouch(ElementLaser laser){
		
		laser.onBallCollision();
		_gameMainController.startAnimCaptured();
	}

	/// <summary>
	/// Every laser sharing the button's colour type toggles, not just the first. The button's
	/// collider is disabled, so it fires once.
	/// </summary>
	private void onLaserButtonTouch(ElementLaserButton laserButton){

		SoundController.instance.PlayButtonClick();
		laserButton.setBoxColliderEnabled(false);

		levelElements.changeLinkedLasersState(laserButton);
	}

	/// <summary>
	/// The pill is removed from the element index before the ball reacts to it.
	/// </summary>
	private void onPillReceived(ElementPill pill){
		
		levelElements.destroyElement(pill);
		ball.onPillReceived();
	}


}
