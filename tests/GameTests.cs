using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its scene as the engine would and starts from no saved data. One class, so the
/// engine's statics are never shared by two tests at once.
/// </summary>
public class GameTests {

	List<GameObject> scene = new List<GameObject> ();
	LevelSelection selection;
	GameObject[] pages, locks;
	CheckPoint race;
	GameObject player;
	GameObject[] opponents;

	public GameTests () {
		PlayerPrefs.DeleteAll ();
		Application.levelRequested = null;
	}

	GameObject Make (string name) {
		GameObject gameObject = new GameObject (name);
		scene.Add (gameObject);
		return gameObject;
	}

	GameObject[] MakeAll (string name, int count) {
		return Enumerable.Range (1, count).Select (n => Make (name + n)).ToArray ();
	}

	void Send (string methodName) {
		foreach (GameObject gameObject in scene.ToArray ()) {
			gameObject.SendMessage (methodName);
		}
	}

	void OpenSelection () {
		GameObject screen = Make ("LevelSelection");
		screen.AddComponent<AudioSource> ();
		selection = screen.AddComponent<LevelSelection> ();
		selection.LapText = Make ("LapText").AddComponent<Text> ();
		selection.Level = pages = MakeAll ("Page", 3);
		selection.LevelLock = locks = MakeAll ("Lock", 3);
		Send ("Start");
	}

	GameObject Car<TController> (string tag) where TController : Component, new() {
		GameObject car = Make (tag);
		car.tag = tag;
		car.AddComponent<TController> ();
		car.AddComponent<Collider> ();
		return car;
	}

	void OpenRace (int laps, int level) {
		PlayerPrefs.SetInt ("Lap", laps);
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.SetInt ("SelectBike", 1);
		Make ("CountDown").AddComponent<StartCountDown> ();
		race = Make ("CheckPoint").AddComponent<CheckPoint> ();
		race.scoreCard = Make ("ScoreCard");
		race.pause = Make ("PauseBtn");
		race.Lap = Make ("Lap").AddComponent<Text> ();
		race.TotalLap1 = Make ("TotalLap").AddComponent<Text> ();
		race.name = MakeAll ("Name", 7).Select (slot => slot.AddComponent<Text> ()).ToArray ();
		player = Car<RCCCarControllerV2> ("Player");
		player.AddComponent<CarCheckPoint> ().checkPoint = race.transform;
		race.playerBike = new[] { player.transform };
		opponents = Enumerable.Range (1, 6).Select (n => Car<EnemyRCCCarController> ("AI" + n)).ToArray ();
		foreach (GameObject opponent in opponents) {
			opponent.AddComponent<AICheckPoint> ().checkPoint = race.transform;
		}
		race.Enemy = opponents.Select (opponent => opponent.transform).ToArray ();
		Send ("Start");
	}

	void Cross (GameObject car, int times) {
		for (int n = 0; n < times; n++) {
			race.gameObject.SendMessage ("OnTriggerEnter", car.GetComponent<Collider> ());
		}
	}

	void RunCountDown () {
		while (!StartCountDown.start) {
			Send ("Update");
		}
	}

	[Fact]
	public void LevelSelectionOpensWithLapOneAndLocksPastLevelUnlock () {
		PlayerPrefs.SetInt ("Lap", 4);
		PlayerPrefs.SetInt ("LevelUnlock", 2);
		OpenSelection ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Lap"));
		Assert.Equal ("1", selection.LapText.text);
		Assert.Equal (new[] { true, false, false }, pages.Select (page => page.activeSelf));
		Assert.Same (pages [1], selection.Level [1]);
		Assert.Same (locks [2], selection.Level [2]);
	}

	[Fact]
	public void LapChoiceStaysWithinOneToSix () {
		OpenSelection ();
		selection.Previous ();
		Assert.Equal ("1", selection.LapText.text);
		for (int n = 0; n < 7; n++) {
			selection.Next ();
		}
		Assert.Equal ("6", selection.LapText.text);
		Assert.Equal (6, PlayerPrefs.GetInt ("Lap"));
		selection.Previous ();
		Assert.Equal (5, PlayerPrefs.GetInt ("Lap"));
	}

	[Fact]
	public void PagingShowsOnePageAndPlayLoadsOnlyUnlockedLevels () {
		OpenSelection ();
		selection.LevelNext ();
		Assert.False (pages [0].activeSelf);
		Assert.True (locks [1].activeSelf);
		selection.Play ();
		Assert.True (selection.GetComponent<AudioSource> ().isPlaying);
		Assert.Null (Application.levelRequested);
		selection.LevelPrevious ();
		Assert.True (pages [0].activeSelf);
		Assert.False (locks [1].activeSelf);
		selection.Play ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
		Assert.Equal ("Level", Application.levelRequested);
	}

	[Fact]
	public void BackAsksForMainMenu () {
		OpenSelection ();
		selection.Back ();
		Assert.Equal ("MainMenu", Application.levelRequested);
	}

	[Fact]
	public void LoadingScreenIsShownWhileASceneLoads () {
		OpenSelection ();
		Loading loading = Make ("Loading").AddComponent<Loading> ();
		loading.LoadingScreen = Make ("LoadingScreen");
		selection.Play ();
		Send ("Update");
		Assert.True (loading.LoadingScreen.activeSelf);
		Accelaration menu = Make ("Menu").AddComponent<Accelaration> ();
		menu.PauseMenu = Make ("PauseMenu");
		menu.PauseBtn = Make ("PauseBtn");
		menu.Start ();
		Send ("Update");
		Assert.False (loading.LoadingScreen.activeSelf);
	}

	[Fact]
	public void LevelShowsOnlyTheSavedLevelsEnvironment () {
		PlayerPrefs.SetInt ("Level", 2);
		Level level = Make ("Level").AddComponent<Level> ();
		level.AllLevel = MakeAll ("Environment", 3);
		Send ("Start");
		Assert.Equal (new[] { false, true, false }, level.AllLevel.Select (environment => environment.activeSelf));
	}

	[Fact]
	public void PauseMenuPausesResumesAndLeaves () {
		Accelaration menu = Make ("Menu").AddComponent<Accelaration> ();
		menu.PauseMenu = Make ("PauseMenu");
		menu.PauseBtn = Make ("PauseBtn");
		Time.timeScale = 0;
		menu.Start ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (menu.PauseMenu.activeSelf);
		Assert.True (menu.PauseBtn.activeSelf);
		menu.Pause ();
		Assert.Equal (0, Time.timeScale);
		Assert.True (menu.PauseMenu.activeSelf);
		Assert.False (menu.PauseBtn.activeSelf);
		menu.Resume ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (menu.PauseMenu.activeSelf);
		Assert.True (menu.PauseBtn.activeSelf);
		Application.loadedLevel = 3;
		menu.Restart ();
		Assert.Equal (3, Application.levelRequested);
		menu.Home ();
		Assert.Equal ("MainMenu", Application.levelRequested);
	}

	[Fact]
	public void PlayerLapsCountOnlyAtItsOwnCheckPoint () {
		OpenRace (2, 1);
		Transform own = player.GetComponent<CarCheckPoint> ().checkPoint;
		player.GetComponent<CarCheckPoint> ().checkPoint = Make ("Other").transform;
		Cross (player, 1);
		Assert.Equal (-1, CarCheckPoint.currentLap);
		player.GetComponent<CarCheckPoint> ().checkPoint = own;
		Cross (player, 2);
		Assert.Equal ("2", race.Lap.text);
		Assert.Equal ("/2", race.TotalLap1.text);
		Cross (player, 1);
		Assert.Equal ("2", race.Lap.text);
		Assert.Equal (2, CarCheckPoint.currentLap);
	}

	[Theory]
	[InlineData (1, 25000)]
	[InlineData (2, 12500)]
	[InlineData (3, 0)]
	public void FinishPaysByPlaceAndUnlocksTheNextLevel (int place, int rupees) {
		PlayerPrefs.SetInt ("LevelUnlock", 4);
		OpenRace (1, 4);
		for (int n = 0; n < place - 1; n++) {
			Cross (opponents [n], 2);
		}
		Cross (player, 2);
		Send ("Update");
		Assert.Equal ("Player", race.name [place - 1].text);
		Assert.True (race.scoreCard.activeSelf);
		Assert.False (race.pause.activeSelf);
		Assert.Equal (rupees, PlayerPrefs.GetInt ("Rupees"));
		Assert.Equal (place < 3 ? 5 : 4, PlayerPrefs.GetInt ("LevelUnlock"));
	}

	[Fact]
	public void FinishNeverLowersLevelUnlock () {
		PlayerPrefs.SetInt ("LevelUnlock", 9);
		OpenRace (1, 4);
		Cross (player, 2);
		Assert.Equal (9, PlayerPrefs.GetInt ("LevelUnlock"));
	}

	[Fact]
	public void OpponentsFinishInOrderAndStop () {
		OpenRace (1, 1);
		RunCountDown ();
		Cross (opponents [1], 2);
		Assert.Equal ("AI2", race.name [0].text);
		Assert.False (opponents [1].GetComponent<EnemyRCCCarController> ().canControl);
		Cross (opponents [0], 1);
		Send ("Update");
		Assert.True (opponents [0].GetComponent<EnemyRCCCarController> ().canControl);
		Assert.False (opponents [1].GetComponent<EnemyRCCCarController> ().canControl);
		Cross (opponents [0], 1);
		Assert.Equal ("AI1", race.name [1].text);
		Assert.Equal (1f, opponents [0].GetComponent<AICheckPoint> ().currentLap);
	}

	[Fact]
	public void CountDownHoldsTheCarsAndPauseHaltsIt () {
		OpenRace (1, 1);
		StartCountDown countDown = scene [0].GetComponent<StartCountDown> ();
		Send ("Update");
		Time.timeScale = 0;
		float left = countDown.countDown;
		Send ("Update");
		Assert.Equal (left, countDown.countDown);
		Assert.False (player.GetComponent<RCCCarControllerV2> ().canControl);
		Time.timeScale = 1;
		RunCountDown ();
		Send ("Update");
		Assert.True (player.GetComponent<RCCCarControllerV2> ().canControl);
	}

	[Fact]
	public void CarRankingPrefersThePlayersController () {
		GameObject car = Make ("Car");
		car.AddComponent<EnemyRCCCarController> ().rankCount = 5;
		CarRanking ranking = car.AddComponent<CarRanking> ();
		Send ("Update");
		Assert.Equal (5, ranking.checkpointCounter);
		car.AddComponent<RCCCarControllerV2> ().rankCount = 3;
		Send ("Update");
		Assert.Equal (3, ranking.checkpointCounter);
	}
}
