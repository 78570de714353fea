using UnityEngine;

/// <summary>
/// The loading screen. Scripts set loading true just before they ask for another scene and false
/// when a scene opens; LoadingScreen is shown exactly while it is true.
/// </summary>
public class Loading : MonoBehaviour {

	public static bool loading;
	public GameObject LoadingScreen;

	void Update () {
		LoadingScreen.SetActive (loading);
	}
}
