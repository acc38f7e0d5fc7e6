/*
 * Moves the player from the horizontal and vertical input axes and flips its sprite to face the
 * direction of travel. It picks a looping sound by state: walking, standing more than one unit
 * from the object named Queeen, or standing within one unit of it. Touching an object tagged Dead
 * counts a loss and reloads the level. Escape saves progress and returns to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Steamworks;

public class Player : MonoBehaviour {

	public float speed;
	private Rigidbody2D rb;
	private float move;
	private float vert;
	public SpriteRenderer spr_rendr; 
	public Animator anim;
	public AudioClip clip_walk;
	public AudioClip clip_zapah;
	public AudioClip clip_plivok;
	private Transform queen;
	private Finish finish;
	private Dont_Destroy dont_destroy;
	// Use this for initialization
	void Awake () {
	
	}
	void Start () {
		dont_destroy = GameObject.Find ("Dont_Destroy").GetComponent<Dont_Destroy> ();
		finish = GameObject.Find ("Finish").GetComponent<Finish> ();
		rb = GetComponent<Rigidbody2D> ();
		queen = GameObject.Find ("Queeen").transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {

			dont_destroy.Save_Offline ();
			SceneManager.LoadScene  ("Menu");
		}
		// move and vert are set in FixedUpdate, so Update sees the values from the latest physics
		// step.
		if (move != 0 || vert != 0) {
			anim.SetBool ("Walk", true);
			// The clip is swapped and restarted only when it changes, so a sound keeps playing
			// instead of restarting every frame.
			if (GetComponent<AudioSource>().clip != clip_walk) {
				GetComponent<AudioSource> ().clip = clip_walk;
				GetComponent<AudioSource> ().Play ();
			}
		} else {
			if (Vector3.Distance (transform.position, queen.position) > 1) {
				if (GetComponent<AudioSource>().clip != clip_plivok) {
					GetComponent<AudioSource> ().clip = clip_plivok;
					GetComponent<AudioSource> ().Play ();
				}
			}else if (Vector3.Distance (transform.position, queen.position) <= 1) {
				if (GetComponent<AudioSource>().clip != clip_zapah) {
					GetComponent<AudioSource> ().clip = clip_zapah;
					GetComponent<AudioSource> ().Play ();
				}
			}
			anim.SetBool("Walk" , false);
		}


	}
	void FixedUpdate () {
		move = Input.GetAxis("Horizontal");
		vert = Input.GetAxis ("Vertical");
		// Zero horizontal input keeps the current facing. Negative input clears flipX and positive
		// input sets it.
		if (move < 0) {
			if (spr_rendr.flipX == true) {
				spr_rendr.flipX = false;
			}
		} else if (move > 0 ) {
			if (spr_rendr.flipX == false) {
				spr_rendr.flipX = true;
			}
		}
		Vector3 movement = new Vector3 (move, vert, 0);
		rb.velocity = movement * speed;
	}
	void OnCollisionStay2D (Collision2D coll) {
		if (coll.gameObject.tag == "Dead") {
			// The loss count stays in memory until a Save_Offline call stores it.
			dont_destroy.count_lose = dont_destroy.count_lose + 1;
			if (dont_destroy.count_lose >= 5) {
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_15");
				SteamUserStats.StoreStats();
			}
			SceneManager.LoadScene (Application.loadedLevel);
		}
	}
}
