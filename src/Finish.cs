/*
 * Marks a level's finish zone. When an object named Player enters its trigger, it sets the shared
 * open_lvl to one past this_level, sets that level's Steam achievement, and advances the shared
 * level index and win count. It then stores stats and loads Preloader_LVL, which picks the next
 * scene from level. Start reads the persistent Dont_Destroy object, so that object must already
 * exist when a level loads. Escape returns to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Steamworks;

public class Finish : MonoBehaviour {

	public int this_level;
	private Dont_Destroy dont_destroy;
	public Text text_count_dead;
	// Use this for initialization
	void Start () {
		// The persistent object is found by name, so Dont_Destroy's Awake must have run earlier.
		// The DEAD label shows the lifetime loss count.
		dont_destroy = GameObject.Find ("Dont_Destroy").GetComponent<Dont_Destroy> ();
		text_count_dead.text = "DEAD: " + dont_destroy.count_lose;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			MainMenu ();
		}
	}
	void OnTriggerEnter2D (Collider2D other){
		if (other.name == "Player") {
			// Level n assigns open_lvl = n+1 whatever its earlier value, so finishing level 3
			// after reaching open_lvl 10 sets it back to 4.
			if (this_level == 1) {
				dont_destroy.open_lvl = 2;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_3");
			}
			if (this_level == 2) {
				dont_destroy.open_lvl = 3;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_4");
			}
			if (this_level == 3) {
				dont_destroy.open_lvl = 4;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_5");
			}
			if (this_level == 4) {
				dont_destroy.open_lvl = 5;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_6");
			}
			if (this_level == 5) {
				dont_destroy.open_lvl = 6;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_7");
			}
			if (this_level == 6) {
				dont_destroy.open_lvl = 7;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_8");
			}
			if (this_level == 7) {
				dont_destroy.open_lvl = 8;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_9");
			}
			if (this_level == 8) {
				dont_destroy.open_lvl = 9;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_10");
			}
			if (this_level == 9) {
				dont_destroy.open_lvl = 10;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_11");
			}
			if (this_level == 10) {
				dont_destroy.open_lvl = 11;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_12");
			}
			if (this_level == 11) {
				dont_destroy.open_lvl = 12;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_13");
			}
			if (this_level == 12) {
				dont_destroy.open_lvl = 13;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_14");
			}
			if (this_level == 13) {
				dont_destroy.open_lvl = 14;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_15");
			}
			if (this_level == 14) {
				dont_destroy.open_lvl = 15;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_16");
			}
			if (this_level == 15) {
				dont_destroy.open_lvl = 16;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_17");
			}
			if (this_level == 16) {
				dont_destroy.open_lvl = 17;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_18");
			}
			if (this_level == 17) {
				dont_destroy.open_lvl = 18;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_19");
			}
			if (this_level == 18) {
				dont_destroy.open_lvl = 19;
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_20");
			}
			// Here level goes from 5 to 6, so the preloader opens the next level. The new open_lvl
			// and count_win reach PlayerPrefs when the preloader calls Save_Offline.
			dont_destroy.level++;
			dont_destroy.count_win++;
			if (dont_destroy.count_win >= 50) {
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_16");
			}
			SteamUserStats.StoreStats ();
			Debug.Log ("FINiSH");
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void Restart (){
		// Reloads the current scene by its build index.
		SceneManager.LoadScene (Application.loadedLevel);
	}
	public void MainMenu (){
		SceneManager.LoadScene ("Menu");
	}
}
