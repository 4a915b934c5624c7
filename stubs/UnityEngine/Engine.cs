// A plain stand-in for the engine, which can't be had here: the scene, its frames, time, input,
// level loading, the screen and the GUI. No renderer and no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>The host's side of the engine: the running scene, the level builders and one frame at a time.</summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<int, Action> levels = new Dictionary<int, Action> ();
		internal static List<GameObject> removed = new List<GameObject> ();
		internal static int? levelToLoad;
		static List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>> ();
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
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting.Add (new KeyValuePair<float, IEnumerator> (Time.time + (wait == null ? 0 : wait.seconds), routine));
			}
		}

		static IEnumerable<MonoBehaviour> Scripts (GameObject obj) {
			return obj.components.OfType<MonoBehaviour> ().Where (s => s.enabled).ToArray ();
		}

		/// <summary>One frame: Start and Update, due coroutines, trigger messages, OnGUI, then removals and a pending level load.</summary>
		public static void Frame () {
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach (GameObject obj in objects.ToArray ()) {
				foreach (MonoBehaviour script in Scripts (obj)) {
					if (!script.started && obj.active) {
						script.started = true;
						Call (script, "Start");
					}
					Call (script, "Update");
				}
			}
			foreach (KeyValuePair<float, IEnumerator> due in waiting.Where (w => w.Key <= Time.time + 0.0001f).ToArray ()) {
				waiting.Remove (due);
				Resume (due.Value);
			}
			Triggers ();
			foreach (GameObject obj in objects.ToArray ()) {
				foreach (MonoBehaviour script in Scripts (obj)) {
					Call (script, "OnGUI");
				}
			}
			objects.RemoveAll (removed.Contains);
			removed.Clear ();
			Input.heldBefore = new HashSet<string> (Input.held);
			if (levelToLoad != null) {
				int level = levelToLoad.Value;
				levelToLoad = null;
				Load (level);
			}
		}

		static void Call (MonoBehaviour script, string methodName) {
			System.Reflection.MethodInfo method = script.GetType ().GetMethod (methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			if (method != null && script.gameObject.active) {
				method.Invoke (script, null);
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
			foreach ((GameObject a, GameObject b) in touching.Where (pair => !now.Contains (pair)).ToArray ()) {
				if (Present (a) && Present (b)) {
					Send (a, b, "OnTriggerExit");
				}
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

		internal static bool Overlap (Transform a, Transform b) {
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
