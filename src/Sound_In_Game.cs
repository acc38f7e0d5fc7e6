/*
 * Applies the shared sound flag. When it is on, this object's AudioListener is enabled and the
 * persistent object's AudioSource volume is set to 1; when it is off, the listener is disabled and
 * the volume set to 0. Awake applies the flag once on load.
 */
using UnityEngine;

public class Sound_In_Game : MonoBehaviour {

	private Dont_Destroy dont_destroy; 
	// Use this for initialization
	void Awake () {
		dont_destroy = GameObject.Find ("Dont_Destroy").GetComponent<Dont_Destroy> ();
		Check_Sound ();
	}
	public void Check_Sound () {
		if (dont_destroy.sound) {
			GetComponent<AudioListener> ().enabled = true;
			dont_destroy.gameObject.GetComponent<AudioSource>().volume = 1;
		}else{
			if (!dont_destroy.sound) {
				GetComponent<AudioListener> ().enabled = false;
				dont_destroy.gameObject.GetComponent<AudioSource>().volume = 0;
			}
		}
	}
}
