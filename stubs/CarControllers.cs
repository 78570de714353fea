// Stand-ins for the car controllers of a third-party car-driving asset (the physics is not
// rebuilt): only the two fields that CheckPoint and CarRanking use.
using UnityEngine;

/// <summary>
/// Stands for the player's car controller.
/// </summary>
public class RCCCarControllerV2 : MonoBehaviour {
	public bool canControl;
	public int rankCount;
}

/// <summary>
/// Stands for an opponent's car controller.
/// </summary>
public class EnemyRCCCarController : MonoBehaviour {
	public bool canControl;
	public int rankCount;
}
