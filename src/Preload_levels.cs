/*
 * Acts as a pass-through scene. On Start it reads the shared level index from the persistent
 * Dont_Destroy object, maps levels 1 to 18 to the scene names lvl1 to lvl18, saves progress and
 * loads that scene. Awake finds the object first, so Start can rely on it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Steamworks;

public class Preload_levels : MonoBehaviour {
	public string level_name; 
	private float Round_load;
	private bool one__activ;
	private bool one_activ;
	private GameObject dont_go;
	// Use this for initialization
	void Awake () {
	
		dont_go = GameObject.Find ("Dont_Destroy");
	}
	void Start () {
		// Level 7 gives "lvl7". A level outside 1 to 18 leaves level_name at its Inspector value.
		if (dont_go.GetComponent<Dont_Destroy> ().level == 1) {
			level_name = "lvl1";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 2) {
			level_name = "lvl2";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 3) {
			level_name = "lvl3";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 4) {
			level_name = "lvl4";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 5) {
			level_name = "lvl5";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 6) {
			level_name = "lvl6";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 7) {
			level_name = "lvl7";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 8) {
			level_name = "lvl8";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 9) {
			level_name = "lvl9";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 10) {
			level_name = "lvl10";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 11) {
			level_name = "lvl11";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 12) {
			level_name = "lvl12";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 13) {
			level_name = "lvl13";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 14) {
			level_name = "lvl14";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 15) {
			level_name = "lvl15";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 16) {
			level_name = "lvl16";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 17) {
			level_name = "lvl17";
		}
		if (dont_go.GetComponent<Dont_Destroy> ().level == 18) {
			level_name = "lvl18";
		}
		// Saving here stores the open_lvl and count_win set by Finish, plus any counters changed
		// since the last save, every time a level is entered.
		dont_go.GetComponent<Dont_Destroy> ().Save_Offline ();
		SceneManager.LoadScene (level_name);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
