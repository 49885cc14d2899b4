// A stand-in for the Unity engine (4.x API): only the members that the scripts call, and a plain
// frame loop that runs them. No rendering and no collision detection; sound and text are written
// to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static implicit operator bool (Object o) => o != null;

		/// <summary>
		/// Clones a GameObject with its components and their field values, and puts the clone in the
		/// running level.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var o = (GameObject)original.MemberwiseClone();
			o.name += "(Clone)";
			o.components = o.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			o.components.ForEach(c => c.gameObject = o);
			o.transform.position = position;
			o.transform.rotation = rotation;
			Application.Add(o);
			return o;
		}

		public static void Destroy (Object obj) {
			Debug.Log("destroyed " + obj.name);
			Application.objects.Remove((GameObject)obj);
		}

		public override string ToString () => name;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform => GetComponent<Transform>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		public void SendMessage (string methodName, object value) {
			foreach(var b in components.OfType<MonoBehaviour>()) b.Call(methodName, value);
		}

		public static GameObject FindGameObjectWithTag (string tag) => Application.objects.Find(o => o.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;

		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Runs the named IEnumerator method, private ones too, up to its first yield.
		/// </summary>
		public void StartCoroutine (string methodName) {
			Application.Step(this, (IEnumerator)Call(methodName));
		}

		internal object Call (string methodName, params object[] args) {
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Color color;
	}

	public class Animator : Component {}

	public class Rigidbody2D : Component {
		public float mass = 1;
		public Vector2 velocity;

		public void AddForce (Vector2 force) {
			velocity = new Vector2(velocity.x + force.x * Time.deltaTime / mass, velocity.y + force.y * Time.deltaTime / mass);
		}
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	// Stand-in for a sound device: writes which clip it plays at which volume, and that it stops.
	public class AudioSource : Component {
		public AudioClip clip;

		public void PlayOneShot (AudioClip clip, float volumeScale) => Debug.Log("sound " + clip.name + " at " + volumeScale);

		public void Stop () => Debug.Log("sound " + clip.name + " stopped");
	}

	public class AudioClip : Object {}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 up => new Vector2(0, 1);

		public static Vector2 operator * (Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);

		public override string ToString () => $"({x:0.00}, {y:0.00})";
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public override string ToString () => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum KeyCode { UpArrow }

	public static class Debug {
		public static void Log (object message) => Console.WriteLine(message ?? "Null");
	}

	public static class Mathf {
		public static float Abs (float f) => Math.Abs(f);
		public static float Sign (float f) => f >= 0 ? 1 : -1;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// The upper bound is left out.
		/// </summary>
		public static int Range (int min, int max) => random.Next(min, max);
	}

	public static class Time {
		public static float deltaTime;
		internal static double time;
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Answers from the axes, buttons gone down and keys that the driver sets for one frame.
	/// </summary>
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> buttons = new HashSet<string>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static float GetAxis (string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetButtonDown (string buttonName) => buttons.Contains(buttonName);
		public static bool GetKey (KeyCode key) => keys.Contains(key);
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt (string key, int value) => ints[key] = value;
	}

	/// <summary>
	/// The levels in build order, the objects of the running one, and the frame loop.
	/// </summary>
	public static class Application {
		public static List<string> levels = new List<string>();
		public static List<GameObject> objects = new List<GameObject>();
		public static int loadedLevel;
		public static string loadedLevelName;
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<(MonoBehaviour b, IEnumerator e, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();

		public static void LoadLevel (int index) => LoadLevel(levels[index]);

		// The objects of the level that was running end with it.
		public static void LoadLevel (string name) {
			Debug.Log("level " + name);
			loadedLevelName = name;
			loadedLevel = levels.IndexOf(name);
			objects.Clear();
		}

		/// <summary>
		/// Puts an object into the running level, and calls its behaviours' Awake.
		/// </summary>
		public static void Add (GameObject o) {
			Debug.Log("made " + o.name);
			objects.Add(o);
			foreach(var b in o.components.OfType<MonoBehaviour>()) b.Call("Awake");
		}

		// Runs a coroutine to its next yield; a WaitForSeconds there says when it goes on.
		internal static void Step (MonoBehaviour b, IEnumerator e) {
			if(e.MoveNext()) routines.Add((b, e, Time.time + ((e.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		/// <summary>
		/// One frame: Start for each new behaviour, FixedUpdate and Update, the coroutines that are
		/// due, then the velocities move the transforms. The input set for the frame is dropped.
		/// </summary>
		public static void Frame (float step) {
			Time.deltaTime = step;
			Time.time += step;
			var live = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach(var b in live) if(objects.Contains(b.gameObject) && started.Add(b)) b.Call("Start");
			foreach(var b in live) {
				if(!objects.Contains(b.gameObject)) continue;
				b.Call("FixedUpdate");
				b.Call("Update");
			}
			foreach(var r in routines.ToArray()) {
				if(r.due > Time.time + 0.0001) continue;
				routines.Remove(r);
				if(objects.Contains(r.b.gameObject)) Step(r.b, r.e);
			}
			foreach(var o in objects) {
				var body = o.GetComponent<Rigidbody2D>();
				if(body) o.transform.position = new Vector3(o.transform.position.x + body.velocity.x * step, o.transform.position.y + body.velocity.y * step, o.transform.position.z);
			}
			Input.axes.Clear();
			Input.buttons.Clear();
			Input.keys.Clear();
		}
	}
}

namespace UnityEngine.UI {

	// Stand-in for drawing a text: writes it, under the Text's name, when it changes.
	public class Text : Component {
		string shown = "";

		public string text {
			get => shown;
			set { if(value != shown) Debug.Log(name + ": [" + (shown = value) + "]"); }
		}
	}
}
