/*
 * Expands each object tagged MovingBrickCreator into a row of BricksCount MovingBrick prefab
 * instances. They are laid along the creator's forward axis from its position and given its
 * rotation and MovingDistance. Creators with missing or invalid params spawn nothing and only set
 * levelError. Every creator is destroyed afterwards either way.
 */
using UnityEngine;

public class MovingBrickController : MonoBehaviour {

	private bool			levelError 	= false;

	public static MovingBrickController getMovingBrickController(GameObject controllerGO){
		
		MovingBrickController movingBrickController = controllerGO.AddComponent<MovingBrickController>();
		movingBrickController.initialize();
		
		return movingBrickController;
	}

	public void initialize(){
		
		GameObject[] movingBrickCreators = GameObject.FindGameObjectsWithTag("MovingBrickCreator");
		
		foreach(GameObject movingBrickParamObject in movingBrickCreators){
			
			MovingBrickParams movingBrickParams = movingBrickParamObject.GetComponent<MovingBrickParams>();
			
			if(movingBrickParams == null){
				
				levelError = true;
				SLog.logError("MovingBrickController: Element don't have MovingBrickParams");
				
			}else{
				
				if(movingBrickParams.isValuesHaveErrors()){
					
					levelError = true;
				}else{

					// Brick i sits i units forward before getRoundedVector is applied. Example: a
					// creator at (2,0,0) facing +z with BricksCount 3 spawns bricks near (2,0,0),
					// (2,0,1) and (2,0,2).
					for(int i = 0; i < movingBrickParams.BricksCount; i++){

						Vector3 position = SimpleOperations.getRoundedVector(
							movingBrickParamObject.transform.position + movingBrickParamObject.transform.forward * i,
							true);

						GameObject createdBrick = Instantiate(ResourcesBase.load("Prefabs/Elements/MovingBrick") as GameObject, 
							                                                  position, movingBrickParamObject.transform.rotation);

						createdBrick.name = "MovingBrick";

						ElementMovingBrick.getElement(createdBrick, movingBrickParams.MovingDistance);

					}
				}
			}
			
			// Destroy takes effect at the end of the frame, so the creator still exists during the
			// rest of this setup.
			Destroy(movingBrickParamObject);
		}

		movingBrickCreators = null;
	}

	public bool isLevelElementsHaveErrors(){

		return levelError;
	}

}
