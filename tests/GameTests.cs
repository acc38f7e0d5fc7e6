/*
 * Drives the game through the example's own Game methods and then reads the shared Engine,
 * GameObjects and PlayerPrefs, so each assertion sees the state left after whole frames. Begin
 * must run first in every test. It points PlayerPrefs at a fresh temporary file seeded with
 * newline-separated key=value lines, captures console output, and boots scene 0. It then waits
 * five frames, after which the first test expects the Menu scene to be loaded.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts the game afresh through the example's setup, with its own PlayerPrefs file,
/// and plays it with frames, axes, keys and button clicks. The engine is shared, so the tests of
/// this one class run one at a time.
/// </summary>
public class GameTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so this writer is fresh per test. A second Begin
	/// in the same test keeps appending to it, and all console writes land here, including
	/// achievement and Debug.Log lines.
	/// </summary>
	StringWriter output = new StringWriter ();

	void Begin (string prefs = "") {
		// GetTempFileName creates an empty file under a new name, so no test reads another's prefs
		// or the default PlayerPrefs.txt.
		PlayerPrefs.path = Path.GetTempFileName ();
		File.WriteAllText (PlayerPrefs.path, prefs);
		Console.SetOut (output);
		Game.Start ();
		// 0.1 s is round(0.1 / 0.02) = 5 frames.
		Game.Wait (0.1f);
	}
	/// <summary>
	/// Looks the object up by name on every read; when no object has that name, Find gives null and
	/// this property throws.
	/// </summary>
	static Dont_Destroy Progress { get { return GameObject.Find ("Dont_Destroy").GetComponent<Dont_Destroy> (); } }
	static string Scene { get { return Engine.scenes [Engine.loaded].name; } }
	static T Get<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }
	/// <summary>
	/// The axis is reset to 0 afterwards so later waits don't keep moving; Walk(axis, 1, 2) holds
	/// it for 100 frames.
	/// </summary>
	static void Walk (string axis, float value, float seconds) {
		Input.axes [axis] = value;
		Game.Wait (seconds);
		Input.axes [axis] = 0;
	}

	[Fact]
	public void BootLoadsProgressAndOpensMenu () {
		// The seed uses newline separators, matching the stub's ReadAllLines and its split on the
		// equals sign.
		Begin ("Open_lvl=2\nCount_lose=3");
		Assert.Equal ("Menu", Scene);
		Assert.Equal (2, Progress.open_lvl);
		// The Steam stub returns the OS user name; only that it was printed is checked.
		Assert.Contains (Environment.UserName, output.ToString ());
		Assert.Equal ("DEAD: 3", Get<Text> ("Text_Dead").text);
		Assert.Equal (255, Get<Image> ("LVL2").color.r);
		Assert.Equal (80, Get<Image> ("LVL3").color.r);
	}

	[Fact]
	public void PlayTimeCountsInEveryScene () {
		Begin ();
		Game.Click ("LVL1");
		Game.Wait (10);
		Assert.Equal ("lvl1", Scene);
		// Wait(10) runs 500 frames of 0.02 s.
		Assert.Equal (10, Progress.count_all_time_in_game);
	}

	[Fact]
	public void LockedLevelDoesNothingAndUnlockedOneLoads () {
		Begin ();
		Game.Click ("LVL2");
		Game.Wait (0.1f);
		Assert.Equal ("Menu", Scene);
		Game.Click ("LVL1");
		Game.Wait (0.1f);
		Assert.Equal ("lvl1", Scene);
	}

	[Fact]
	public void ExitSavesProgressForTheNextStart () {
		Begin ();
		Game.Wait (5);
		Game.Click ("Exit");
		Assert.True (Engine.quit);
		// Start without Begin keeps the same prefs file, so the new boot reads what Exit stored;
		// Engine.Boot clears the first run's objects and coroutines.
		Game.Start ();
		Assert.Equal (5, Progress.count_all_time_in_game);
	}

	[Fact]
	public void PreloaderMapsLevelsUpToEighteenThenMenu () {
		Begin ("Open_lvl=13");
		Assert.Equal (255, Get<Image> ("LVL12").color.r);
		Game.Click ("LVL13");
		Game.Wait (0.1f);
		Assert.Equal ("lvl13", Scene);
		// A second Begin restarts from scene 0 with a new prefs file inside the same test.
		Begin ("Open_lvl=18");
		Game.Click ("LVL18");
		Game.Wait (0.1f);
		Assert.Equal ("lvl18", Scene);
		Walk ("Horizontal", 1, 2);
		Assert.Equal ("Menu", Scene);
		Assert.Equal (19, PlayerPrefs.GetInt ("Open_lvl"));
		Assert.All (Enumerable.Range (1, 12), n => Assert.Equal (255, Get<Image> ("LVL" + n).color.r));
	}

	[Fact]
	public void GoalUnlocksAndLoadsTheNextLevel () {
		Begin ();
		Game.Click ("LVL1");
		Walk ("Horizontal", 1, 2);
		Assert.Equal ("lvl2", Scene);
		Assert.Equal (2, PlayerPrefs.GetInt ("Open_lvl"));
		Assert.Equal (1, Progress.count_win);
		Walk ("Horizontal", 1, 0.5f);
		Game.Click ("Restart");
		Game.Wait (0.1f);
		// Restart is expected to rebuild lvl2, putting the player back at the origin where Level
		// places it.
		Assert.Equal (0, GameObject.Find ("Player").transform.position.x);
		Game.Key ("Escape");
		Assert.Equal ("Menu", Scene);
	}

	[Fact]
	public void PlayerWalksFlipsAndPicksClips () {
		Begin ();
		Game.Click ("LVL1");
		Input.axes ["Horizontal"] = 1;
		Game.Wait (0.3f);
		Assert.True (GameObject.Find ("Player").transform.position.x > 0.5f);
		Assert.True (Get<SpriteRenderer> ("Player").flipX);
		Assert.True (Get<Animator> ("Player").bools ["Walk"]);
		Assert.Equal ("walk", Get<AudioSource> ("Player").clip.name);
		Walk ("Horizontal", -1, 0.1f);
		Assert.False (Get<SpriteRenderer> ("Player").flipX);
		Game.Wait (0.1f);
		Assert.False (Get<Animator> ("Player").bools ["Walk"]);
		Assert.Equal ("plivok", Get<AudioSource> ("Player").clip.name);
		Game.Wait (1);
		Assert.Equal ("zapah", Get<AudioSource> ("Player").clip.name);
	}

	[Fact]
	public void DeadObstacleKillsPlayerAndFollower () {
		Begin ();
		Game.Click ("LVL1");
		// The obstacle sits at y = -3 and contact needs centres closer than 1 (two 0.5 radii), so
		// the player has to pass y = -2.
		Walk ("Vertical", -1, 0.8f);
		Assert.Equal (1, Progress.count_lose);
		Assert.Equal ("lvl1", Scene);
		Assert.True (GameObject.Find ("Player").transform.position.y > -1);
		Begin ();
		Game.Click ("LVL1");
		Walk ("Horizontal", 1, 0.5f);
		Walk ("Vertical", -1, 1.5f);
		Walk ("Horizontal", -1, 1);
		Assert.Equal (1, Progress.count_lose);
	}

	[Fact]
	public void FollowerClosesInAndStopsWithinOne () {
		Begin ();
		Game.Click ("LVL1");
		Game.Wait (1);
		Vector3 queen = GameObject.Find ("Queeen").transform.position;
		Assert.InRange (Vector3.Distance (queen, GameObject.Find ("Player").transform.position), 0.9f, 1);
		Assert.False (Get<Animator> ("Queeen").bools ["Walk"]);
		Assert.True (Get<SpriteRenderer> ("Queeen").flipX);
		Walk ("Vertical", 1, 0.1f);
		Assert.Equal (4, Get<SpriteRenderer> ("Queeen").sortingOrder);
	}

	[Fact]
	public void SoundButtonTogglesMusicInEveryScene () {
		Begin ();
		Assert.Equal (0, Progress.GetComponent<AudioSource> ().volume);
		Game.Click ("Click_For_Button_Sound");
		Assert.Equal (1, Progress.GetComponent<AudioSource> ().volume);
		Assert.Equal ("sound_on", Get<Image> ("Sound_Button").sprite.name);
		Game.Click ("LVL1");
		Game.Wait (0.1f);
		Assert.True (Get<AudioListener> ("Main Camera").enabled);
	}

	[Fact]
	public void BackgroundScrollsAndObstacleSpins () {
		Begin ();
		Game.Click ("LVL1");
		Game.Wait (0.1f);
		float offset = Get<Renderer> ("Background").material.mainTextureOffset.y;
		float angle = GameObject.Find ("Obstacle").transform.eulerAngles.z;
		Game.Wait (1);
		// One second is 50 frames; with the AnimUV speed of 0.1 and the speedRotate of 90 set in
		// Level, the expected changes are -0.1 and +90, compared to 3 decimals.
		Assert.Equal (offset - 0.1f, Get<Renderer> ("Background").material.mainTextureOffset.y, 3);
		Assert.Equal (angle + 90, GameObject.Find ("Obstacle").transform.eulerAngles.z, 3);
	}

	[Fact]
	public void AchievementsAtSevenThousandTwoHundredSecondsFiftyWinsAndFiveDeaths () {
		// The seeds sit just below the thresholds in the test name: 7195 s plus the 5 s waited
		// reaches 7200, 49 wins plus one reaches 50, and 4 deaths plus one reaches 5.
		Begin ("Count_all_time_in_game=7195\nCount_win=49\nCount_lose=4");
		Game.Wait (5);
		// The trailing newline keeps this check from matching names such as NEW_ACHIEVEMENT_1_15
		// that begin with the same text.
		Assert.Contains ("NEW_ACHIEVEMENT_1_1\n", output.ToString ());
		Game.Click ("LVL1");
		Walk ("Vertical", -1, 0.8f);
		Assert.Contains ("NEW_ACHIEVEMENT_1_15", output.ToString ());
		Walk ("Horizontal", 1, 2);
		Assert.Contains ("NEW_ACHIEVEMENT_1_16", output.ToString ());
	}
}
