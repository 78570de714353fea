/*
 * Player lap state kept in statics for CheckPoint to read; Start resets the count to -1 and reads
 * the lap total.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarCheckPoint : MonoBehaviour {
	public Transform checkPoint;
		public static float currentLap = -1;
		public static Vector3 startPos;
		public static int totalLap;
		

	void Start () {
				Time.timeScale = 1;
		currentLap = -1;
		totalLap = PlayerPrefs.GetInt ("Lap");
		startPos = transform.position;
		

		}

	void Update () {


		}


}
