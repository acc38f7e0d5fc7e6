/*
 * Keeps one persistent object across scenes that holds the progress, sound flag and counters other
 * scripts read and change. Awake loads the counters from PlayerPrefs before the object is marked
 * persistent. Start sets the frame rate, reports to Steam, starts a repeating playtime timer and
 * opens the menu. Save_Offline writes the same four keys back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Steamworks;

public class Dont_Destroy : MonoBehaviour {
	public int open_lvl;
	public int level;
	public bool sound;
	public int count_all_time_in_game;
	public int count_win;
	public int count_lose;
	// Use this for initialization
	void Awake () {
		Load_Offline ();
		// The rename lets other scripts locate this object with GameObject.Find("Dont_Destroy").
		name = "Dont_Destroy";
		DontDestroyOnLoad (gameObject);
	
	}
	void Start () {
		Application.targetFrameRate = 60;
		if (SteamManager.Initialized) {
			Debug.Log(SteamFriends.GetPersonaName());
		}
		SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_0");
		SteamUserStats.StoreStats();

		StartCoroutine (Timer ());
		SceneManager.LoadScene ("Menu");
	}
	
	public void Save_Offline () {
		PlayerPrefs.SetInt ("Open_lvl", open_lvl);
		PlayerPrefs.SetInt ("Count_all_time_in_game", count_all_time_in_game);
		PlayerPrefs.SetInt ("Count_win", count_win);
		PlayerPrefs.SetInt ("Count_lose", count_lose);
	}
	/// <summary>
	/// Missing keys read as 0, so a first run starts with open_lvl 0. The level and sound fields
	/// are not among the stored keys.
	/// </summary>
	public void Load_Offline () {
		open_lvl = PlayerPrefs.GetInt ("Open_lvl");
		count_all_time_in_game = PlayerPrefs.GetInt ("Count_all_time_in_game");
		count_win = PlayerPrefs.GetInt ("Count_win");
		count_lose = PlayerPrefs.GetInt ("Count_lose");
	}
	/// <summary>
	/// Each run adds 5 seconds and then restarts the coroutine. After 1440 runs the total reaches
	/// 7200, and the achievement is sent again on every later tick.
	/// </summary>
	IEnumerator Timer(){
		yield return new WaitForSeconds (5);
		count_all_time_in_game = count_all_time_in_game + 5;
		if (count_all_time_in_game >= 7200) {
			SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_1_1");
			SteamUserStats.StoreStats();
		}
		StartCoroutine (Timer ());
	}
}
