/*
 * Builds one level's game session and runs its rules each frame. initialize creates the
 * LevelController, touch input, animation queue, overview camera and UI; Update then either steers
 * the overview camera or, when not paused, calls checkGameState, which reads the ball's
 * surroundings and the current touch and queues the next ball animation. Each finished animation
 * calls onGameAnimationEnd, which re-runs checkGameState, so moves chain without waiting a frame.
 * The static viewLevel and gameEnd flags are read by other classes through static getters, and
 * gameEnd blocks further state checks.
 */
using UnityEngine;
using System.Collections;

public class GameMainController : MonoBehaviour
{	
	//=================================================
	// fields
	//=================================================		
	private		static	bool					viewLevel = false;
	private		static	bool					gameEnd;
	
	private		LevelController					levelController;
	private		GameTouchController				touchController;
	private		GameAnimationManager			gameAnimationManager;		
	private		ViewLevelController				viewLevelController;
	private		GameUI							gameUI;
			
	/// <summary>
	/// Set once the ball lands on or stands on a moving brick it collides with; jumping off clears
	/// it.
	/// </summary>
	private		bool							isBallOnMovingBrick;
	
	/// <summary>
	/// True while a blocked forward move makes the ball look ahead; keeps the look-reset check
	/// running.
	/// </summary>
	private		bool							impossibleMoveLook;
	/// <summary>
	/// Held true for 0.37 s by LookZBug so a short key press still runs the blocked-move look path.
	/// </summary>
	private		bool							threshold;
	/// <summary>
	/// Stays false when the level has errors, which keeps Update from using helpers that were never
	/// created.
	/// </summary>
	private		bool							initialized;
	/// <summary>
	/// Forward look offset, ramped up while a blocked move is held and eased back toward zero by
	/// returnLookZ.
	/// </summary>
	private		float							impossibleLookDeltaZ;
	
	//=================================================
	// static methods
	//=================================================	
	public static GameMainController getGameController(LevelParams levelParams)
	{		
		GameObject gameObject = new GameObject("GameMainController");
		GameMainController gameController = gameObject.AddComponent<GameMainController>();		
		gameController.initialize(levelParams);
		return gameController;
	}
	
	public static bool isViewLevelNow()
	{
		return viewLevel;
	}
	
	public static bool isGameEnd()
	{
		return gameEnd;
	}
	
	//=================================================
	// methods
	//=================================================		
	public void initialize(LevelParams levelParams)
	{			
		levelController = LevelController.getLevelController(levelParams, this);		
		// Returns before any helper is created; initialized stays false.
		if( levelController.isLevelHaveErrors() )
		{
			SLog.logError("Game not created! Level \"" + Application.loadedLevelName + "\" have errors!");
			return;
		}
		
		touchController = GameTouchController.getGameTouchController(this.gameObject);
		gameAnimationManager = GameAnimationManager.getGameAnimationManager(this.gameObject, this);
		
		viewLevelController = ViewLevelController.getViewLevelController( levelController.getLevelElements().getLevelBorder(false), levelController.getLevelElements().getLevelBorder(true) );
		
		gameUI = GameUI.getGameUI(this.gameObject);
		gameUI.initializeTimer(levelParams.time);
		gameUI.initializeKeys( levelController.getLevelElements().getKeysCount() );
		gameUI.initializeScore();		
		
		FramesPerSecond.show();
		
		// The path ends in the world number, e.g. world 2 loads Materials/Skybox/World2.
		RenderSettings.skybox = ResourcesBase.load("Materials/Skybox/World" + levelParams.getWorld().ToString()) as Material;
		
		bool addBirdFly = true;
		if(addBirdFly)
		{			
			// Queued before any input is read, so it is the first ball animation of the level.
			AnimParamsBirdFly animParamsBirdFly = AnimBirdFly.getParams( levelController.getElementBall(), levelParams.birdFlyStartType, levelParams.birdFlyDistanceType, levelParams.birdFlyRotateType );		
			gameAnimationManager.addAnimation(animParamsBirdFly);
		}
		
		// Both statics outlive this object, so a new session must clear whatever a previous one
		// left set.
		viewLevel = false;
		gameEnd = false;
		initialized = true;
	}
	
	public GameUI getGameUI()
	{
		return gameUI;
	}
	
	//=================================================
	// view level mode
	//=================================================
	public void onViewLevelStart()
	{
		// Set first so Update switches to checkViewLevel from the next frame; the ball camera is
		// swapped for the overview camera.
		viewLevel = true;
		
		gameUI.showUIGroup(UIGroupType.ViewLevel);
		
		levelController.getElementBall().setCameraEnabled(false);
		viewLevelController.setCameraEnabled(true);
		
		SoundController.instance.StartPlayViewWorld();
	}
	
	public void onViewLevelEnd()
	{
		viewLevel = false;
		
		gameUI.showUIGroup(UIGroupType.Base);
		
		levelController.getElementBall().setCameraEnabled(true);
		viewLevelController.setCameraEnabled(false);
		
		SoundController.instance.StopPlayViewWorld();
	}
	
	public bool isViewLevel()
	{
		return viewLevel;
	}
	
	private void Update()
	{
		if(initialized)
		{
			if(viewLevel)
			{	
				checkViewLevel();
			}
			else if( !TimeController.getPause() )
			{
				checkGameState();
			}
		}
	}
	
	/// <summary>
	/// startAnimFall sets gameEnd directly, so a fall off the level does not stop the timer through
	/// this method.
	/// </summary>
	public void setGameEnd()
	{
		gameEnd = true;
		gameUI.getGameTimer().stopTimer();
	}
	
	private void checkGameState()
	{
		if( gameEnd )
		{
			return;
		}
		
		// True when no animation runs or the current one is a move or ball rotation; passed to
		// checkHotElement.
		bool animPossible	= false;
		
		if( gameAnimationManager.isAnimationNow() )
		{
			if( gameAnimationManager.getAnimationNowType() == GameAnimationType.Move ||
				gameAnimationManager.getAnimationNowType() == GameAnimationType.RotateBall )
			{
				animPossible = true;
			}
		}
		else
		{
			animPossible = true;
		}
		
		levelController.checkHotElement(animPossible);
		
		// While an animation runs only two cases are handled, a jump pressed during ice skating
		// and a jump or fall meeting a moving brick; if an animation is still running after them
		// the method returns.
		if( gameAnimationManager.isAnimationNow() )
		{			
			// On an ice brick a jump cuts the slide short, but only if the manager allows the
			// current animation to be stopped.
			if( gameAnimationManager.isIceSkatingAnimation() )
			{									
				if( touchController.getGameTouchType() == GameTouchType.JumpForward )
				{
					LevelElementBase bottomElement = levelController.getBallBottomElement();
					if(bottomElement != null)
					{
						if( bottomElement.getElementType() == LevelElementType.IceBrick )
						{					
							if( gameAnimationManager.isCanStopAnimation() )
							{
								gameAnimationManager.stopAnimation();
								
								startAnimJumpForward();
							}
						}
					}
				}
			}
			else if( gameAnimationManager.getAnimationNowType() == GameAnimationType.Jump ||
					 gameAnimationManager.getAnimationNowType() == GameAnimationType.Fall )
			{
				// check movingbrick collision
				Vector3 position = ((BallAnimationBase) gameAnimationManager.getAnimationNow()).getBallMeshNextPosition();
				
				// Tests the ball's next mesh position against bricks within 0.3 units.
				LevelElementBase collisionBrick = levelController.getLevelElements().getCollisionBrick(position, 0.3f);
				if(collisionBrick != null)
				{
					if( collisionBrick.getElementType() == LevelElementType.MovingBrick )
					{
						LevelElementBase stayBrick = levelController.isBallOverBrick();
						// The ball is over the same moving brick it touches, so it lands: the
						// animation stops and the ball rides the brick.
						if( stayBrick != null && stayBrick.getElementType() == LevelElementType.MovingBrick && stayBrick == collisionBrick )
						{
							if( levelController.checkMovingBrickCollision(stayBrick) )
							{
								if( gameAnimationManager.isAnimationNow() )
								{
									gameAnimationManager.stopAnimation();
								}
								
								// ball on moving brick
								isBallOnMovingBrick = true;
							}
						}
						else if( gameAnimationManager.getAnimationNowType() != GameAnimationType.Fall )
						{
							gameAnimationManager.stopAnimation();
							
							// start other animation
							bool standStart = false;
							
							Vector3 ballPosition = levelController.getElementBall().getPosition();
							Vector3 ballFallDirection = levelController.getElementBall().getFallDirection();
							
							Vector3 ballCell = SimpleOperations.getRoundedVector(ballPosition, false);
							Vector3 halfStepCell = SimpleOperations.getRoundedVector(ballPosition + ballFallDirection * 0.5f, false );
							
							// standStart is true when the point half a unit along the fall
							// direction rounds to the same cell as the ball.
							if(ballCell == halfStepCell)
							{
								standStart = true;
							}
							
							AnimParamsFall animParamsFall = AnimFall.getParams( levelController.getElementBall(), standStart );
							gameAnimationManager.addAnimation(animParamsFall);
						}
					}				
				}
			}
			
			if( gameAnimationManager.isAnimationNow() )
			{				
				return;	
			}
		}
		
		// Once forward input, the down key and the threshold window have all ended, returnLookZ
		// eases the offset back and the look stops.
		if( levelController.getElementBall().isLookNow() || impossibleMoveLook )
		{
			if( touchController.getGameTouchType() != GameTouchType.MoveForward && !Input.GetKey (KeyCode.DownArrow) && !threshold )
			{
				impossibleMoveLook = false;
				
				StartCoroutine("returnLookZ");
				
				levelController.getElementBall().stopLook();				
			}
		}
		
		// A finger look ends as soon as the touch stops being LookAround.
		if( levelController.getElementBall().isLookNow() && touchController.getGameTouchType() != GameTouchType.LookAround )
		{
			levelController.getElementBall().stopLook();
		}		
		
		// A ball standing on a moving brick it collides with becomes carried, which skips the
		// ground checks below.
		if( isBallOnMovingBrick == false )
		{
			LevelElementBase ballOnBrick = levelController.isBallStayOnBrick();
			if(ballOnBrick != null)
			{
				if( ballOnBrick.getElementType() == LevelElementType.MovingBrick )
				{
					if( levelController.checkMovingBrickCollision(ballOnBrick) )
					{
						isBallOnMovingBrick = true;
					}
				}
			}
		}
		
		if( isBallOnMovingBrick == false )
		{		
			// Ground rules: a falling brick is triggered once; an ice brick forces a slide, or a
			// jump when one is pressed and the move is not MoveOnCubeInside; a moving brick not
			// caught above, a non-walkable element, or no element at all makes the ball fall.
			// Apart from the falling brick, each case returns, so no input is read that frame.
			LevelElementBase ballBottomElement = levelController.getBallBottomElement();
			if(ballBottomElement != null)
			{
				if( ballBottomElement.isCanMoveOnElement() )
				{
					if( ballBottomElement.getElementType() == LevelElementType.FallingBrick )
					{
						if( ((ElementFallingBrick)ballBottomElement).isActive() == false )
						{
							Vector3 fallDirection = levelController.getElementBall().getFallDirection();
							((ElementFallingBrick)ballBottomElement).setActive(fallDirection);
						}
					}
					else if( ballBottomElement.getElementType() == LevelElementType.IceBrick )
					{
						BallMoveParams ballMoveParamsTemp = levelController.getBallMoveParams(false);
						
						if( ballMoveParamsTemp.getMoveType() != BallMoveType.MoveOnCubeInside && touchController.getGameTouchType() == GameTouchType.JumpForward )
						{
							startAnimJumpForward();
						}
						else
						{
							startAnimMove(ballMoveParamsTemp, true);
							checkAnimBallScale();
						}
						
						return;
					}
					else if( ballBottomElement.getElementType() == LevelElementType.MovingBrick )
					{
						startAnimFall();
						return;
					}
				}
				else
				{
					if( ballBottomElement.isCanTakeElement() )
					{						
						// A takeable element under the ball gets its collider back before the
						// fall; rollers and dynamic thorns ignore this call.
						ballBottomElement.setBoxColliderEnabled(true);
					}
									
					startAnimFall();
					return;
				}
			}
			else
			{
				startAnimFall();
				return;
			}
		}
		
		checkAnimBallScale();
			
		bool standardCheck = true;
		if(standardCheck)
		{						
			GameTouchType gameTouchType = touchController.getGameTouchType();
			// No touch, no down key and no threshold window: nothing to do this frame.
			if( 	gameTouchType == GameTouchType.None
				&&	!Input.GetKey (KeyCode.DownArrow)
				&& 	!threshold)
			{
				return;
			}
						
			if( gameTouchType == GameTouchType.RotateLeft )
			{						
				startAnimRotateBall(AnimParamsRotateBall.RotateType.Left);
			}
			else if( gameTouchType == GameTouchType.RotateRight )
			{					
				startAnimRotateBall(AnimParamsRotateBall.RotateType.Right);
			}
			else if( gameTouchType == GameTouchType.JumpForward && GameTouchController.controllable )
			{							
				// Jumping needs GameTouchController.controllable; leaving a moving brick ends the
				// ride first.
				if(isBallOnMovingBrick)
				{
					levelController.getElementBall().onMovingBrickContactEnd();
					isBallOnMovingBrick = false;					
				}
				
				startAnimJumpForward();
			}
			else if( 	Input.GetKey (KeyCode.DownArrow) ||
						gameTouchType == GameTouchType.MoveForward ||
						threshold == true)
			{					
				BallMoveParams ballMoveParams = levelController.getBallMoveParams( isBallOnMovingBrick );
				// A blocked move, the down key or the threshold window turns the move into a
				// forward look instead.
				if( 	Input.GetKey (KeyCode.DownArrow) ||
						ballMoveParams.getMoveType() == BallMoveType.Impossible ||
						threshold == true)
				{					
					// Opens the 0.37 s window only on keyboard setups and not while one is already
					// open.
					if(threshold == false && GameTouchController.keyboardEnabled)
					{
						StartCoroutine("LookZBug");
					}
					
					// Stops the easing back so it does not fight the ramp below.
					StopCoroutine("returnLookZ");
					impossibleMoveLook = true;
					
					
					
					// Grows by 5 per second while under 3; at 60 fps each frame adds about 0.083,
					// so it passes 3 after about 0.6 s and may end slightly above it.
					if(impossibleLookDeltaZ < 3f)
					{
						impossibleLookDeltaZ += Time.deltaTime * 5;
					}
					
					if( !levelController.getElementBall().isPillAnimationNow() )
					{
						levelController.getElementBall().lookAt(0.0f, impossibleLookDeltaZ);
					}

					return;
				}
				
				if( isBallOnMovingBrick )
				{
					// On a moving brick the move takes the brick's linked element instead of the
					// ice-skating flag.
					AnimParamsMove animParamsMove = AnimMoveBase.getParams( levelController.getElementBall(), ballMoveParams.getMoveType(), ballMoveParams.getLinkedElement() );
					gameAnimationManager.addAnimation(animParamsMove);					
				}
				else
				{
					startAnimMove(ballMoveParams, false);
				}
			}
			else if( gameTouchType == GameTouchType.LookAround && !levelController.getElementBall().isPillAnimationNow() )
			{
				levelController.getElementBall().lookAt( touchController.getTouchDeltaX(), touchController.getTouchDeltaZ() );
			}			
		}
	}
	
	private void checkAnimBallScale()
	{
		// Ends a running ball scale animation at once; called whenever the ball moves or stands on
		// solid ground.
		if( levelController.getElementBall().getAnimBallScale().isAnimation() )
		{
			levelController.getElementBall().getAnimBallScale().onAnimationEnd();
		}
	}
	
	private void checkViewLevel()
	{
		bool keyboardEnabled = GameTouchController.keyboardEnabled;		
		Debug.Log("board="+keyboardEnabled);
		// Touch setups steer the overview camera by drag deltas; keyboard setups turn it 20
		// degrees per arrow press, since GetKeyDown is true only on the press frame.
		if(!keyboardEnabled)
		{
			if( touchController.getGameTouchType() == GameTouchType.ViewLevel )
			{
				viewLevelController.lookAt( touchController.getTouchDeltaX(), touchController.getTouchDeltaZ() );
			}
			else
			{
				viewLevelController.stopLook();
			}
		}
		else
		{
			if( Input.GetKeyDown (KeyCode.UpArrow) )
			{
				viewLevelController.transform.Rotate(20.0f, 0.0f, 0.0f);
			}
			else if( Input.GetKeyDown (KeyCode.DownArrow) )
			{
				viewLevelController.transform.Rotate(-20.0f, 0.0f, 0.0f);
			}
			
			if( Input.GetKeyDown (KeyCode.LeftArrow) )
			{
				viewLevelController.transform.Rotate(0.0f, 20.0f, 0.0f);
			}
			else if( Input.GetKeyDown (KeyCode.RightArrow) )
			{
				viewLevelController.transform.Rotate(0.0f, -20.0f, 0.0f);
			}			
		}
	}
	
	//=================================================
	// animation methods
	//=================================================
	public void onGameAnimationEnd(GameAnimationType animType)
	{		
		// Fail animations hand over to the scene, which must be a SceneGame since the cast is
		// unchecked; any other finished animation re-runs the state check unless the game has
		// ended.
		if( animType == GameAnimationType.HotFail )
		{						
			((SceneGame)SceneBase.getCurrentSceneClass()).onHotFail();
		}
		else if( animType == GameAnimationType.OnThornsTouch || animType == GameAnimationType.Captured )
		{						
			((SceneGame)SceneBase.getCurrentSceneClass()).onCaptured();
		}
		else if( !gameEnd )
		{
			checkGameState();
		}		
	}
	
	public void startAnimOnThornsTouch()
	{
		// Game end is set before queuing so checkGameState stops reacting while the thorns
		// animation plays.
		setGameEnd();
		
		AnimParamsOnThornsTouch animParamsOnThornsTouch = AnimOnThornsTouch.getParams( levelController.getElementBall() );
		gameAnimationManager.addAnimation(animParamsOnThornsTouch);
	}
	
	public void startAnimHotFail()
	{
		// Unlike startAnimCaptured, a running animation is stopped only if the manager allows it.
		if( gameAnimationManager.isAnimationNow() )
		{
			if( gameAnimationManager.isCanStopAnimation() )
			{
				gameAnimationManager.stopAnimation();
			}
		}
		
		setGameEnd();
		
		AnimParamsHotFail animParamsHotFail = AnimHotFail.getParams( levelController.getElementBall() );
		gameAnimationManager.addAnimation(animParamsHotFail);
	}
	
	public void startAnimOnSpringboard()
	{		
		// Passes true where startAnimJumpForward passes false; both pass true as the last
		// argument.
		BallJumpParams ballJumpParams = levelController.getBallJumpParams(true);
			
		AnimParamsJump animParamsJump = AnimJumpBase.getParams( levelController.getElementBall(), ballJumpParams, true );
		gameAnimationManager.addAnimation(animParamsJump);
	}
	
	public void startAnimTeleportation(Vector3 toPosition, Quaternion toRotation)
	{			
		AnimParamsTeleportation animParamsTeleportation = AnimTeleportation.getParams( levelController.getElementBall(), toPosition, toRotation );
		gameAnimationManager.addAnimation(animParamsTeleportation);		
	}
	
	public void startAnimCaptured()
	{
		setGameEnd();
		
		if( gameAnimationManager.isAnimationNow() )
		{			
			gameAnimationManager.stopAnimation();
		}
		
		AnimParamsCaptured animParamsCaptured = AnimCaptured.getParams( levelController.getElementBall() );	
		gameAnimationManager.addAnimation(animParamsCaptured);
	}
	
	private void startAnimFall()
	{
		// A fall off the level queues no animation and tells the scene, if it is a SceneGame;
		// otherwise a fall animation is queued.
		if( levelController.isBallFallFromLevel() )
		{
			gameEnd = true;
			
			SceneBase sceneBase = SceneBase.getCurrentSceneClass();
			if(sceneBase is SceneGame)
			{
				((SceneGame) sceneBase).onBallFallFromLevel();
			}
		}
		else
		{						
			AnimParamsFall animParamsFall = AnimFall.getParams( levelController.getElementBall(), false );
			gameAnimationManager.addAnimation(animParamsFall);
		}
	}
	
	private void startAnimMove(BallMoveParams ballMoveParams, bool iceSkating)
	{
		AnimParamsMove animParamsMove = AnimMoveBase.getParams( levelController.getElementBall(), ballMoveParams.getMoveType(), iceSkating );
		gameAnimationManager.addAnimation(animParamsMove);
	}
	
	private void startAnimJumpForward()
	{
		BallJumpParams ballJumpParams = levelController.getBallJumpParams(false);
		
		AnimParamsJump animParamsJump = AnimJumpBase.getParams( levelController.getElementBall(), ballJumpParams, true );
		gameAnimationManager.addAnimation(animParamsJump);
	}
	
	private void startAnimRotateBall(AnimParamsRotateBall.RotateType rotateType)
	{		
		AnimParamsRotateBall animParamsRotateBall = AnimRotateBall.getParams( levelController.getElementBall(), rotateType );
		gameAnimationManager.addAnimation(animParamsRotateBall);
	}
	#region ZBug - 
	/// <summary>
	/// Holds threshold true for 0.37 s; it is started by name, so the method name must match the
	/// string.
	/// </summary>
	IEnumerator LookZBug()
	{
		threshold = true;
		Debug.Log(threshold);
		yield return new WaitForSeconds(0.37f);
		threshold = false;
		Debug.Log(threshold);
	}
	#endregion
	#region ZBug - 
	IEnumerator returnLookZ()
	{
		// Lowers the offset by 10 per second, twice the ramp rate: from 3 it takes about 0.3 s,
		// and it stops at or a little below 0.
		while( impossibleLookDeltaZ > 0 )
		{
			impossibleLookDeltaZ -= Time.deltaTime * 10;			
			yield return null;			
		}
	}
	#endregion
}
