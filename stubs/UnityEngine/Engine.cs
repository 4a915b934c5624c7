// A plain stand-in for the engine, which can't be had here: the scene, its frames, time, input,
// level loading, the screen and the GUI. No renderer and no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>The host's side of the engine: the running scene, the level builders and one frame at a time.</summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<int, Action> levels = new Dictionary<int, Action> ();
		internal static List<GameObject> removed = new List<GameObject> ();
		internal static int? levelToLoad;
		static List<(float time, IEnumerator routine)> waiting = new List<(float, IEnumerator)> ();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)> ();

		/// <summary>Takes an object that the host built out of the scene, to be copied in by Instantiate.</summary>
		public static GameObject Prefab (GameObject prefab) {
			objects.Remove (prefab);
			return prefab;
		}

		/// <summary>Clears the scene, builds the level anew and tells every script; a level with no builder is refused.</summary>
		public static void Load (int level) {
			if (!levels.ContainsKey (level)) {
				Console.WriteLine ("Level " + level + " couldn't be loaded: it has no builder.");
				return;
			}
			objects.Clear ();
			waiting.Clear ();
			touching.Clear ();
			Application.loadedLevel = level;
			levels [level] ();
			foreach (GameObject obj in objects.ToArray ()) {
				obj.SendMessage ("OnLevelWasLoaded", level);
			}
		}

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext ()) {
				waiting.Add ((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
			}
		}

		/// <summary>Calls a script's method by name, private ones too, with the value or without where it takes none.</summary>
		internal static void Call (MonoBehaviour script, string methodName, object value = null) {
			MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (script, method.GetParameters ().Length == 0 ? null : new object[] { value });
		}

		static IEnumerable<MonoBehaviour> Scripts () {
			return objects.Where (o => o.active).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (s => s.enabled).ToArray ();
		}

		/// <summary>One frame: Start and Update, due coroutines, trigger messages, OnGUI, then removals and a pending level load.</summary>
		public static void Frame () {
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach (MonoBehaviour script in Scripts ()) {
				if (!script.started) {
					script.started = true;
					Call (script, "Start");
				}
				Call (script, "Update");
			}
			foreach ((float time, IEnumerator routine) due in waiting.Where (w => w.time <= Time.time + 0.0001f).ToArray ()) {
				waiting.Remove (due);
				Resume (due.routine);
			}
			Triggers ();
			foreach (MonoBehaviour script in Scripts ()) {
				Call (script, "OnGUI");
			}
			objects.RemoveAll (removed.Contains);
			removed.Clear ();
			Input.heldBefore = new HashSet<string> (Input.held);
			int? level = levelToLoad;
			levelToLoad = null;
			if (level != null) {
				Load (level.Value);
			}
		}

		/// <summary>Boxes of active objects with a Collider, position plus or minus half the scale, in scene order.</summary>
		static void Triggers () {
			List<GameObject> solid = objects.Where (o => o.active && o.GetComponent<Collider> ()).ToList ();
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)> ();
			for (int i = 0; i < solid.Count; i++) {
				for (int j = i + 1; j < solid.Count; j++) {
					if (Present (solid [i]) && Present (solid [j]) && Overlap (solid [i].transform, solid [j].transform)) {
						now.Add ((solid [i], solid [j]));
						Send (solid [i], solid [j], touching.Contains ((solid [i], solid [j])) ? "OnTriggerStay" : "OnTriggerEnter");
					}
				}
			}
			foreach ((GameObject a, GameObject b) in touching.Where (pair => !now.Contains (pair) && Present (pair.Item1) && Present (pair.Item2)).ToArray ()) {
				Send (a, b, "OnTriggerExit");
			}
			touching = now;
		}

		static bool Present (GameObject obj) {
			return objects.Contains (obj) && !removed.Contains (obj);
		}

		static void Send (GameObject a, GameObject b, string message) {
			a.SendMessage (message, b.GetComponent<Collider> ());
			b.SendMessage (message, a.GetComponent<Collider> ());
		}

		static bool Overlap (Transform a, Transform b) {
			return Math.Abs (a.position.x - b.position.x) * 2 < a.localScale.x + b.localScale.x
				&& Math.Abs (a.position.y - b.position.y) * 2 < a.localScale.y + b.localScale.y
				&& Math.Abs (a.position.z - b.position.z) * 2 < a.localScale.z + b.localScale.z;
		}
	}

	public static class Time {
		public static float deltaTime = 0.02f;
		public static float time;
		public static int frameCount;
	}

	public enum KeyCode { Space, F2 }

	/// <summary>What the host holds in this frame: key names, and "mouse 0" / "mouse 1" for the buttons.</summary>
	public static class Input {
		public static HashSet<string> held = new HashSet<string> ();
		public static HashSet<string> heldBefore = new HashSet<string> ();
		public static Vector3 mousePosition;

		public static bool GetKey (string name) {
			return held.Contains (name);
		}

		public static bool GetKeyDown (string name) {
			return held.Contains (name) && !heldBefore.Contains (name);
		}

		public static bool GetKeyDown (KeyCode key) {
			return GetKeyDown (key.ToString ().ToLowerInvariant ());
		}

		public static bool GetMouseButton (int button) {
			return GetKey ("mouse " + button);
		}

		public static bool GetMouseButtonDown (int button) {
			return GetKeyDown ("mouse " + button);
		}
	}

	public static class Application {
		public static int loadedLevel;

		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel (int index) {
			Engine.levelToLoad = index;
		}
	}

	public static class Screen {
		public static int width = 1600, height = 900;
	}

	/// <summary>Keeps its colour and depth, and what DrawTexture drew last.</summary>
	public static class GUI {
		public static Color color;
		public static int depth;
		public static Texture drawnTexture;
		public static Rect drawnRect;
		public static Color drawnColor;
		public static int drawnDepth;

		public static void DrawTexture (Rect position, Texture image) {
			drawnTexture = image;
			drawnRect = position;
			drawnColor = color;
			drawnDepth = depth;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
