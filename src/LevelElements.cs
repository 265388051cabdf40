/*
 * Indexes every scene object whose tag names a LevelElementType, giving each an element component
 * through a per-type factory. One index ties together the element array and three arrays of
 * scan-time coordinates. Smaller index lists for walkable bricks, teleports and lasers speed up
 * searches. Static elements are found by their stored coordinates, moving ones by their live
 * rounded transform. The class also counts keys and coins, opens the exit once every key is taken,
 * and pads a bounding box that detects the ball leaving the level. Problems found while scanning
 * only set levelError for the owner to read after initialize.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelElements : MonoBehaviour {

	/// <summary>
	/// Padding in world units added beyond the outermost element on every axis, on both the min and
	/// the max side.
	/// </summary>
	private const float LEVEL_BORDER_LENGTH = 3f;

	/// <summary>
	/// destroyElement sets a slot to null rather than shifting the array, so indices stay valid and
	/// lookups skip null entries.
	/// </summary>
	public LevelElementBase[] elements;

	/// <summary>
	/// Coordinates recorded at scan time, after optional rounding, for the same indices as
	/// elements. They are never updated, so they describe only static elements reliably.
	/// </summary>
	float[]	positionX;
	float[]	positionY;
	float[]	positionZ;

	/// <summary>
	/// Indices of elements whose isCanMoveOnElement was true at scan time. Collision probes and
	/// moving-brick lookups search only these.
	/// </summary>
	public	int[]	brickNums;
	int[]	teleportNums;
	int[]	laserNums;
	int[]	behindBallNums;

	/// <summary>
	/// -1 means no Exit was found. getElementExit then returns null.
	/// </summary>
	private int		exitNum = -1;

	private int		keysCount = 0;
	private int		keysReceived = 0;

	private int		coinsCount = 0;
	private int		coinsReceived = 0;

	private Vector3	levelBorderMax;
	private Vector3	levelBorderMin;

	private bool	levelError = false;

	public static LevelElements getLevelElements(GameObject levelElementsGO){

		LevelElements levelElements = levelElementsGO.AddComponent<LevelElements>();

		levelElements.initialize();
		
		return levelElements;
	}

	/// <summary>
	/// Filled on the first call and reused, since the enum's value set cannot change at runtime.
	/// </summary>
	private static System.Array levelElementTags = null;

	public static System.Array getLevelElementTags(){

		if(levelElementTags == null){

			levelElementTags = System.Enum.GetValues(typeof(LevelElementType));
		}

		return levelElementTags;
	}

	/// <summary>
	/// Each object's tag is parsed as a LevelElementType, and a factory is chosen for it. The index
	/// elementIndex matches across elements and the position arrays. numberInLevelElements stores it so
	/// destroyElement can clear the slot.
	/// </summary>
	public void initialize(){

		List<GameObject> allElementsGO = getLevelElementsGO();

		int allElementsCount = allElementsGO.Count;

		elements = new LevelElementBase[allElementsCount];
		
		positionX = new float[allElementsCount];
		positionY = new float[allElementsCount];
		positionZ = new float[allElementsCount];

		int brickCount = 0;
		int teleportCount = 0;
		int laserCount = 0;

		// Temporary arrays are sized for the worst case, with every element in one category, and
		// trimmed after the loop.
		int[] brickElementsTemp = new int[allElementsCount];
		int[] teleportTemp = new int[allElementsCount];
		int[] laserTemp = new int[allElementsCount];

		int elementIndex = 0;

		foreach(GameObject elementGO in allElementsGO){

			try{

				// The tag already matched an enum name in getLevelElementsGO. A type with no
				// branch below leaves its slot null, which is reported after the try.
				LevelElementType	type  = (LevelElementType)System.Enum.Parse(typeof(LevelElementType), 
				                                                                elementGO.tag);

				if(type == LevelElementType.Brick){
					
					elements[elementIndex] = ElementBrick.getElement(elementGO);

				}else if(type == LevelElementType.FallingBrick){
					
					elements[elementIndex] = ElementFallingBrick.getElement(elementGO);
					
				}else if(type == LevelElementType.IceBrick){
					
					elements[elementIndex] = ElementIceBrick.getElement(elementGO);
					
				}else if(type == LevelElementType.Key){
					
					elements[elementIndex] = ElementKey.getElement(elementGO);
					keysCount ++;
					
				}else if(type == LevelElementType.Exit){

					// A second Exit sets the error but still overwrites exitNum, so the last Exit
					// scanned is the one used.
					if(exitNum != -1){
						
						levelError = true;
						SLog.logError("LevelController: Only 1 element \"Exit\" must be on level!");
					}

					elements[elementIndex] = ElementExit.getElementExit(elementGO);
					exitNum = elementIndex;
					
				}else if(type == LevelElementType.Coin){
					
					elements[elementIndex] = ElementCoin.getElement(elementGO);
					coinsCount ++;

				}else if(type == LevelElementType.Thorns){
					
					elements[elementIndex] = ElementThorns.getElement(elementGO);
					
				}else if(type == LevelElementType.ThornsDynamic){
					
					elements[elementIndex] = ElementThornsDynamic.getElement(elementGO);
					
				}else if(type == LevelElementType.Springboard){

					elements[elementIndex] = ElementSpringboard.getElement(elementGO);

				}else if(type == LevelElementType.Timer){

					ElementTimer elementTimer = ElementTimer.getElement(elementGO);

					TimerParams timerParams = elementGO.GetComponent<TimerParams>();

					if(timerParams == null){

						levelError = true;
						SLog.logError("LevelController: Element Timer don't have TimerParams");

					}else{

						if(timerParams.isValuesHaveErrors()){

							levelError = true;
						}
					}

					elementTimer.setTimeBonus(timerParams.TimeBonus);

					Destroy(timerParams);

					elements[elementIndex] = elementTimer;

				}else if(type == LevelElementType.Teleport){

					elements[elementIndex] = ElementTeleport.getElement(elementGO);

					teleportTemp[teleportCount] = elementIndex;
					teleportCount ++;

				}else if(type == LevelElementType.HotBrick){

					elements[elementIndex] = ElementHotBrick.getElement(elementGO);

				}else if(type == LevelElementType.Fiery){
				
					elements[elementIndex] = ElementFiery.getElement(elementGO);
				
				}else if(type == LevelElementType.Roller){
				
					elements[elementIndex] = ElementRoller.getElement(elementGO, this);
				
				}else if(type == LevelElementType.MovingBrick){
				
					// No factory is used for moving bricks. The slot takes the ElementMovingBrick
					// component already present on the spawned object.
					elements[elementIndex] = elementGO.GetComponent<ElementMovingBrick>();	
				
				}else if(type == LevelElementType.Laser){

					elements[elementIndex] = ElementLaser.getElement(elementGO);
					laserTemp[laserCount] = elementIndex;
					laserCount++;

				}else if(type == LevelElementType.LaserButton){

					elements[elementIndex] = ElementLaserButton.getElement(elementGO);

				}else if(type == LevelElementType.Pill){

					elements[elementIndex] = ElementPill.getElement(elementGO);
				}

			}catch(System.Exception ex){

				// The exception text is logged only with debug logging on. The failure itself
				// still surfaces as a null slot and a level error just below.
				if(MainParams.isDebugLogOn()){
					SLog.logError("Exception: " + ex.Message);
				}
			}	
			
			if(elements[elementIndex] == null){
				
				levelError = true;
				SLog.logError("LevelController: Error in level element tag == " + elementGO.tag);
			}

			if(elements[elementIndex] != null){

				elements[elementIndex].numberInLevelElements = elementIndex;

				// Walkability is decided once, at scan time, to build brickNums.
				if(elements[elementIndex].isCanMoveOnElement()){

					brickElementsTemp[brickCount] = elementIndex;

					brickCount ++;
				}
			}
			
			Vector3 pos =  elementGO.transform.position;

			// The rounded position is written back to the transform, so the scene agrees with the
			// stored coordinates.
			if (MainParams.isRoundElementPosition ()) {

				pos = SimpleOperations.getRoundedVector(pos, false);
				elementGO.transform.position = pos;
			}
			
			// Every coordinate must be whole. Example: x 2.5 differs from its truncation 2, so the
			// position is flagged.
			if(isPositionHaveErrors(pos)){
				
				levelError = true;
				SLog.logError("LevelController: Element \"" + elementGO.tag + "\" have error in position: " + pos);
			}
			
			positionX[elementIndex] = pos.x;
			positionY[elementIndex] = pos.y;
			positionZ[elementIndex] = pos.z;
			
			elementIndex++;
		}

		allElementsGO.Clear();
		allElementsGO = null;

		// Copies only the filled prefix of each temporary array, so the stored arrays are exactly
		// as long as their counts.
		brickNums = new int[brickCount];

		for(int i = 0; i < brickCount; i++){

			brickNums[i] = brickElementsTemp[i];
		}

		brickElementsTemp = null;

		teleportNums = new int[teleportCount];

		for(int i = 0; i < teleportCount; i++){
			
			teleportNums[i] = teleportTemp[i];
		}

		teleportTemp = null;

		laserNums = new int[laserCount];

		for(int i = 0; i < laserCount; i++){
			
			laserNums[i] = laserTemp[i];
		}

		laserTemp = null;


		// Runs after all positions are stored, because findLevelBorder reads the position arrays
		// and moving-brick endpoints.
		levelBorderMin = findLevelBorder(false);
		levelBorderMax = findLevelBorder(true);

		// Duplicates are only logged and do not set levelError.
		checkDuplicateElementPosition();
	}

	public List<GameObject> getLevelElementsGO(){

		List<GameObject> result = new List<GameObject>();

		// FindObjectsOfType returns active objects only, so inactive tagged objects are never
		// indexed.
		GameObject[] all = FindObjectsOfType<GameObject>();

		foreach (GameObject go in all) {

			if(isLevelElementTag(go.tag)){

				result.Add(go);
			}
		}

		return result;
	}

	/// <summary>
	/// Compares the tag against each enum name in turn and returns true on the first exact,
	/// case-sensitive match.
	/// </summary>
	public bool isLevelElementTag(string tag){

		foreach(LevelElementType type in getLevelElementTags()){

			if(tag == type.ToString()){

				return true;
			}
		}

		return false;
	}

	public void destroyElement(LevelElementBase element){

		// The index is read before the element destroys itself, and the slot is cleared
		// afterwards.
		int elementNumber = element.numberInLevelElements;

		element.destroyElement();

		elements[elementNumber] = null;
	}

	public bool isLevelElementsHaveErrors(){

		return levelError;
	}

	/// <summary>
	/// With no keys (0 == 0) this is true, but the exit is only opened from onKeyReceived.
	/// </summary>
	public bool isAllKeysReceived(){

		if(keysReceived == keysCount){

			return true;
		}

		return false;
	}

	public int getKeysCount(){

		return keysCount;
	}

	/// <summary>
	/// Each call counts one more key, and the exit opens on the call where the count reaches
	/// keysCount.
	/// </summary>
	public void onKeyReceived(ElementKey key){

		keysReceived ++;

		destroyElement(key);

		if(isAllKeysReceived()){

			// A level with no Exit has nothing to open.
			ElementExit exit = getElementExit();

			if(exit != null){

				exit.setOpen();
			}
		}
	}

	public int getCoinsCount(){

		return coinsCount;
	}

	public int getCoinsReceived(){

		return coinsReceived;
	}

	public void onCoinReceived(ElementCoin coin){

		coinsReceived ++;
		destroyElement(coin);
	}

	public ElementExit getElementExit(){

		if(exitNum != -1 && elements[exitNum] != null){

			return (ElementExit)elements[exitNum];
		}

		return null;
	}

	/// <summary>
	/// Returns the first other teleport in scan order with the same colour type. With three of one
	/// colour, the entry never reaches the third.
	/// </summary>
	public ElementTeleport getLinkedTeleport(ElementTeleport teleport){

		for(int i = 0; i < teleportNums.Length; i++){

			int teleNum = teleportNums[i];

			if(teleNum != teleport.numberInLevelElements){
				
				ElementTeleport tele = (ElementTeleport)elements[teleNum];

				if(tele.getColorType() == teleport.getColorType()){

					return tele;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Returns only the first matching laser in scan order, while changeLinkedLasersState below
	/// toggles all of them.
	/// </summary>
	public ElementLaser getLinkedLaser(ElementLaserButton laserButton){

		for(int i = 0; i < laserNums.Length; i++){
			
			int laserNum = laserNums[i];

			ElementLaser laser = (ElementLaser)elements[laserNum];
				
			if(laser.getColorType() == laserButton.getColorType()){
					
				return laser;
			}
		}

		return null;
	}

	public void changeLinkedLasersState(ElementLaserButton laserButton){

		for(int i = 0; i < laserNums.Length; i++){
			
			int laserNum = laserNums[i];
			
			ElementLaser laser = (ElementLaser)elements[laserNum];
			
			if(laser.getColorType() == laserButton.getColorType()){

				laser.changeLaserState();
			}
		}
	}

	/// <summary>
	/// Static elements match by exact comparison with their stored coordinates. Moving ones are
	/// rounded from their live transform and compared with Vector3 ==, which Unity treats as
	/// approximate. If several elements share a cell, the lowest index wins.
	/// </summary>
	public LevelElementBase getElementByPosition(Vector3 position){

		for(int i = 0; i < elements.Length; i++){

			LevelElementBase element = elements[i];

			if(element != null){

				if(element.isStaticPosition()){

					if(position.x == positionX[i] &&
					   position.y == positionY[i] &&
					   position.z == positionZ[i])
					{
						return element;
					}

				}else{

					Vector3 elementPosition = element.getTransform().position;

					elementPosition = SimpleOperations.getRoundedVector(elementPosition, false);

					if(elementPosition == position){

						return element;
					}
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Searches only walkable slots of type MovingBrick and compares their unrounded live position
	/// with Vector3 ==.
	/// </summary>
	public LevelElementBase getMovingBrickByPosition(Vector3 position){
		
		for(int i = 0; i < brickNums.Length; i++){
			
			LevelElementBase element = elements[brickNums[i]];
			
			if(element != null &&
			   element.getElementType() == LevelElementType.MovingBrick && 
			   element.getTransform().position == position){

				 
				return element;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the first walkable brick, in brickNums order, whose box overlaps the probe on all
	/// three axes.
	/// </summary>
	public LevelElementBase getCollisionBrick(Vector3 position, float radius){

		for(int i = 0; i < brickNums.Length; i++){
			
			LevelElementBase brick = elements[brickNums[i]];

			if(brick != null){

				if(brick.isStaticPosition()){

					if(checkStaticBrickCollision(position, radius, brickNums[i])){

						return brick;
					}

				}else{

					Vector3 centerPos = brick.getTransform().position;

					if(checkBrickCollision(position, radius, centerPos)){
						
						return brick;
					}
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Box overlap test, with each axis allowed radius + 0.5. Example: brick at (0,0,0) and radius
	/// 0.001: a probe at y 0.5 overlaps (0.5 ≤ 0.501), while y 0.6 does not.
	/// </summary>
	private bool checkBrickCollision(Vector3 ballPosition, float ballRadius, Vector3 brickPosition){

		float brickSize = 0.5f;

		if(Mathf.Abs(ballPosition.x - brickPosition.x) > (ballRadius + brickSize)){

			return false;
		}
		
		if(Mathf.Abs(ballPosition.y - brickPosition.y) > (ballRadius + brickSize)){
			
			return false;
		}

		if(Mathf.Abs(ballPosition.z - brickPosition.z) > (ballRadius + brickSize)){
			
			return false;
		}

		return true;
	}

	/// <summary>
	/// Same test as checkBrickCollision, but against the brick's stored scan-time coordinates.
	/// </summary>
	private bool checkStaticBrickCollision(Vector3 ballPosition, float ballRadius, int brickNum){

		float brickSize = 0.5f;
		
		if(Mathf.Abs(ballPosition.x - positionX[brickNum]) > (ballRadius + brickSize)){
			
			return false;
		}
		
		if(Mathf.Abs(ballPosition.y - positionY[brickNum]) > (ballRadius + brickSize)){
			
			return false;
		}
		
		if(Mathf.Abs(ballPosition.z - positionZ[brickNum]) > (ballRadius + brickSize)){
			
			return false;
		}
		
		return true;
	}

	public ElementsAround getElementsAroundBall(ElementBall ball){

		// Index i is cast to ElementsAroundType, so the enum values must run from 0 to
		// getElementsCount() - 1 in the order ElementsAround expects.
		int elementsCount = ElementsAround.getElementsCount();

		LevelElementBase[] elementsAround = new LevelElementBase[elementsCount];

		for(int i = 0; i < elementsCount; i++){

			ElementsAroundType type = (ElementsAroundType)i;

			Vector3 posAround = ball.getPositionAround(type);

			elementsAround[i] = getElementByPosition(posAround);
		}

		return ElementsAround.getElementsAround(elementsAround);
	}

	/// <summary>
	/// Requires the ball to have a linked moving brick. Center is that brick itself. Only the
	/// bottom-forward, bottom-left and bottom-right neighbours are looked up, using the ball's
	/// forward and right axes, and every other direction is null.
	/// </summary>
	public ElementsAround getMovingBricksAroundBall(ElementBall ball){
		
		int elementsCount = ElementsAround.getElementsCount();
		
		LevelElementBase[] elementsAround = new LevelElementBase[elementsCount];
		
		ElementMovingBrick	mBrick = ball.getLinkedMovingBrick();

		Vector3	mBrickPos = mBrick.getTransform().position;
		
		for(int i = 0; i < elementsCount; i++){ 

			ElementsAroundType type = (ElementsAroundType)i;

			if(type == ElementsAroundType.Center){

				elementsAround[i] = mBrick;

			}else if(type == ElementsAroundType.BottomForward){

				elementsAround[i] = getMovingBrickByPosition(mBrickPos + ball.getTransform().forward);

			}else if(type == ElementsAroundType.BottomLeft){

				elementsAround[i] = getMovingBrickByPosition(mBrickPos - ball.getTransform().right);

			}else if(type == ElementsAroundType.BottomRight){
				
				elementsAround[i] = getMovingBrickByPosition(mBrickPos + ball.getTransform().right);

			}else{

				elementsAround[i] = null;
			}
		}
		
		return ElementsAround.getElementsAround(elementsAround);
	}


	/// <summary>
	/// The ball counts as fallen only when strictly beyond the padded box on some axis. Sitting
	/// exactly on the border is still inside.
	/// </summary>
	public bool isBallFallFromLevel(Vector3 ballPosition){

		if(ballPosition.x < levelBorderMin.x ||
		   ballPosition.y < levelBorderMin.y ||
		   ballPosition.z < levelBorderMin.z ||
		   ballPosition.x > levelBorderMax.x ||
		   ballPosition.y > levelBorderMax.y ||
		   ballPosition.z > levelBorderMax.z){

			return true;
		}

		return false;
	}

	public Vector3 getLevelBorder(bool max){

		if(max){

			return levelBorderMax;
		}

		return levelBorderMin;
	}

	private bool isPositionHaveErrors(Vector3 position){

		if(position.x != (int)position.x){

			return true;
		}

		if(position.y != (int)position.y){
			
			return true;
		}

		if(position.z != (int)position.z){
			
			return true;
		}

		return false;
	}

	/// <summary>
	/// Seeds from the first slot, so at least one element must have been scanned. Moving bricks
	/// contribute both path endpoints instead of their stored position. Example: x spanning -2 to 5
	/// gives border x -5 at the min and 8 at the max.
	/// </summary>
	private Vector3	findLevelBorder(bool max){

		float x = positionX[0];
		float y = positionY[0];
		float z = positionZ[0];

		for(int i = 0; i < elements.Length; i++){

			// A slot left null by a failed factory counts by its scanned position.
			if(elements[i] != null && elements[i].getElementType() == LevelElementType.MovingBrick){

				ElementMovingBrick	mBrick = (ElementMovingBrick)elements[i];

				for(int j = 0; j < 2; j++){

					Vector3 mBrickPos;

					if(j == 0){

						mBrickPos = mBrick.getFromPoint();

					}else{

						mBrickPos = mBrick.getToPoint();
					}

					if(max){
						
						if(mBrickPos.x > x){
							x = mBrickPos.x;
						}
						if(mBrickPos.y > y){
							y = mBrickPos.y;
						}			
						if(mBrickPos.z > z){
							z = mBrickPos.z;
						}
						
					}else{
						
						if(mBrickPos.x < x){
							x = mBrickPos.x;
						}
						if(mBrickPos.y < y){
							y = mBrickPos.y;
						}
						if(mBrickPos.z < z){
							z = mBrickPos.z;
						}
					}
				}

			}else if(max){

				if(positionX[i] > x){
					x = positionX[i];
				}
				if(positionY[i] > y){
					y = positionY[i];
				}			
				if(positionZ[i] > z){
					z = positionZ[i];
				}

			}else{

				if(positionX[i] < x){
					x = positionX[i];
				}
				if(positionY[i] < y){
					y = positionY[i];
				}
				if(positionZ[i] < z){
					z = positionZ[i];
				}
			}
		}

		if(max){

			x = x + LEVEL_BORDER_LENGTH;
			y = y + LEVEL_BORDER_LENGTH;
			z = z + LEVEL_BORDER_LENGTH;

		}else{

			x = x - LEVEL_BORDER_LENGTH;
			y = y - LEVEL_BORDER_LENGTH;
			z = z - LEVEL_BORDER_LENGTH;
		}

		return new Vector3(x, y, z);
	}

	private void checkDuplicateElementPosition(){

		// Holds indices still eligible as duplicate partners. A matched pair is removed so it is
		// not reported again from the other side.
		List<int> numbers = new List<int>();

		for(int i = 0; i < elements.Length; i++){

			numbers.Add(i);
		}

		for(int i = 0; i < elements.Length; i++){

			// Slots left null by a failed factory are skipped; the level error is already set.
			if(elements[i] == null){
				continue;
			}

			Vector3 position = elements[i].getTransform().position;

			// Iterates over a snapshot, because numbers is modified inside the loop. Positions
			// come from live transforms.
			foreach(int n in numbers.ToArray()){

				if((i != n) && elements[n] != null &&
				    position == elements[n].getTransform().position){

					SLog.log("Duplicate element at position " + position.ToString() + 
					         ". Elements: " + elements[i].getElementType().ToString() + 
					         ", " + elements[n].getElementType().ToString());

					numbers.Remove(n);
					numbers.Remove(i);
				}
			}
		}
	}

}
