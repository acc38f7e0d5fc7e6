// The host's part of the game: the scenes as the editor would hold them (blank placeholders for
// art and clips), and a console loop that takes typed commands in place of the window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene list that the engine stub loads, then drives it from typed console commands.
/// Start registers Boot, Menu, Preloader_LVL and lvl1 to lvl18 as build indices 0 to 20. Each scene
/// is an Action that creates its GameObjects and wires their components. Main then turns each input
/// line into zero or more engine frames until the input ends or Engine.quit is set. Click, Key and
/// Wait all advance the shared Engine state through Engine.Step, and Show prints the live objects
/// with their public instance fields, found by reflection.
/// </summary>
public static class Game {
	public static void Main () {
		Start ();
		string line;
		// The loop ends at end of input, where ReadLine gives null, or once Application.Quit has
		// set Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			// RemoveEmptyEntries makes a blank or all-space line give no words, so FirstOrDefault
			// is null and the null case skips it.
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words.FirstOrDefault ()) {
			case "click": Click (words [1]); break;
			case "key": Key (words [1]); break;
			// The invariant culture makes 0.5 parse the same under any locale; the axis keeps this
			// value until another axis command changes it.
			case "axis": Input.axes [words [1]] = float.Parse (words [2], CultureInfo.InvariantCulture); break;
			case "wait": Wait (float.Parse (words [1], CultureInfo.InvariantCulture)); break;
			case "show": Show (); break;
			case null: break;
			default: Console.WriteLine ("commands: click METHOD, key NAME, axis NAME VALUE, wait SECONDS, show"); break;
			}
		}
	}
	/// <summary>
	/// Fills the build list and loads scene 0, as the engine does at launch.
	/// </summary>
	public static void Start () {
		// List order is the build index: Boot is 0, which Engine.Boot loads first, Menu is 1,
		// Preloader_LVL is 2, and lvlN is N + 2.
		var scenes = new List<(string, Action)> { ("Boot", Boot), ("Menu", Menu), ("Preloader_LVL", Preloader) };
		for (int n = 1; n <= 18; n++) {
			// The copy gives each lambda its own level; capturing n instead would make all
			// eighteen read the shared loop variable, 19 after the loop.
			int level = n;
			scenes.Add (("lvl" + n, () => Level (level)));
		}
		Engine.Boot (scenes);
	}
	/// <summary>
	/// Calls the public method on the loaded scene's behaviour that has it, as a UI button does.
	/// </summary>
	public static void Click (string method) {
		Engine.Step (() => {
			// The first behaviour in object order that has a public method of that name gets the
			// call; if none has it, the frame still runs and nothing is invoked.
			var behaviour = Engine.Behaviours ().FirstOrDefault (b => b.GetType ().GetMethod (method) != null);
			behaviour?.GetType ().GetMethod (method).Invoke (behaviour, null);
		});
	}
	public static void Key (string name) {
		// Enum.Parse throws on a name that KeyCode lacks; the key counts as down only during this
		// one Step, which clears Input.down at its end.
		Input.down.Add (Enum.Parse<KeyCode> (name));
		Engine.Step ();
	}
	public static void Wait (float seconds) {
		// The frame count is seconds divided by the fixed 0.02 and rounded, so 0.1 s runs 5 frames
		// and 1 s runs 50; the loop also stops early on quit.
		for (int i = 0; i < Math.Round (seconds / Time.deltaTime) && !Engine.quit; i++) {
			Engine.Step ();
		}
	}
	public static void Show () {
		// Time.time is frame times 0.02, printed with at most two decimals.
		Console.WriteLine ("scene " + Engine.scenes [Engine.loaded].name + ", time " + Time.time.ToString ("0.##"));
		foreach (var go in Engine.objects) {
			Console.WriteLine (go.name + " [" + go.tag + "]");
			foreach (var component in go.components) {
				Console.WriteLine ("  " + component.GetType ().Name + " " + Fields (component));
			}
		}
	}
	static string Fields (object o) {
		// Lists public instance fields as name=value, leaving out components and arrays so
		// references such as lvls_image don't recurse. A dictionary prints as key:value pairs
		// joined by commas. Any other non-string class value prints its own fields in braces.
		// Structs and strings print through ToString, and null prints nothing after the equals
		// sign.
		return string.Join (" ", o.GetType ().GetFields ().Where (f => !f.IsStatic)
			.Select (f => (f.Name, value: f.GetValue (o))).Where (f => f.value is not Component and not Array)
			.Select (f => f.Name + "=" + (f.value is IDictionary d ? string.Join (",", d.Keys.Cast<object> ().Select (k => k + ":" + d [k]))
				: f.value != null && f.value.GetType ().IsClass && f.value is not string ? "{" + Fields (f.value) + "}" : f.value)));
	}

	static void Boot () {
		var boot = new GameObject ("Boot");
		boot.AddComponent<AudioSource> ().clip = new AudioClip { name = "music" };
		boot.AddComponent<Dont_Destroy> ();
	}
	static void Camera () {
		var camera = new GameObject ("Main Camera");
		camera.AddComponent<AudioListener> ();
		camera.AddComponent<Sound_In_Game> ();
	}
	static void Menu () {
		Camera ();
		var menu = new GameObject ("Menu").AddComponent<Main_Menu> ();
		// Twelve level images start grey, with a red channel of 80; the tests compare that channel
		// against 255.
		menu.lvls_image = new Image[12];
		for (int i = 0; i < 12; i++) {
			menu.lvls_image [i] = new GameObject ("LVL" + (i + 1)).AddComponent<Image> ();
			menu.lvls_image [i].color = new Color32 (80, 80, 80, 255);
		}
		menu.text_count_dead = new GameObject ("Text_Dead").AddComponent<Text> ();
		var button = new GameObject ("Sound_Button");
		button.AddComponent<Image> ();
		var sound = button.AddComponent<Sound_Button> ();
		sound.sound_on = new Sprite { name = "sound_on" };
		sound.sound_off = new Sprite { name = "sound_off" };
	}
	static void Preloader () {
		new GameObject ("Preloader").AddComponent<Preload_levels> ().level_name = "Menu";
	}
	static void Level (int n) {
		Camera ();
		var player = new GameObject ("Player");
		player.AddComponent<Rigidbody2D> ();
		player.AddComponent<Collider2D> ();
		player.AddComponent<AudioSource> ();
		var p = player.AddComponent<Player> ();
		p.spr_rendr = player.AddComponent<SpriteRenderer> ();
		p.anim = player.AddComponent<Animator> ();
		p.speed = 3;
		p.clip_walk = new AudioClip { name = "walk" };
		p.clip_zapah = new AudioClip { name = "zapah" };
		p.clip_plivok = new AudioClip { name = "plivok" };
		var queen = new GameObject ("Queeen");
		// Collider2D's default radius is 0.5, so two objects touch when their centres are less
		// than 1 apart. The queen starts 1.5 left of the player at the origin, the finish 5 to the
		// right, and the obstacle 3 below.
		queen.transform.position = new Vector3 (-1.5f, 0, 0);
		queen.AddComponent<Rigidbody2D> ();
		// As a trigger, the queen's overlaps send OnTriggerEnter2D once per touch instead of
		// OnCollisionStay2D on every frame.
		queen.AddComponent<Collider2D> ().isTrigger = true;
		var q = queen.AddComponent<Queen> ();
		q.spr_renderer = queen.AddComponent<SpriteRenderer> ();
		q.anim = queen.AddComponent<Animator> ();
		q.speed = 2;
		var finish = new GameObject ("Finish");
		finish.transform.position = new Vector3 (5, 0, 0);
		finish.AddComponent<Collider2D> ().isTrigger = true;
		var f = finish.AddComponent<Finish> ();
		f.this_level = n;
		f.text_count_dead = new GameObject ("Text_Dead").AddComponent<Text> ();
		// The obstacle is tagged Dead and has no Rigidbody2D, so the engine checks it only against
		// colliders whose object has one: here the player and the queen.
		var obstacle = new GameObject ("Obstacle") { tag = "Dead" };
		obstacle.transform.position = new Vector3 (0, -3, 0);
		obstacle.AddComponent<Collider2D> ();
		var rotate = obstacle.AddComponent<RotateObject> ();
		rotate._x = true;
		rotate.speedRotate = 90;
		var background = new GameObject ("Background");
		background.AddComponent<Renderer> ();
		background.AddComponent<AnimUV> ().speed = 0.1f;
	}
}
