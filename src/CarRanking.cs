/*
 * Each frame copies rankCount into checkpointCounter from the player controller if the object has
 * one, else from the enemy controller.
 */
using UnityEngine;

public class CarRanking : MonoBehaviour {
	public int checkpointCounter;
	public int rank;
	public int distanceFromNextCheckpoint=30;
	
	

	void Update (){

		if (gameObject.GetComponent<RCCCarControllerV2>()) {
			checkpointCounter = transform.GetComponent<RCCCarControllerV2> ().rankCount;
		} else {
			checkpointCounter = transform.GetComponent<EnemyRCCCarController> ().rankCount;
		}

	}

}
