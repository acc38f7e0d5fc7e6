/*
 * Drives the level-select menu from the persistent Dont_Destroy state. Start finds that object,
 * lights up the images of unlocked levels and shows the loss count. Each level handler compares
 * open_lvl with its own level number, stores that number in level and loads Preloader_LVL, which
 * maps it to a scene. Handlers for locked levels do nothing. Exit saves progress before quitting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Steamworks;

public class Main_Menu : MonoBehaviour {
	private Dont_Destroy dont_destroy;

	/// <summary>
	/// The first open_lvl entries, at most 12, are tinted opaque white to show them unlocked.
	/// </summary>
	public Image[] lvls_image;

	public Text text_count_dead;

	// Use this for initialization
	void Start () {
		dont_destroy = GameObject.Find ("Dont_Destroy").GetComponent<Dont_Destroy> ();
		Update_UI();
		text_count_dead.text = "DEAD: " + dont_destroy.count_lose;
	}


	
	// Update is called once per frame
	void Update () {
	
	}
	public void Update_UI (){
		// The loop stops at 12 images. With open_lvl 5, entries 0 to 4 are tinted; with 15,
		// entries 0 to 11; with 0, none.
		if (dont_destroy.open_lvl <= 12) {
			for (int i = 0; i < dont_destroy.open_lvl; i++) {
				lvls_image [i].color = new Color32 (255, 255, 255, 255);
			}
		} else if (dont_destroy.open_lvl > 12 ) {
			for (int i = 0; i < 12; i++) {
				lvls_image [i].color = new Color32 (255, 255, 255, 255);
			}
		}


	}
	/// <summary>
	/// Level 1 has no open_lvl check, so it can be chosen on a fresh save where open_lvl is 0.
	/// Choosing it also sets its own achievement.
	/// </summary>
	public void LVL1 (){
		dont_destroy.level = 1;
		SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_2");
		SteamUserStats.StoreStats();
		SceneManager.LoadScene ("Preloader_LVL");
	}
	public void LVL2 (){
		// Every handler below follows this pattern. With open_lvl 4, the handlers for levels 2 to
		// 4 load the preloader, while level 5 and above return without effect.
		if (dont_destroy.open_lvl >= 2) {
			dont_destroy.level = 2;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL3 (){
		if (dont_destroy.open_lvl >= 3) {
			dont_destroy.level = 3;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL4 (){
		if (dont_destroy.open_lvl >= 4) {
			dont_destroy.level = 4;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL5 (){
		if (dont_destroy.open_lvl >= 5) {
			dont_destroy.level = 5;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL6 (){
		if (dont_destroy.open_lvl >= 6) {
			dont_destroy.level = 6;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL7 (){
		if (dont_destroy.open_lvl >= 7) {
			dont_destroy.level = 7;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL8 (){
		if (dont_destroy.open_lvl >= 8) {
			dont_destroy.level = 8;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LV9 (){
		if (dont_destroy.open_lvl >= 9) {
			dont_destroy.level = 9;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL10 (){
		if (dont_destroy.open_lvl >= 10) {
			dont_destroy.level = 10;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL11 (){
		if (dont_destroy.open_lvl >= 11) {
			dont_destroy.level = 11;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL12 (){
		if (dont_destroy.open_lvl >= 12) {
			dont_destroy.level = 12;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL13 (){
		if (dont_destroy.open_lvl >= 13) {
			dont_destroy.level = 13;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL14 (){
		if (dont_destroy.open_lvl >= 14) {
			dont_destroy.level = 14;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL15 (){
		if (dont_destroy.open_lvl >= 15) {
			dont_destroy.level = 15;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL16 (){
		if (dont_destroy.open_lvl >= 16) {
			dont_destroy.level = 16;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL17 (){
		if (dont_destroy.open_lvl >= 17) {
			dont_destroy.level = 17;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void LVL18 (){
		if (dont_destroy.open_lvl >= 18) {
			dont_destroy.level = 18;
			SceneManager.LoadScene ("Preloader_LVL");
		}
	}
	public void Exit (){
		// Persists the four counters before quitting, so the next Awake load sees them.
		dont_destroy.Save_Offline ();
		Application.Quit ();               
	}
}
