// Stand-in for the Unity engine: only the members that src/ calls, and a frame loop that runs
// them (scenes, messages, coroutines, 2D circle contacts, input and PlayerPrefs). Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The host's side: the build list, the live objects and one fixed step a frame.
	/// </summary>
	public static class Engine {
		public static List<(string name, Action build)> scenes = new List<(string, Action)> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static int loaded;
		public static int frame;
		public static bool quit;
		internal static int? pending;
		static List<(MonoBehaviour owner, IEnumerator routine, int due)> routines = new List<(MonoBehaviour, IEnumerator, int)> ();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		public static void Boot (List<(string name, Action build)> build_list) {
			scenes = build_list;
			objects.Clear ();
			routines.Clear ();
			Input.axes.Clear ();
			frame = 0;
			quit = false;
			Load (0);
		}
		static void Load (int index) {
			objects.RemoveAll (go => !go.keep);
			routines.RemoveAll (r => !objects.Contains (r.owner.gameObject));
			touching.Clear ();
			loaded = index;
			int first = objects.Count;
			scenes [index].build ();
			foreach (var behaviour in objects.Skip (first).SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ()) {
				behaviour.Send ("Awake");
			}
		}
		public static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToList ();
		}
		/// <summary>
		/// Runs one frame; ui runs after Update, where the event system handles clicks.
		/// </summary>
		public static void Step (Action ui = null) {
			foreach (var behaviour in Behaviours ().Where (b => !b.started)) {
				behaviour.started = true;
				behaviour.Send ("Start");
			}
			Behaviours ().ForEach (b => b.Send ("FixedUpdate"));
			Physics ();
			Behaviours ().ForEach (b => b.Send ("Update"));
			ui?.Invoke ();
			foreach (var r in routines.Where (r => r.due <= frame).ToList ()) {
				routines.Remove (r);
				Run (r.owner, r.routine);
			}
			frame++;
			Input.down.Clear ();
			if (pending != null) {
				int index = pending.Value;
				pending = null;
				Load (index);
			}
		}
		internal static void Run (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) {
				float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
				routines.Add ((owner, routine, frame + Math.Max (1, (int)Math.Round (wait / Time.deltaTime))));
			}
		}
		static void Physics () {
			foreach (var rb in objects.SelectMany (go => go.components.OfType<Rigidbody2D> ())) {
				Vector2 p = rb.transform.position;
				// No gravity acts here; Unity's Rigidbody2D falls under gravity unless
				// gravityScale is 0 or the body is kinematic.
				rb.transform.position = rb.target ?? new Vector2 (p.x + rb.velocity.x * Time.deltaTime, p.y + rb.velocity.y * Time.deltaTime);
				rb.target = null;
			}
			var colliders = objects.SelectMany (go => go.components.OfType<Collider2D> ()).ToList ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					if (a.GetComponent<Rigidbody2D> () == null && b.GetComponent<Rigidbody2D> () == null) {
						continue;
					}
					// Overlaps here are only reported, never pushed apart, and only
					// OnTriggerEnter2D and OnCollisionStay2D are sent. Unity separates solid
					// colliders and also sends the Exit messages, OnCollisionEnter2D and
					// OnTriggerStay2D.
					bool overlap = Vector3.Distance (a.transform.position, b.transform.position) < a.radius + b.radius;
					if (!overlap) {
						touching.Remove ((a, b));
					} else if (a.isTrigger || b.isTrigger) {
						if (touching.Add ((a, b))) {
							a.gameObject.Send ("OnTriggerEnter2D", b);
							b.gameObject.Send ("OnTriggerEnter2D", a);
						}
					} else {
						a.gameObject.Send ("OnCollisionStay2D", new Collision2D { gameObject = b.gameObject });
						b.gameObject.Send ("OnCollisionStay2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			}
		}
	}

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public List<Component> components = new List<Component> ();
		internal bool keep;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}
		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (go => go.name == name);
		}
		internal void Send (string message, object argument) {
			components.OfType<MonoBehaviour> ().ToList ().ForEach (b => b.Send (message, argument));
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal void Send (string message, params object[] arguments) {
			var method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : arguments, null);
		}
		public void StartCoroutine (IEnumerator routine) {
			Engine.Run (this, routine);
		}
		public static void DontDestroyOnLoad (GameObject target) {
			target.keep = true;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Vector3 localPosition { get { return position; } }
		public void Rotate (Vector3 angles) {
			// Angles add without wrapping, so eulerAngles can pass 360 here, while Unity's
			// eulerAngles stay within 0 to 360.
			eulerAngles = new Vector3 (eulerAngles.x + angles.x, eulerAngles.y + angles.y, eulerAngles.z + angles.z);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		internal Vector2? target;
		public void MovePosition (Vector2 position) {
			target = position;
		}
	}

	/// <summary>
	/// A circle of the given radius around the object's position.
	/// </summary>
	public class Collider2D : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Material {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class SpriteRenderer : Component {
		public bool flipX;
		public int sortingOrder;
	}

	public class Animator : Component {
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) {
			bools [name] = value;
		}
	}

	/// <summary>
	/// Art placeholder: a name and nothing to show.
	/// </summary>
	public class Sprite {
		public string name;
	}

	/// <summary>
	/// Sound placeholder: a name and nothing to play.
	/// </summary>
	public class AudioClip {
		public string name;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		public void Play () {
			// Play only sets isPlaying, which nothing here resets; in Unity, isPlaying is
			// read-only and goes false when the clip ends.
			isPlaying = true;
		}
	}

	public class AudioListener : Component {
		public bool enabled = true;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}
		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}
		public override string ToString () {
			return "(" + x.ToString ("0.##") + ", " + y.ToString ("0.##") + ")";
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}
		public static float Distance (Vector3 a, Vector3 b) {
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance = Distance (current, target);
			if (distance <= maxDistanceDelta) {
				return target;
			}
			float f = maxDistanceDelta / distance;
			return new Vector3 (current.x + (target.x - current.x) * f, current.y + (target.y - current.y) * f, current.z + (target.z - current.z) * f);
		}
		public override string ToString () {
			return "(" + x.ToString ("0.##") + ", " + y.ToString ("0.##") + ", " + z.ToString ("0.##") + ")";
		}
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public override string ToString () {
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		/// <summary>
		/// deltaTime is fixed at 0.02 here; in Unity it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frame * deltaTime; } }
	}

	public enum KeyCode { Escape }

	/// <summary>
	/// Axes and keys set by the host; a key is down only in the frame it was pressed.
	/// </summary>
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static HashSet<KeyCode> down = new HashSet<KeyCode> ();
		public static bool GetKeyDown (KeyCode key) {
			return down.Contains (key);
		}
		public static float GetAxis (string name) {
			// The stored value comes back unsmoothed, like Unity's GetAxisRaw. An unknown axis
			// gives 0 here, where Unity throws for an axis missing from the Input Manager.
			return axes.GetValueOrDefault (name);
		}
	}

	/// <summary>
	/// Ints kept as key=value lines in the file at path, so they outlive the process.
	/// </summary>
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, int> Read () {
			return File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
		}
		public static int GetInt (string key) {
			return Read ().GetValueOrDefault (key);
		}
		/// <summary>
		/// Each SetInt rewrites the file at once; Unity writes prefs to disk on PlayerPrefs.Save or
		/// on quit.
		/// </summary>
		public static void SetInt (string key, int value) {
			var prefs = Read ();
			prefs [key] = value;
			File.WriteAllLines (path, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static int targetFrameRate;
		public static int loadedLevel { get { return Engine.loaded; } }
		public static void Quit () {
			// Quit only sets Engine.quit for the host loop to see; Unity's Quit closes the player.
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (string name) {
			LoadScene (Engine.scenes.FindIndex (s => s.name == name));
		}
		public static void LoadScene (int index) {
			Engine.pending = index;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite sprite;
		public Color32 color = new Color32 (255, 255, 255, 255);
	}
}
