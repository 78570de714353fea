/*
 * Runs a race from each checkpoint trigger: Start picks the player's bike and resets shared lap
 * state, Update shows the score card and sets car control once the countdown flag is on, and
 * OnTriggerEnter counts laps and records finishers. A lap counts only when a car enters the
 * checkpoint named by its own CarCheckPoint or AICheckPoint, so other checkpoints it crosses leave
 * its count alone. The player's count lives in CarCheckPoint statics, each AI car's in its
 * AICheckPoint. A car finishes when its count equals CarCheckPoint.totalLap; it fills the next
 * name row, and a player finishing first or second is paid.
 */
using UnityEngine;
using UnityEngine.UI;
public class CheckPoint : MonoBehaviour {

		/// <summary>
		/// Indexed by SelectBike minus one, so entry 0 is the bike stored as 1.
		/// </summary>
		public Transform[] playerBike;
		public GameObject scoreCard;
		/// <summary>
		/// Score card rows, filled in finishing order by place; each finisher recorded at this
		/// checkpoint needs its own entry.
		/// </summary>
		public Text[] name;
		public Transform playerTransform;
		/// <summary>
		/// Next free slot in name. After place++ it is the place just recorded. Each instance keeps its
		/// own count, starting at 0 each scene.
		/// </summary>
		int place;
		public Text Lap;
		public Text TotalLap1;
		/// <summary>
		/// Needs six cars, where index k pairs with tag AI(k+1) and each carries AICheckPoint and
		/// EnemyRCCCarController.
		/// </summary>
		public Transform[] Enemy;
		public int selectBike;
		public GameObject pause;
	   void Start () {
				// Resets time in case the scene was reloaded from the pause menu, where
				// Accelaration.Pause sets it to 0.
				Time.timeScale = 1;
		selectBike = PlayerPrefs.GetInt ("SelectBike");		
				// Picks the bike at index SelectBike - 1; if no index matches, playerTransform
				// keeps its Inspector value.
				for (int i = 0; i < playerBike.Length; i++) {
						if (i == selectBike-1) {
								playerTransform = playerBike [i];

						}
				}
				scoreCard.SetActive (false);
		Lap.text = "1";
		// Starts at -1 so the first pass of the player's own checkpoint brings it to 0, which the
		// label shows as lap 1.
		CarCheckPoint.currentLap = -1;

		// CarCheckPoint.Start writes the same lap values, so either Start may run first.
		CarCheckPoint.totalLap = PlayerPrefs.GetInt ("Lap");
			TotalLap1.text = "/" + CarCheckPoint.totalLap.ToString ();
			pause.SetActive (true);
			
		}
	void Update (){
				// Runs regardless of the countdown, so the score card appears as soon as the
				// player's count reaches the total.
				if (CarCheckPoint.currentLap == CarCheckPoint.totalLap) {
						scoreCard.SetActive (true);
						pause.SetActive (false);

				}
			// Until StartCountDown.start is set, control flags are left alone here; afterwards
			// they are rewritten every frame, so a finished car stays stopped and every other car
			// is re-enabled.
			if (StartCountDown.start) {
		if (CarCheckPoint.currentLap == CarCheckPoint.totalLap) {

			// Uses the RCCCarControllerV2 on the bike at the same index chosen in Start.
			playerBike [selectBike-1].GetComponent<RCCCarControllerV2> ().canControl = false;
					
				} else {
					playerBike [selectBike-1].GetComponent<RCCCarControllerV2> ().canControl = true;

				}

				// The same test repeats for each of the six enemies, each against the shared
				// player total.
				if (Enemy [0].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
					Enemy [0].GetComponent<EnemyRCCCarController> ().canControl = false;

				} else {
					Enemy [0].GetComponent<EnemyRCCCarController> ().canControl = true;

				}


				if (Enemy [1].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
					Enemy [1].GetComponent<EnemyRCCCarController> ().canControl = false;

				} else {
					Enemy [1].GetComponent<EnemyRCCCarController> ().canControl = true;

				}

				if (Enemy [2].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
					Enemy [2].GetComponent<EnemyRCCCarController> ().canControl = false;

				} else {
					Enemy [2].GetComponent<EnemyRCCCarController> ().canControl = true;

				}

				if (Enemy [3].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
					Enemy [3].GetComponent<EnemyRCCCarController> ().canControl = false;

				} else {
					Enemy [3].GetComponent<EnemyRCCCarController> ().canControl = true;

				}

				if (Enemy [4].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
					Enemy [4].GetComponent<EnemyRCCCarController> ().canControl = false;

				} else {
					Enemy [4].GetComponent<EnemyRCCCarController> ().canControl = true;

				}

				if (Enemy [5].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
					Enemy [5].GetComponent<EnemyRCCCarController> ().canControl = false;

				} else {
					Enemy [5].GetComponent<EnemyRCCCarController> ().canControl = true;

				}
			}

	}

	void OnTriggerEnter(Collider collider)
		{
		// Lap counting only reacts to the tags Player and AI1 to AI6; any other collider falls
		// through to the finish checks, which also test tags.
		if (collider.gameObject.tag == "Player") 
		{

		// Only the player's own assigned checkpoint advances the lap.
		if (transform == playerTransform.GetComponent<CarCheckPoint> ().checkPoint.transform)
			
				{
						// With totalLap 3, passes take the count from -1 to 0, 1, 2, 3, so the
						// race ends on the fourth pass and the label shows 1, 2, 3.
						CarCheckPoint.currentLap++;
					// On the finishing pass the label stays at the last lap instead of showing
					// totalLap + 1.
					if(CarCheckPoint.totalLap!=CarCheckPoint.currentLap)
					{
					Lap.text=(CarCheckPoint.currentLap+1).ToString();
					}

						TotalLap1.text = "/" + CarCheckPoint.totalLap.ToString ();
					
				}
		
		}
		if(collider.gameObject.tag=="AI1")
		{
			// AI tags map to Enemy by index, AI1 to Enemy[0] through AI6 to Enemy[5].
			if (transform == Enemy [0].GetComponent<AICheckPoint> ().checkPoint.transform) {
				Enemy [0].GetComponent<AICheckPoint> ().currentLap++;
				}
		}
		if(collider.gameObject.tag=="AI2")
		{

			if (transform == Enemy [1].GetComponent<AICheckPoint> ().checkPoint.transform) {
				Enemy [1].GetComponent<AICheckPoint> ().currentLap++;
			}
		}
		if(collider.gameObject.tag=="AI3")
		{

			if (transform == Enemy [2].GetComponent<AICheckPoint> ().checkPoint.transform) {
				Enemy [2].GetComponent<AICheckPoint> ().currentLap++;
			}
		}
		if(collider.gameObject.tag=="AI4")
		{

			if (transform == Enemy [3].GetComponent<AICheckPoint> ().checkPoint.transform) {
				Enemy [3].GetComponent<AICheckPoint> ().currentLap++;
			}
		}
		if(collider.gameObject.tag=="AI5")
		{

			if (transform == Enemy [4].GetComponent<AICheckPoint> ().checkPoint.transform) {
				Enemy [4].GetComponent<AICheckPoint> ().currentLap++;
			}
		}
		if(collider.gameObject.tag=="AI6")
		{

			if (transform == Enemy [5].GetComponent<AICheckPoint> ().checkPoint.transform) {
				Enemy [5].GetComponent<AICheckPoint> ().currentLap++;
			}
		}

				// Runs after the lap increment above, so the pass that makes the count equal the
				// total also records the finish; place belongs to this instance, so positions are
				// counted per checkpoint.
				if (CarCheckPoint.totalLap == CarCheckPoint.currentLap) {
						if (collider.gameObject.tag == "Player") {
				name [place].text = collider.gameObject.name;


				// place now holds the player's position: 1 or 2 pays Rupees and unlocks the next
				// level, and 3 or worse gives nothing.
				place++;
				if (place==1) {
										// First-place pay is 5000 + 5000 × Level, so Level 1 gives
										// 10000 and Level 16 gives 85000; a Level outside 1 to 16
										// pays nothing.
										if (PlayerPrefs.GetInt ("Level") == 1) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 10000);
										} else if (PlayerPrefs.GetInt ("Level") == 2) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 15000);
										} else if (PlayerPrefs.GetInt ("Level") == 3) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 20000);
										} else if (PlayerPrefs.GetInt ("Level") == 4) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 25000);
				} else if (PlayerPrefs.GetInt ("Level") == 5) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 30000);
										} else if (PlayerPrefs.GetInt ("Level") == 6) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 35000);
				} else if (PlayerPrefs.GetInt ("Level") == 7) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 40000);
										} else if (PlayerPrefs.GetInt ("Level") == 8) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 45000);
				} else if (PlayerPrefs.GetInt ("Level") == 9) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 50000);
										} else if (PlayerPrefs.GetInt ("Level") == 10) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 55000);
				} else if (PlayerPrefs.GetInt ("Level") == 11) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 60000);
										} else if (PlayerPrefs.GetInt ("Level") == 12) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 65000);
				} else if (PlayerPrefs.GetInt ("Level") == 13) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 70000);
										} else if (PlayerPrefs.GetInt ("Level") == 14) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 75000);
				} else if (PlayerPrefs.GetInt ("Level") == 15) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 80000);
										} else if (PlayerPrefs.GetInt ("Level") == 16) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 85000);
				}

				// Raises LevelUnlock to Level + 1 only when it is not already past the current
				// level, so replaying an earlier level never lowers it.
				if (PlayerPrefs.GetInt ("LevelUnlock") <= PlayerPrefs.GetInt ("Level")) {
						PlayerPrefs.SetInt ("LevelUnlock",PlayerPrefs.GetInt ("Level")+1); 
					}
								} else if (place == 2) {
										// Second place pays half the first-place amount, 2500 +
										// 2500 × Level; for example, Level 4 gives 12500.
										if (PlayerPrefs.GetInt ("Level") == 1) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 5000);
										} else if (PlayerPrefs.GetInt ("Level") == 2) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 7500);
										} else if (PlayerPrefs.GetInt ("Level") == 3) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 10000);
										} else if (PlayerPrefs.GetInt ("Level") == 4) {
						PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 12500);
					} else if (PlayerPrefs.GetInt ("Level") == 5) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 15000);
										} else if (PlayerPrefs.GetInt ("Level") == 6) {
						PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 17500);
					} else if (PlayerPrefs.GetInt ("Level") == 7) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 20000);
										} else if (PlayerPrefs.GetInt ("Level") == 8) {
						PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 22500);
					} else if (PlayerPrefs.GetInt ("Level") == 9) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 25000);
										} else if (PlayerPrefs.GetInt ("Level") == 10) {
						PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 27500);
					} else if (PlayerPrefs.GetInt ("Level") == 11) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 30000);
										} else if (PlayerPrefs.GetInt ("Level") == 12) {
						PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 32500);
					} else if (PlayerPrefs.GetInt ("Level") == 13) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 35000);
										} else if (PlayerPrefs.GetInt ("Level") == 14) {
						PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 37500);
					} else if (PlayerPrefs.GetInt ("Level") == 15) {
												PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 40000);
										} else if (PlayerPrefs.GetInt ("Level") == 16) {
						PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 42500);
					}

					if (PlayerPrefs.GetInt ("LevelUnlock") <= PlayerPrefs.GetInt ("Level")) {
						PlayerPrefs.SetInt ("LevelUnlock",PlayerPrefs.GetInt ("Level")+1); 
					}

								}


						}
				}


						// An AI finisher takes the next row and loses control at once, and Update
						// then keeps it stopped each frame.
						if (Enemy [0].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
								if (collider.gameObject.tag == "AI1") {
										name [place].text = collider.gameObject.name;
										place++;
										Enemy [0].GetComponent<EnemyRCCCarController> ().canControl = false;
								}
						}
						if (Enemy [1].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
								if (collider.gameObject.tag == "AI2") {
										name [place].text = collider.gameObject.name;
										place++;
										Enemy [1].GetComponent<EnemyRCCCarController> ().canControl = false;
								}
						}
						if (Enemy [2].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
								if (collider.gameObject.tag == "AI3") {
										name [place].text = collider.gameObject.name;
					
										place++;
										Enemy [2].GetComponent<EnemyRCCCarController> ().canControl = false;
								}
						}
						if (Enemy [3].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
								if (collider.gameObject.tag == "AI4") {
										name [place].text = collider.gameObject.name;
					
										place++;
										Enemy [3].GetComponent<EnemyRCCCarController> ().canControl = false;
								}
						}
						if (Enemy [4].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
								if (collider.gameObject.tag == "AI5") {
										name [place].text = collider.gameObject.name;
					
										place++;
										Enemy [4].GetComponent<EnemyRCCCarController> ().canControl = false;
								}
						}
						if (Enemy [5].GetComponent<AICheckPoint> ().currentLap == CarCheckPoint.totalLap) {
								if (collider.gameObject.tag == "AI6") {
										name [place].text = collider.gameObject.name;
					
										place++;
										Enemy [5].GetComponent<EnemyRCCCarController> ().canControl = false;
								}
						}

	}

}
