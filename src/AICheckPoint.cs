/*
 * One AI car's lap counter, reset to -1 at start and raised by CheckPoint triggers.
 */
using UnityEngine;
using UnityEngine.UI;

public class AICheckPoint : MonoBehaviour {
	public Transform checkPoint;
	public Vector3 startPos;
	public float currentLap = -1;

	void Start () {
		Time.timeScale = 1;
		currentLap = -1;
		startPos = transform.position;
		


	}
	void Update () {

		
	}


}
