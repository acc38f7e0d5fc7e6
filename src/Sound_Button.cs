/*
 * Toggles the shared sound flag on the persistent Dont_Destroy object and swaps this button's
 * sprite to match. Start sets the sprite and that object's AudioSource volume from the flag. A
 * click flips the flag and asks the Sound_In_Game component on the object named Main Camera to
 * apply it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Sound_Button : MonoBehaviour {
	private Dont_Destroy dont_destroy;

	public Sprite sound_off;
	public Sprite sound_on;
	private Image this_image;
	private GameObject maincamera;
	void Start () {
		dont_destroy = GameObject.Find ("Dont_Destroy").GetComponent<Dont_Destroy> ();
		this_image = GetComponent<Image> ();
		maincamera = GameObject.Find ("Main Camera");
		if (dont_destroy.sound) {
			this_image.sprite = sound_on;
			dont_destroy.gameObject.GetComponent<AudioSource>().volume = 1;
		} else {
			this_image.sprite = sound_off;
			dont_destroy.gameObject.GetComponent<AudioSource>().volume = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Click_For_Button_Sound() {
		if (dont_destroy.sound) {
			dont_destroy.sound = false;
			this_image.sprite = sound_off;
		} else {
			dont_destroy.sound = true;
			this_image.sprite = sound_on;
		}
		maincamera.GetComponent<Sound_In_Game> ().Check_Sound ();
	}
}
