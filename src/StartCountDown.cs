using UnityEngine;

/// <summary>
/// The race-start countdown. CheckPoint leaves every car's canControl alone until start is true.
/// The count runs on scaled time, so a pause halts it.
/// </summary>
public class StartCountDown : MonoBehaviour {

	public static bool start;
	public float countDown = 3;

	void Start () {
		// Statics outlive scene loads, so each race starts held.
		start = false;
	}

	void Update () {
		countDown -= Time.deltaTime;
		if (countDown <= 0) {
			start = true;
		}
	}
}
