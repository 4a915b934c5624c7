/*
 * Acts as the host: Begin registers the levels, clears input and loads a level, and Main reads
 * lines until input ends. For each line, Play parses the words into held keys, the mouse position
 * and one-shot commands, runs the commands once, then advances the engine for the given number of
 * frames. Report describes every character, every other body, the objects added or removed since
 * the last report, and the fader, canvas and camera. The seen list carries the scene from one
 * report to the next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The start: plays the engine host's part. It builds the levels, feeds typed input frame by frame
/// and prints what happened; the game itself is in src/.
/// </summary>
public static class Program {
	/// <summary>
	/// "space" and "f2" match KeyCode names in lower case, which is how Input.GetKeyDown(KeyCode)
	/// looks them up.
	/// </summary>
	static readonly string[] keys = { "a", "d", "w", "s", "q", "e", "space", "f2" };
	static List<GameObject> seen = new List<GameObject> ();

	static void Main () {
		Begin (0);
		Console.WriteLine ("Level 0. Type the words held and a frame count, for example: d 10");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine (Play (line));
		}
	}

	public static void Begin (int level) {
		// Clearing both sets means no key counts as held or newly pressed in the new level's first
		// frame.
		Levels.Register ();
		Input.held.Clear ();
		Input.heldBefore.Clear ();
		Engine.Load (level);
		seen = Engine.objects.ToList ();
	}

	static IEnumerable<T> All<T> () where T : Component {
		// Takes a snapshot at call time, so objects added afterwards are not included.
		return Engine.objects.Select (o => o.GetComponent<T> ()).Where (c => c != null).ToList ();
	}

	/// <summary>One typed line: the words held, then how many frames (1 where no number is given).</summary>
	public static string Play (string line) {
		List<string> words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries).ToList ();
		int frames;
		// "d 10" gives words [d] and 10 frames; "d" gives 1 frame; "10" alone runs 10 frames with
		// nothing held; a zero or negative count runs no frames.
		if (words.Count > 0 && int.TryParse (words [words.Count - 1], out frames)) {
			words.RemoveAt (words.Count - 1);
		} else {
			frames = 1;
		}
		HashSet<string> held = new HashSet<string> ();
		List<string> buttons = new List<string> ();
		Vector3 mouse = Input.mousePosition;
		foreach (string word in words) {
			// "left@800,450" holds mouse button 0 at screen point (800, 450).
			string[] point = word.StartsWith ("left@") ? word.Substring (5).Split (',') : new string[0];
			float x, y;
			if (keys.Contains (word)) {
				held.Add (word);
			} else if (word == "right") {
				held.Add ("mouse 1");
			} else if (point.Length == 2 && float.TryParse (point [0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse (point [1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
				held.Add ("mouse 0");
				mouse = new Vector3 (x, y, 0);
			} else if (word == "ui" || word == "switch" || word == "super" || word == "restart" || word == "fadeout") {
				buttons.Add (word);
			} else {
				// Returns before any command or frame has run, so a line with a bad word changes
				// nothing.
				return "unknown word: " + word + "; line skipped";
			}
		}
		string said = "";
		// Commands run once, before the frames, always in the order switch, super, restart,
		// fadeout, whatever order they were typed in.
		if (buttons.Contains ("switch")) {
			foreach (PlayerMove move in All<PlayerMove> ()) {
				move.SwitchStatus ();
			}
		}
		if (buttons.Contains ("super")) {
			foreach (PlayerMove move in All<PlayerMove> ().Where (m => m.superSphere != null)) {
				move.SuperPower ();
			}
		}
		if (buttons.Contains ("restart")) {
			All<RestartLevel> ().First ().gameObject.SendMessage ("Restart");
		}
		if (buttons.Contains ("fadeout")) {
			said = "  BeginFade(1) returned " + All<SceneFader> ().First ().BeginFade (1) + "\n";
		}
		// The same set is held for every frame, and Engine.Frame copies it into heldBefore, so a
		// key counts as newly pressed only in the first frame.
		Input.held = held;
		Input.mousePosition = mouse;
		for (int i = 0; i < frames; i++) {
			EventSystem.current.pointerOverUI = buttons.Contains ("ui");
			Engine.Frame ();
		}
		return said + Report ();
	}

	static string Report () {
		string report = "frame " + Time.frameCount + ", level " + Application.loadedLevel;
		foreach (PlayerMove move in All<PlayerMove> ()) {
			Rigidbody body = move.GetComponent<Rigidbody> ();
			string sounds = (move.audioRun.isPlaying ? " run" : "") + (move.audioJump.isPlaying ? " jump" : "") + (move.audioFeder.isPlaying ? " spring" : "");
			report += string.Format (CultureInfo.InvariantCulture, "\n  {0} at {1} facing {2:F0} Anim {3} Jump {4} vy {5:F2} canJump {6} CanBePlayed {7}{8} sounds:{9}",
				move.name, move.transform.position, move.transform.rotation.eulerAngles.y, move.animator.GetInteger ("Anim"), move.animator.GetInteger ("Jump"),
				body.velocity.y, move.canJump, move.CanBePlayed, move.sleeping.activeInHierarchy ? " (sleeping sign)" : "", sounds);
			if (move.superSphere != null) {
				report += string.Format (CultureInfo.InvariantCulture, " sphere {0:F2}{1}", move.superSphere.transform.localScale.x, move.superSphere.activeInHierarchy ? " active" : "");
			}
		}
		foreach (Rigidbody body in All<Rigidbody> ().Where (b => !b.GetComponent<PlayerMove> ())) {
			report += "\n  " + body.name + " constraints " + body.constraints;
		}
		List<GameObject> now = Engine.objects.ToList ();
		// When no object from the last report is still present, Load has cleared and rebuilt the
		// scene, so the report says so instead of listing every object.
		if (seen.Intersect (now).Any ()) {
			string changes = string.Concat (now.Except (seen).Select (o => " +" + o.name)) + string.Concat (seen.Except (now).Select (o => " -" + o.name));
			report += changes == "" ? "" : "\n " + changes;
		} else {
			report += "\n  level built anew";
		}
		seen = now;
		// The fader alpha is the colour alpha from the last DrawTexture call.
		return report + string.Format (CultureInfo.InvariantCulture, "\n  fader alpha {0:F2}, canvas flag {1}, camera size {2}",
			GUI.drawnColor.a, All<CanvasScriptMine> ().First ().playerStatusCanChange, Camera.main.orthographicSize);
	}
}
