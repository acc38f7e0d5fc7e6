/*
 * Makes this character follow the object named Player. In physics steps it moves toward the player
 * at speed units per second until within one unit, toggling the Walk animation. Each frame it
 * faces the player and layers itself against them. Touching a trigger tagged Dead counts a loss
 * and reloads the level, as the player does.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Steamworks;

public class Queen : MonoBehaviour {

	public SpriteRenderer spr_renderer;
	private Transform player;
	private Rigidbody2D rb;
	public float speed;
	public Animator anim;
	private Dont_Destroy dont_destroy;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player").transform;
		rb = GetComponent<Rigidbody2D> ();
		dont_destroy = GameObject.Find ("Dont_Destroy").GetComponent<Dont_Destroy> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Uses sorting order 4 when the player is higher on screen and 2 when lower. At equal
		// heights the last order is kept.
		if (player.transform.localPosition.y > transform.localPosition.y) {
			spr_renderer.sortingOrder = 4;
		}
		else if (player.transform.localPosition.y < transform.localPosition.y) {
			spr_renderer.sortingOrder = 2;
		}
		if (player.transform.localPosition.x > transform.localPosition.x) {
			spr_renderer.flipX = true;
		}
		else if (player.transform.localPosition.x < transform.localPosition.x) {
			spr_renderer.flipX = false;
		}

	}
	void FixedUpdate (){
		if (Vector3.Distance (transform.position , player.position) > 1) {
			anim.SetBool ("Walk", true);
			// MoveTowards never overshoots the target: at speed 3 and a 0.02 second step it moves
			// at most 0.06 units.
			rb.MovePosition(Vector3.MoveTowards (transform.position, player.position, speed * Time.deltaTime));
		}
		else{
			anim.SetBool ("Walk", false);
		}
	}
	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.gameObject.tag == "Dead") {
			dont_destroy.count_lose = dont_destroy.count_lose + 1;
			if (dont_destroy.count_lose >= 5) {
				SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_1_15");
				SteamUserStats.StoreStats();
			}
			SceneManager.LoadScene (Application.loadedLevel);
		}
	}
}
