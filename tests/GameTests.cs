using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test opens the example's scenes, wired as the program wires them, from no saved data. One
/// class, so the engine's statics are never shared by two tests at once.
/// </summary>
public class GameTests {

	LevelSelection selection;
	CheckPoint race;
	GameObject player;
	GameObject[] opponents;

	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test;
	/// PlayerPrefs, levelRequested and the scene list are statics that would otherwise carry over
	/// from the last test.
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll ();
		Application.levelRequested = null;
		Program.scene.Clear ();
	}

	/// <summary>
	/// Lap and Level must be saved before Program.OpenRace, because it sends Start to every object
	/// in the new scene.
	/// </summary>
	void OpenRace (int laps, int level) {
		PlayerPrefs.SetInt ("Lap", laps);
		PlayerPrefs.SetInt ("Level", level);
		race = Program.OpenRace ();
		player = race.playerBike [0].gameObject;
		opponents = race.Enemy.Select (opponent => opponent.gameObject).ToArray ();
	}

	void Cross (GameObject car, int times) {
		for (int n = 0; n < times; n++) {
			Program.Cross (race, car);
		}
	}

	/// <summary>
	/// At 0.02 s a frame and timeScale 1, the 3-second count takes about 150 frames; the loop never
	/// ends while Time.timeScale is 0.
	/// </summary>
	void RunCountDown () {
		while (!StartCountDown.start) {
			Program.Send ("Update");
		}
	}

	[Fact]
	public void LevelSelectionOpensWithLapOneAndLocksPastLevelUnlock () {
		PlayerPrefs.SetInt ("Lap", 4);
		PlayerPrefs.SetInt ("LevelUnlock", 2);
		selection = Program.OpenSelection ();
		// Make adds objects to the scene in creation order, so this finds the three pages in
		// order.
		GameObject[] pages = Program.scene.Where (page => page.name.StartsWith ("Level page")).ToArray ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Lap"));
		Assert.Equal ("1", selection.LapText.text);
		Assert.Equal (new[] { true, false, false }, pages.Select (page => page.activeSelf));
		Assert.Same (pages [1], selection.Level [1]);
		Assert.Same (selection.LevelLock [2], selection.Level [2]);
	}

	[Fact]
	public void LapChoiceStaysWithinOneToSix () {
		selection = Program.OpenSelection ();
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

	/// <summary>
	/// With no LevelUnlock saved, GetInt gives 0; page 2 then shows its lock, and Play only plays
	/// the click, leaving levelRequested null.
	/// </summary>
	[Fact]
	public void PagingShowsOnePageAndPlayLoadsOnlyUnlockedLevels () {
		selection = Program.OpenSelection ();
		selection.LevelNext ();
		Assert.False (selection.Level [0].activeSelf);
		Assert.True (selection.LevelLock [1].activeSelf);
		selection.Play ();
		Assert.True (selection.GetComponent<AudioSource> ().isPlaying);
		Assert.Null (Application.levelRequested);
		selection.LevelPrevious ();
		Assert.True (selection.Level [0].activeSelf);
		Assert.False (selection.LevelLock [1].activeSelf);
		selection.Play ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
		Assert.Equal ("Level", Application.levelRequested);
	}

	[Fact]
	public void BackAsksForMainMenu () {
		selection = Program.OpenSelection ();
		selection.Back ();
		Assert.Equal ("MainMenu", Application.levelRequested);
	}

	[Fact]
	public void LoadingScreenIsShownWhileASceneLoads () {
		selection = Program.OpenSelection ();
		selection.Play ();
		Program.Send ("Update");
		Assert.True (Program.loading.LoadingScreen.activeSelf);
		OpenRace (1, 1);
		Program.Send ("Update");
		Assert.False (Program.loading.LoadingScreen.activeSelf);
	}

	[Fact]
	public void LevelShowsOnlyTheSavedLevelsEnvironment () {
		OpenRace (1, 2);
		Assert.Equal (new[] { false, true, false }, Program.level.AllLevel.Select (environment => environment.activeSelf));
	}

	[Fact]
	public void PauseMenuPausesResumesAndLeaves () {
		OpenRace (1, 1);
		Accelaration menu = Program.menu;
		// Setting timeScale to 0 first shows that Start resets it to 1.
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
		// Restart should ask for the current index, so loadedLevel is set to a value that no name
		// request could match.
		Application.loadedLevel = 3;
		menu.Restart ();
		Assert.Equal (3, Application.levelRequested);
		menu.Home ();
		Assert.Equal ("MainMenu", Application.levelRequested);
	}

	/// <summary>
	/// With 2 laps: a crossing at another transform leaves currentLap at -1; two crossings at its
	/// own show "2" of "/2"; a third moves currentLap to 2 but leaves the text at "2".
	/// </summary>
	[Fact]
	public void PlayerLapsCountOnlyAtItsOwnCheckPoint () {
		OpenRace (2, 1);
		Transform own = player.GetComponent<CarCheckPoint> ().checkPoint;
		player.GetComponent<CarCheckPoint> ().checkPoint = Program.Make ("Other").transform;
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

	/// <summary>
	/// With one lap, two crossings finish a car. For place 2, opponent 1 finishes first, then the
	/// player takes slot 1, earns 12500 and raises LevelUnlock from 4 to 5; third place earns 0 and
	/// unlocks nothing.
	/// </summary>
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
		// A frame passes before the score card and the hidden pause button are checked.
		Program.Send ("Update");
		Assert.Equal ("Player", race.name [place - 1].text);
		Assert.True (race.scoreCard.activeSelf);
		Assert.False (race.pause.activeSelf);
		Assert.Equal (rupees, PlayerPrefs.GetInt ("Rupees"));
		Assert.Equal (place < 3 ? 5 : 4, PlayerPrefs.GetInt ("LevelUnlock"));
	}

	/// <summary>
	/// A saved LevelUnlock of 9, above level 4, must stay 9.
	/// </summary>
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
		// The countdown must end first, or the Update at 560 would not hand control back to
		// opponent 1.
		RunCountDown ();
		Cross (opponents [1], 2);
		Assert.Equal ("Opponent 2", race.name [0].text);
		Assert.False (opponents [1].GetComponent<EnemyRCCCarController> ().canControl);
		Cross (opponents [0], 1);
		Program.Send ("Update");
		Assert.True (opponents [0].GetComponent<EnemyRCCCarController> ().canControl);
		Assert.False (opponents [1].GetComponent<EnemyRCCCarController> ().canControl);
		Cross (opponents [0], 1);
		Assert.Equal ("Opponent 1", race.name [1].text);
		Assert.Equal (1f, opponents [0].GetComponent<AICheckPoint> ().currentLap);
	}

	/// <summary>
	/// After one frame, timeScale 0 makes deltaTime 0, so countDown holds and the player stays
	/// held; once start is true, one more frame gives control.
	/// </summary>
	[Fact]
	public void CountDownHoldsTheCarsAndPauseHaltsIt () {
		OpenRace (1, 1);
		StartCountDown countDown = Program.scene.Single (gameObject => gameObject.name == "CountDown").GetComponent<StartCountDown> ();
		Program.Send ("Update");
		Time.timeScale = 0;
		float left = countDown.countDown;
		Program.Send ("Update");
		Assert.Equal (left, countDown.countDown);
		Assert.False (player.GetComponent<RCCCarControllerV2> ().canControl);
		Time.timeScale = 1;
		RunCountDown ();
		Program.Send ("Update");
		Assert.True (player.GetComponent<RCCCarControllerV2> ().canControl);
	}

	/// <summary>
	/// CarRanking reads rankCount from the enemy controller alone, then from the player's
	/// controller once both are present.
	/// </summary>
	[Fact]
	public void CarRankingPrefersThePlayersController () {
		GameObject car = Program.Make ("Car");
		car.AddComponent<EnemyRCCCarController> ().rankCount = 5;
		CarRanking ranking = car.AddComponent<CarRanking> ();
		Program.Send ("Update");
		Assert.Equal (5, ranking.checkpointCounter);
		car.AddComponent<RCCCarControllerV2> ().rankCount = 3;
		Program.Send ("Update");
		Assert.Equal (3, ranking.checkpointCounter);
	}
}
