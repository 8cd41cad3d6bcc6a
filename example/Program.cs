// The start: does the host's part of Unity's player. Builds scene 0 in code with the game's own
// scripts and plays it from typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	// Numbers are read and shown in the invariant culture.
	static Program () => CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;

	/// <summary>
	/// Launch builds the scene and runs its first frame, so the first status line already reads
	/// 0.02. The loop ends at the end of input, or once Application.Quit clears Engine.running.
	/// </summary>
	public static void Main () {
		Engine.Launch (Scene);
		Status ();
		string line;
		while (Engine.running && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	// Scene 0, made in the order that Find relies on: the earliest made is found first.
	public static void Scene () {
		// Fields are wired by hand before any frame, so the scripts' Awake and Start, which are
		// called only in the next frame, already see them. scratch and pausem start inactive, so
		// Find misses them until something activates them.
		var dont = new GameObject ("dont", typeof (dontsc));
		var d = dont.GetComponent<dontsc> ();
		d.seson = new Sprite { name = "seson" };
		d.sesoff = new Sprite { name = "sesoff" };
		d.scratch = Child (dont, "scratch", false);
		d.pausem = Child (dont, "pausem", false);
		d.sesobje = Child (dont, "sesobje", true);
		var submenu = new GameObject ("Submenu");
		new GameObject ("Oyna");
		new GameObject ("Again");
		var hs = new GameObject ("hs", typeof (Text));
		var timer = new GameObject ("timer", typeof (Text));
		new GameObject ("sestext", typeof (Text));
		var ses = new GameObject ("Ses", typeof (Image));
		new GameObject ("APanel", typeof (Animator));
		var gameMan = new GameObject ("GameMan", typeof (AudioSource), typeof (main)).GetComponent<main> ();
		gameMan.Submenu = submenu;
		gameMan.timer = timer.GetComponent<Text> ();
		gameMan.click = Clip ("click");
		gameMan.sesclick = Clip ("sesclick");
		new GameObject ("Terrain", typeof (Collider));
		new GameObject ("drop", typeof (Collider)) { tag = "drop" };

		var dp = Prefab ("dp", typeof (AudioSource), typeof (dpscr));
		dp.GetComponent<dpscr> ().clips = new[] { Clip ("dp1"), Clip ("dp2") };
		var kalkanpart = Prefab ("kalkanpart");
		var fallingThing = Prefab ("thing", typeof (Rigidbody), typeof (Collider), typeof (thing));
		fallingThing.tag = "thing";
		fallingThing.GetComponent<thing> ().dp = dp;
		var kalkanup = Prefab ("kalkanup", typeof (Rigidbody), typeof (Collider), typeof (powerupsc));
		kalkanup.tag = "powerup";
		kalkanup.GetComponent<powerupsc> ().part = Prefab ("part");

		var shield = new GameObject ("Kalkan", typeof (Collider), typeof (kalkan));
		shield.SetActive (false);
		var ball = new GameObject ("Player", typeof (Rigidbody), typeof (Collider), typeof (AudioSource), typeof (player));
		var p = ball.GetComponent<player> ();
		p.dp = dp;
		p.hs = hs;
		p.Ses = ses;
		p.Submenu = submenu;
		p.Kalkan = shield;
		p.kalkanpart = kalkanpart;
		p.kalkanses = Clip ("kalkanses");
		var cam = new GameObject ("Main Camera", typeof (Camera), typeof (CameraShake), typeof (follow)) { tag = "MainCamera" };
		cam.GetComponent<follow> ().player = ball;
		var s = new GameObject ("spawner", typeof (spawner)).GetComponent<spawner> ();
		s.thing = fallingThing;
		s.kalkanobj = kalkanup;
	}

	static GameObject Child (GameObject parent, string name, bool active) {
		// parent is set on the Transform the constructor made. The child is then active only while
		// dont is, and it goes when dont is removed.
		var o = new GameObject (name) { transform = { parent = parent.transform } };
		o.SetActive (active);
		return o;
	}

	// A prefab is an inactive object: never updated, never found, only copied.
	static GameObject Prefab (string name, params Type[] components) {
		// Instantiate does not copy this flag, so every copy starts active and runs its scripts.
		var o = new GameObject (name, components);
		o.SetActive (false);
		return o;
	}

	static AudioClip Clip (string name) => new AudioClip { name = name };

	// Runs one command, then prints the status line.
	public static void Run (string line) {
		// A missing word throws IndexOutOfRange, which the catch below prints like any other
		// error.
		var w = line.Split (' ');
		try {
			if (w[0] == "wait") {
				// Seconds become 0.02 s frames, rounded: wait 0.4 gives 20 frames. The loop also
				// stops once a quit clears Engine.running.
				for (int i = 0; i < Math.Round (float.Parse (w[1]) / 0.02f) && Engine.running; i++)
					Engine.Frame (0.02f);
			} else {
				switch (w[0]) {
				case "key":
					// Only None, T and Escape parse, and case counts. Frame clears the key at its
					// end, so the key is down for one frame only.
					Engine.key = Enum.Parse<KeyCode> (w[1]);
					break;
				case "axis":
					Engine.axis = float.Parse (w[1]);
					break;
				case "click":
					// Every script of the object is called by name. A name that no script has does
					// nothing, but it still costs a frame.
					Find (w[1]).SendMessage (w[2]);
					break;
				case "hit":
					Engine.Hit (Find (w[1]), Find (w[2]));
					break;
				default:
					// The throw skips the frame below, so a failed command does not move time.
					throw new Exception ("unknown command: " + line);
				}
				Engine.Frame (0.02f);
			}
		} catch (Exception e) {
			Console.WriteLine (e.Message);
		}
		Status ();
	}

	static GameObject Find (string name) => GameObject.Find (name) ?? throw new Exception ("no object " + name + " in the scene");

	static void Status () {
		// Prints the time, then the camera's z (empty after "z=" when there is no active main
		// camera), then each active object's name in creation order. A Text adds its text and
		// colour in brackets, and an Image adds its sprite name.
		Console.WriteLine ($"{Time.time:F2} z={Camera.main?.transform.position.z:F2} " + string.Join (" ", Engine.Active.Select (o =>
			o.name + (o.GetComponent<Text> () is Text t ? $"[{t.text} {t.color}]" : "") + (o.GetComponent<Image> () is Image i ? $"[{i.sprite?.name}]" : ""))));
	}
}
