using UnityEngine;

public class Level : MonoBehaviour {

	public GameObject[] AllLevel;
	int currentlevel;
	// Use this for initialization
	void Start () {
		currentlevel = PlayerPrefs.GetInt ("Level");
		for (int i = 0; i < AllLevel.Length; i++) {
			// Saved level numbers start at 1, so entry i shows level i+1; only that one stays
			// active.
			if(i==currentlevel-1){
				AllLevel[i].SetActive(true);
			}else{
				AllLevel[i].SetActive(false);
			}
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
