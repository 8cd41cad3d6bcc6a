// A plain stand-in for the Unity engine (UnityEngine, UI, SceneManagement): only what the game's
// scripts call, plus Engine, the host's side. Objects, frames, coroutines, Invoke and PlayerPrefs
// do their real work; there is no physics step, renderer or sound: forces are only summed, the
// host reports contacts, and a played clip is named on the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool gone;

		// Unity's null rule: a removed object equals null.
		public static bool operator == (Object a, Object b) => a is null || a.gone ? b is null || b.gone : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);

		public static void Destroy (GameObject obj, float t = 0) {
			if (!Engine.removals.TryGetValue (obj, out var at) || Time.time + t < at)
				Engine.removals[obj] = Time.time + t;
		}

		public static void DontDestroyOnLoad (GameObject obj) => obj.kept = true;

		/// <summary>
		/// Unity's copy keeps the original's active state and includes its children, with
		/// references among them remapped. This copy always starts active and leaves children out,
		/// and its components are shallow copies whose fields still point where the original's did.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var o = new GameObject (original.name + "(Clone)") { tag = original.tag };
			foreach (var c in original.parts) {
				var copy = (Component) c.MemberwiseClone ();
				copy.gameObject = o;
				o.parts.Add (copy);
			}
			o.transform.position = position;
			o.transform.rotation = rotation;
			return o;
		}

		public static Object[] FindObjectsOfType (Type type) =>
			Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.parts).Where (type.IsInstanceOfType).ToArray ();
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal bool active = true, kept;
		internal List<Component> parts = new ();

		public GameObject (string name, params Type[] components) {
			this.name = name;
			transform = new Transform { gameObject = this };
			foreach (var t in components) {
				var c = (Component) Activator.CreateInstance (t);
				c.gameObject = this;
				parts.Add (c);
			}
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => !gone && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => active = value;
		public T GetComponent<T> () => parts.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// A method name that no script has is skipped silently here; Unity's SendMessage by
		/// default reports a missing receiver as an error.
		/// </summary>
		public void SendMessage (string method, params object[] args) {
			foreach (var b in parts.OfType<MonoBehaviour> ().ToList ())
				b.Call (method, args);
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
		/// <summary>
		/// These are fixed world axes here, whatever the rotation; in Unity, right and up turn with
		/// the object.
		/// </summary>
		public Vector3 right => new (1, 0, 0);
		public Vector3 up => new (0, 1, 0);
	}

	public class MonoBehaviour : Component {
		public static void print (object message) => Debug.Log (message);

		// The engine calls a script's methods by name, public or private.
		internal void Call (string method, params object[] args) {
			try {
				GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}

		void Later (float t, Action run, string method = null) =>
			Engine.jobs.Add (new (this, method, Time.time + t, run));

		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				Later ((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine (routine));
		}

		public void Invoke (string method, float time) => Later (time, () => Call (method), method);

		public void InvokeRepeating (string method, float time, float repeatRate) =>
			Later (time, () => { Call (method); InvokeRepeating (method, repeatRate, repeatRate); }, method);

		public void CancelInvoke (string method) => Engine.jobs.RemoveAll (j => j.owner == this && j.method == method);
	}

	public record WaitForSeconds (float seconds);
	public record Collision (GameObject gameObject);
	public class Collider : Component { }
	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class Rigidbody : Component {
		public Vector3 force, torque;
		public void AddForce (Vector3 f) => force += f;
		public void AddTorque (Vector3 t) => torque += t;
	}

	public class Camera : Component {
		public static Camera main => Engine.objects.FirstOrDefault (o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera> ();
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public void Play () => Debug.Log ("plays " + clip.name);
		public void PlayOneShot (AudioClip c, float volumeScale) => Debug.Log ("plays " + c.name);
	}

	public class Animator : Component {
		Dictionary<string, int> values = new ();
		public int GetInteger (string name) => values.GetValueOrDefault (name);
		public void SetInteger (string name, int value) => values[name] = value;
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator * (Vector3 a, float d) => new (a.x * d, a.y * d, a.z * d);

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0, 1);
			return new (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public record struct Color (float r, float g, float b, float a) {
		public static Color green => new (0, 1, 0, 1);
		public static Color yellow => new (1, 0.92f, 0.016f, 1);
	}

	public enum KeyCode { None, T, Escape }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) => Engine.key == key;
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public static class Random {
		static System.Random random = new ();
		public static float value => (float) random.NextDouble ();
		public static float Range (float min, float max) => min + value * (max - min);
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Physics {
		public static void IgnoreCollision (Collider a, Collider b) {
			Engine.ignored.Add ((a, b));
			Engine.ignored.Add ((b, a));
		}
	}

	public static class Application {
		public static void Quit () {
			Engine.Each (Engine.Behaviours (), "OnApplicationQuit");
			Engine.running = false;
		}
	}

	// Values read and written as text in a file of the working folder, read again by each launch.
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, float> values;

		static Dictionary<string, float> Values => values ??= !File.Exists (path) ? new () :
			File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => float.Parse (p[1], CultureInfo.InvariantCulture));

		internal static void Forget () => values = null;
		public static int GetInt (string key) => (int) GetFloat (key);
		public static float GetFloat (string key) => Values.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => Values[key] = value;
		public static void SetFloat (string key, float value) => Values[key] = value;
		public static void Save () => File.WriteAllLines (path, Values.Select (p => p.Key + "=" + p.Value.ToString (CultureInfo.InvariantCulture)));
	}

	// The host's side: what Unity's player does around the scripts.
	public static class Engine {
		internal record Job (MonoBehaviour owner, string method, float at, Action run);

		internal static List<GameObject> objects = new ();
		internal static List<Job> jobs = new ();
		internal static Dictionary<GameObject, float> removals = new ();
		internal static HashSet<(Collider, Collider)> ignored = new ();
		static HashSet<(MonoBehaviour, string)> done = new ();
		internal static Action scene0;

		// The key down in the next frame, the joystick's horizontal axis, and whether the game runs.
		public static KeyCode key;
		public static float axis;
		public static bool running;

		public static IEnumerable<GameObject> Active => objects.Where (o => o.activeInHierarchy);

		// Clears everything, builds scene 0 with the given method and runs its first frame.
		public static void Launch (Action scene) {
			objects.Clear ();
			jobs.Clear ();
			removals.Clear ();
			ignored.Clear ();
			done.Clear ();
			PlayerPrefs.Forget ();
			Time.time = 0;
			key = KeyCode.None;
			axis = 0;
			running = true;
			scene0 = scene;
			SceneManagement.SceneManager.LoadScene (0);
			Frame (0.02f);
		}

		public static void Frame (float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			var live = Behaviours ();
			// Awake and Start run at most once per script, at the start of a frame and only while
			// the object is active. So a script made during a frame, such as a copy from
			// Instantiate, gets its Awake only in the next frame, whereas Unity calls Awake inside
			// Instantiate.
			Each (live, "Awake", true);
			Each (live, "Start", true);
			Each (live, "Update");
			foreach (var j in jobs.ToList ())
				if (j.at <= Time.time && jobs.Remove (j))
					j.run ();
			Each (live, "LateUpdate");
			foreach (var o in removals.Where (r => r.Value <= Time.time).Select (r => r.Key).ToList ())
				Remove (o);
			key = KeyCode.None;
		}

		// A contact reported by the physics: both objects hear of it, unless their colliders were parted.
		public static void Hit (GameObject a, GameObject b) {
			if (ignored.Contains ((a.GetComponent<Collider> (), b.GetComponent<Collider> ())))
				return;
			a.SendMessage ("OnCollisionEnter", new Collision (b));
			b.SendMessage ("OnCollisionEnter", new Collision (a));
		}

		internal static List<MonoBehaviour> Behaviours () => objects.SelectMany (o => o.parts).OfType<MonoBehaviour> ().ToList ();

		internal static void Each (List<MonoBehaviour> list, string method, bool once = false) {
			foreach (var b in list)
				if (b.gameObject.activeInHierarchy && (!once || done.Add ((b, method))))
					b.Call (method);
		}

		internal static void Remove (GameObject o) {
			o.gone = true;
			objects.Remove (o);
			removals.Remove (o);
			jobs.RemoveAll (j => j.owner.gameObject.gone);
			foreach (var child in objects.Where (c => c.transform.parent == o.transform).ToList ())
				Remove (child);
		}

		internal static bool Kept (GameObject o) => o.kept || o.transform.parent != null && Kept (o.transform.parent.gameObject);
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// Removes every object not kept and has the host build the scene again.
		public static void LoadScene (int sceneBuildIndex) {
			// This runs at once and builds scene0 whatever index is passed; Unity's LoadScene
			// finishes the load in the next frame.
			foreach (var o in Engine.objects.Where (o => !Engine.Kept (o)).ToList ())
				Engine.Remove (o);
			Engine.scene0 ();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
		public Color color;
	}

	public class Image : Component {
		public Sprite sprite;
	}
}
