using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part on the stand-in: builds the level-selection screen and then the "Level"
/// scene with the game's scripts wired as the scenes would wire them, sends Start, Update, button
/// clicks and checkpoint crossings, and prints what a player would see. The tests open the same
/// scenes.
/// </summary>
public static class Program {

	public static List<GameObject> scene = new List<GameObject> ();
	public static Loading loading;
	public static Level level;
	public static Accelaration menu;

	public static GameObject Make (string name) {
		GameObject gameObject = new GameObject (name);
		scene.Add (gameObject);
		return gameObject;
	}

	static GameObject[] MakeAll (string name, int count) {
		return Enumerable.Range (1, count).Select (n => Make (name + " " + n)).ToArray ();
	}

	public static void Send (string methodName) {
		foreach (GameObject gameObject in scene.ToArray ()) {
			gameObject.SendMessage (methodName);
		}
	}

	static string Shown (IEnumerable<GameObject> objects) {
		return string.Join (", ", objects.Where (gameObject => gameObject.activeSelf).Select (gameObject => gameObject.name));
	}

	static void AddLoadingScreen () {
		loading = Make ("Loading").AddComponent<Loading> ();
		loading.LoadingScreen = Make ("LoadingScreen");
	}

	/// <summary>
	/// Opens the level-selection screen: three level pages, each with its lock object.
	/// </summary>
	public static LevelSelection OpenSelection () {
		scene.Clear ();
		GameObject screen = Make ("LevelSelection");
		screen.AddComponent<AudioSource> ();
		LevelSelection selection = screen.AddComponent<LevelSelection> ();
		selection.LapText = Make ("LapText").AddComponent<Text> ();
		selection.Level = MakeAll ("Level page", 3);
		selection.LevelLock = MakeAll ("Lock of level", 3);
		AddLoadingScreen ();
		Send ("Start");
		return selection;
	}

	/// <summary>
	/// Opens the "Level" scene for the saved Level and Lap, with the bike that the bike screen
	/// saves, the player's car and six opponents tagged AI1..AI6.
	/// </summary>
	public static CheckPoint OpenRace () {
		scene.Clear ();
		Application.loadedLevel = 2;
		PlayerPrefs.SetInt ("SelectBike", 1);
		level = Make ("Level").AddComponent<Level> ();
		level.AllLevel = MakeAll ("Environment", 3);
		AddLoadingScreen ();
		menu = Make ("PauseMenuScript").AddComponent<Accelaration> ();
		menu.PauseMenu = Make ("PauseMenu");
		menu.PauseBtn = Make ("PauseBtn");
		Make ("CountDown").AddComponent<StartCountDown> ();
		CheckPoint race = Make ("CheckPoint").AddComponent<CheckPoint> ();
		race.scoreCard = Make ("ScoreCard");
		race.pause = menu.PauseBtn;
		race.Lap = Make ("Lap").AddComponent<Text> ();
		race.TotalLap1 = Make ("TotalLap").AddComponent<Text> ();
		race.name = MakeAll ("Name", 7).Select (slot => slot.AddComponent<Text> ()).ToArray ();
		GameObject player = Make ("Player");
		player.tag = "Player";
		player.AddComponent<Collider> ();
		player.AddComponent<RCCCarControllerV2> ();
		player.AddComponent<CarCheckPoint> ().checkPoint = race.transform;
		race.playerBike = new[] { player.transform };
		GameObject[] opponents = MakeAll ("Opponent", 6);
		for (int n = 0; n < opponents.Length; n++) {
			opponents [n].tag = "AI" + (n + 1);
			opponents [n].AddComponent<Collider> ();
			opponents [n].AddComponent<EnemyRCCCarController> ();
			opponents [n].AddComponent<AICheckPoint> ().checkPoint = race.transform;
		}
		race.Enemy = opponents.Select (opponent => opponent.transform).ToArray ();
		Send ("Start");
		return race;
	}

	/// <summary>
	/// The car drives through the race's checkpoint trigger.
	/// </summary>
	public static void Cross (CheckPoint race, GameObject car) {
		race.gameObject.SendMessage ("OnTriggerEnter", car.GetComponent<Collider> ());
	}

	public static void Main () {
		// The level-selection screen, from no saved data.
		LevelSelection selection = OpenSelection ();
		Console.WriteLine ("Level selection: laps " + selection.LapText.text + ", showing " + Shown (selection.Level));
		selection.Next ();
		Console.WriteLine ("Next lap: laps " + selection.LapText.text);
		selection.LevelNext ();
		Console.WriteLine ("Next level: showing " + Shown (selection.Level));
		selection.LevelPrevious ();
		Console.WriteLine ("Previous level: showing " + Shown (selection.Level));
		selection.Play ();
		Send ("Update");
		Console.WriteLine ("Play asked for scene " + Application.levelRequested + "; loading screen shown: " + loading.LoadingScreen.activeSelf);

		CheckPoint race = OpenRace ();
		GameObject player = race.playerBike [0].gameObject;
		Send ("Update");
		Console.WriteLine ("Race scene: " + Shown (level.AllLevel) + " shown; loading screen shown: " + loading.LoadingScreen.activeSelf
			+ "; lap " + race.Lap.text + race.TotalLap1.text);

		int frames = 0;
		while (!StartCountDown.start) {
			Send ("Update");
			frames++;
		}
		Send ("Update");
		Console.WriteLine ("Countdown ended after " + frames + " frames; player can drive: " + player.GetComponent<RCCCarControllerV2> ().canControl);
		menu.Pause ();
		Console.WriteLine ("Pause: showing " + Shown (new[] { menu.PauseMenu, menu.PauseBtn }) + ", time scale " + Time.timeScale);
		menu.Resume ();
		Console.WriteLine ("Resume: showing " + Shown (new[] { menu.PauseMenu, menu.PauseBtn }) + ", time scale " + Time.timeScale);

		// Each round, opponent 3, the player and opponent 5 cross the finish trigger in that order.
		for (int round = 0; round <= CarCheckPoint.totalLap; round++) {
			foreach (GameObject car in new[] { race.Enemy [2].gameObject, player, race.Enemy [4].gameObject }) {
				Cross (race, car);
				if (car == player) {
					Console.WriteLine ("Player crossed: lap " + race.Lap.text + race.TotalLap1.text);
				}
			}
			Send ("Update");
		}
		Console.WriteLine ("Score card shown: " + race.scoreCard.activeSelf + "; pause button shown: " + race.pause.activeSelf);
		Console.WriteLine ("Finish order: " + string.Join (", ", race.name.Select (slot => slot.text).Where (text => text != null)));
		Console.WriteLine ("Saved: Rupees " + PlayerPrefs.GetInt ("Rupees") + ", LevelUnlock " + PlayerPrefs.GetInt ("LevelUnlock"));
		menu.Home ();
		Send ("Update");
		Console.WriteLine ("Home asked for scene " + Application.levelRequested + "; loading screen shown: " + loading.LoadingScreen.activeSelf);
	}
}
