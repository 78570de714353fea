/*
 * Drives a level-and-lap picker menu. Start reads the saved unlock count, shows only the first
 * level panel and resets the lap to 1. The button handlers step the selected level or lap within
 * fixed bounds, playing the click clip each time. The lap is written to PlayerPrefs on every
 * change, while the level is saved only when Play starts loading the level scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSelection : MonoBehaviour {

	public Text LapText;
	int lap=1;
	int level = 1;
	public GameObject[] Level;
	public GameObject[] LevelLock;
	/// <summary>
	/// Overwritten in Start from PlayerPrefs, where a stored 0 (no key yet) becomes 1, so level 1
	/// stays playable.
	/// </summary>
	int levelunlock = 2;
	public AudioClip BC;
	// Use this for initialization
	void Start () {
		Loading.loading = false;
		lap = 1;
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("Lap",lap);
				LapText.text = lap.ToString ();
				levelunlock = PlayerPrefs.GetInt ("LevelUnlock");
				if (levelunlock == 0) {
						levelunlock = 1;
				}
		for (int i = 0; i < Level.Length; i++) {
			if(i==0){
				Level[i].SetActive(true);
			}else{
				Level[i].SetActive(false);
			}
		}
				for (int i = 0; i < Level.Length; i++) {
						if (i <= levelunlock - 1) {
								LevelLock [i].SetActive (false);

						} else {
					LevelLock [i].SetActive(false);
								Level [i] = LevelLock [i];

						}
				}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Play(){
		gameObject.GetComponent<AudioSource> ().clip = BC;
		gameObject.GetComponent<AudioSource> ().Play ();
		// Only levels up to the unlocked count load; for example, with levelunlock 3, selecting
		// level 4 just plays the click.
		if(level<=levelunlock){
						Loading.loading = true;
						PlayerPrefs.SetInt ("Level", level);
						Application.LoadLevelAsync ("Level");
						
				}
	}
	public void LevelNext(){
		gameObject.GetComponent<AudioSource> ().clip = BC;
		gameObject.GetComponent<AudioSource> ().Play ();
		// Level is 1-based and capped at 16; the loop shows panel index level-1 and hides the
		// rest.
		if(level<16){
			level++;	
		}
		for (int i = 0; i < Level.Length; i++) {
			if(i==level-1){
				Level[i].SetActive(true);
			}else{
				Level[i].SetActive(false);
			}
		}
	}
	public void LevelPrevious(){
		gameObject.GetComponent<AudioSource> ().clip = BC;
		gameObject.GetComponent<AudioSource> ().Play ();
		if(level>1){
			level--;	
		}
		for (int i = 0; i < Level.Length; i++) {
			if(i==level-1){
				Level[i].SetActive(true);
			}else{
				Level[i].SetActive(false);
			}
		}
	}
	public void Next(){
		gameObject.GetComponent<AudioSource> ().clip = BC;
		gameObject.GetComponent<AudioSource> ().Play ();
		// Lap runs from 1 to 6, and the value is saved even when already capped.
		if (lap < 6) {
			lap++;	
		}
		LapText.text = lap.ToString ();
		PlayerPrefs.SetInt ("Lap",lap);
	}

	public void Previous(){
		gameObject.GetComponent<AudioSource> ().clip = BC;
		gameObject.GetComponent<AudioSource> ().Play ();
		if (lap > 1) {
			lap--;	
		}
		LapText.text = lap.ToString ();
		PlayerPrefs.SetInt ("Lap",lap);
	}
	public void Back(){
				gameObject.GetComponent<AudioSource> ().clip = BC;
				gameObject.GetComponent<AudioSource> ().Play ();
		Loading.loading = true;
		Application.LoadLevelAsync ("MainMenu");
	}
		
}
