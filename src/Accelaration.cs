/*
 * Pause-menu buttons: Pause and Resume swap the menu and pause button and set Time.timeScale to 0
 * or 1, while Restart and Home flag Loading.loading and load a level asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;

public class Accelaration : MonoBehaviour {

		public GameObject PauseMenu;
		public GameObject PauseBtn;
				public void Start() {
					Time.timeScale = 1;
			// Cleared on each scene start because Restart and Home set it before loading.
			Loading.loading = false;
			PauseMenu.SetActive (false);
			PauseBtn.SetActive (true);
				

					
				}
	void Update ()
				{
				}
		public void Pause(){
		PauseBtn.SetActive (false);
		PauseMenu.SetActive (true);
				Time.timeScale = 0;
	}

		public void Resume(){
				Time.timeScale = 1;
		PauseBtn.SetActive (true);
		PauseMenu.SetActive (false);
	}

		public void Restart() {
				Loading.loading = true;
				Application.LoadLevelAsync(Application.loadedLevel);
		}
				public void Home() {
					Loading.loading = true;
					Application.LoadLevelAsync("MainMenu");
				}
}
