/*
 * Fills the engine's table of level builders and holds the five builders that table points to.
 * Each builder first calls Common to lay down the camera, UI objects, fader, restart object,
 * ground, backdrop and finish box, then adds its characters through Character and its props
 * through Box. Every GameObject joins the running scene as soon as it is constructed, so a
 * template for later copies is built the same way and then pulled out with Engine.Prefab. A
 * builder runs inside Engine.Load, after the scene has been cleared.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds each level out of the game's own classes, as a scene would hold them. x runs left to right,
/// y up and z into the screen; every box is 1 wide unless it says otherwise.
/// </summary>
public static class Levels {

	/// <summary>
	/// Must run before Engine.Load; keys 0 to 4 are the level numbers, and calling it again just
	/// overwrites the same keys.
	/// </summary>
	public static void Register () {
		Engine.levels [0] = RunAndJump;
		Engine.levels [1] = FourDirections;
		Engine.levels [2] = TwoCharacters;
		Engine.levels [3] = ThreeCharacters;
		Engine.levels [4] = Shooter;
	}

	static void RunAndJump () {
		GameObject ground = Common (new Vector3 (-6.5f, 0, 0));
		// Replaces the ground that Common placed: centre -2.5 and width 13 make it span x from -9
		// to 4, which holds the finish at -6.5.
		ground.transform.position = new Vector3 (-2.5f, -0.75f, 0);
		ground.transform.localScale = new Vector3 (13, 1, 18);
		Character ("Player", "Player", 0, true);
		Box ("Spring", "Feder", new Vector3 (-1.2f, 0, 0), 1);
		Box ("NoJumpZone", "DontJump", new Vector3 (-2.5f, 0, 0), 1);
		Box ("Spikes", "Spikes", new Vector3 (-4.5f, 0, 0), 1);
	}

	static void FourDirections () {
		Common (new Vector3 (0, 0, -4));
		// Camera.main finds only the camera that Common created, so this has to come after Common;
		// turned 90 degrees about x, the camera sits 10 up and looks straight down.
		Camera.main.transform.position = new Vector3 (0, 10, 0);
		Camera.main.transform.rotation = Quaternion.Euler (90, 0, 0);
		PlayerMove player = Character ("Player", "Player", 0, true);
		// DirectionGuy is built like any character, then taken out of the scene, so it exists only
		// as a template for Instantiate.
		player.DirectionGuy = Engine.Prefab (Character ("DirectionGuy", "Player", 0, true).gameObject);
		player.DirectionGuy.GetComponent<PlayerMove> ().canMove4Directions = true;
		// Layer 8 is the layer Common gives the ground, so a raycast with this mask can hit only
		// the ground.
		player.DirectionGuy.GetComponent<PlayerMove> ().mask = 1 << 8;
		Box ("FourDirections", "4Directions", new Vector3 (2, 0, 0), 1);
		// Report lists every Rigidbody that has no PlayerMove together with its constraints, so
		// the rock appears there.
		Box ("Rock", "Brocken", new Vector3 (1, 0, 2), 1).AddComponent<Rigidbody> ();
	}

	static void TwoCharacters () {
		Common (new Vector3 (7, 0, 0));
		// Both players are given this one template, so either of them turns into copies of the
		// same super form.
		GameObject form = Engine.Prefab (Character ("SuperPlayer", "Player", 0, true).gameObject);
		form.GetComponent<PlayerMove> ().isSuperDude = true;
		form.GetComponent<PlayerMove> ().superSphere = Sphere ("SuperSphere");
		Character ("Player", "Player", 0, true).SuperPlayer = form;
		// At x -4 and not playable, so this character starts asleep.
		Character ("Player2", "Player", -4, false).SuperPlayer = form;
		Box ("SuperPickup", "SuperPlayer", new Vector3 (2, 0, 0), 1);
	}

	static void ThreeCharacters () {
		Common (new Vector3 (7, 0, 0));
		PlayerMove form = Engine.Prefab (Character ("SuperFocus", "Player", 0, true).gameObject).GetComponent<PlayerMove> ();
		form.isSuperDude = form.hasFocus = true;
		form.superSphere = Sphere ("FocusSphere");
		form.superSphere2 = Sphere ("FocusSphere2");
		string[] names = { "Player", "Player2", "Player3" };
		// Trace: i 0 gives Player at x 0, awake, order 0; i 1 gives Player2 at -3, order 2; i 2
		// gives Player3 at -6, order 1, with normalGravity off.
		int[] order = { 0, 2, 1 };
		for (int i = 0; i < 3; i++) {
			PlayerMove player = Character (names [i], "Player", -3 * i, i == 0);
			player.are3 = true;
			player.ReihenfolgeBei3 = order [i];
			player.SuperFocus = form.gameObject;
			player.normalGravity = i != 2;
		}
		Box ("FocusPickup", "SuperFocus", new Vector3 (2, 0, 0), 1);
	}

	static void Shooter () {
		Common (new Vector3 (-7, 0, 0));
		PlayerMove shooter = Character ("Player", "Player", 0, true);
		shooter.canShoot = shooter.dontUsePortal = true;
		// A 0.3 box at the origin taken out as a template; at the stub's 0.02 s a frame, speed 10
		// moves each copy 0.2 a frame.
		shooter.bulletToShoot = Engine.Prefab (Box ("Bullet", "Bullet", new Vector3 (0, 0, 0), 0.3f));
		shooter.bulletToShoot.AddComponent<ChangeTagAfter> ().speed = 10;
		Character ("Target", "PlayerToKill", -4, false);
		Box ("RIGHT", "DontJump2", new Vector3 (-2, 0, 0), 1);
		Box ("LEFT", "DontJump2", new Vector3 (2, 0, 0), 1);
	}

	/// <summary>What every level holds: camera, event system, canvas, fader, restart, ground, backdrop and finish;
	/// it returns the ground.</summary>
	static GameObject Common (Vector3 finish) {
		// Placed at z -10 and looking along +z, the camera faces the level from the front.
		GameObject camera = new GameObject ("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.AddComponent<Camera> ();
		camera.AddComponent<Animator> ();
		camera.AddComponent<Fisheye> ().enabled = false;
		new GameObject ("EventSystem").AddComponent<EventSystem> ();
		GameObject canvas = new GameObject ("Canvas");
		canvas.tag = "Canvas";
		canvas.AddComponent<CanvasScriptMine> ();
		SceneFader fader = new GameObject ("Fader").AddComponent<SceneFader> ();
		fader.fadeOutTexture = new Texture2D ();
		fader.fadeSpeed = 0.8f;
		new GameObject ("Restart").AddComponent<RestartLevel> ();
		GameObject ground = Box ("Ground", "Ground", new Vector3 (0, -0.75f, 0), 1);
		// The layer that DirectionGuy's mask looks for.
		ground.layer = 8;
		ground.transform.localScale = new Vector3 (18, 1, 18);
		// Sits behind the play area at z 10, covering 18 wide and 8 tall.
		Box ("Backdrop", "Untagged", new Vector3 (0, -1, 10), 1).transform.localScale = new Vector3 (18, 8, 1);
		Box ("Finish", "Finish", finish, 1);
		return ground;
	}

	static GameObject Box (string name, string tag, Vector3 position, float size) {
		GameObject box = new GameObject (name);
		box.tag = tag;
		box.transform.position = position;
		box.transform.localScale = new Vector3 (size, size, size);
		// The Collider puts the box into trigger checks and raycasts as its position plus or minus
		// half its scale.
		box.AddComponent<Collider> ();
		return box;
	}

	static GameObject Sphere (string name) {
		GameObject sphere = new GameObject (name);
		// Starts at zero scale and inactive; Report prints the scale's x and whether the sphere is
		// active.
		sphere.transform.localScale = new Vector3 (0, 0, 0);
		sphere.SetActive (false);
		return sphere;
	}

	/// <summary>A character as the player's prefab holds it; one that can't be played starts asleep.</summary>
	static PlayerMove Character (string name, string tag, float x, bool awake) {
		// A unit box centred on y 0 reaches down to -0.5 and the ground reaches up to -0.25, so
		// every character overlaps the ground from the start: the gap between centres is 0.75, and
		// 0.75 times 2 is 1.5, which is less than 2.
		GameObject body = Box (name, tag, new Vector3 (x, 0, 0), 1);
		body.AddComponent<Rigidbody> ();
		PlayerMove move = body.AddComponent<PlayerMove> ();
		move.MoveSpeed = 4;
		move.CanBePlayed = awake;
		move.animator = body.AddComponent<Animator> ();
		move.audioRun = body.AddComponent<AudioSource> ();
		move.audioJump = body.AddComponent<AudioSource> ();
		move.audioFeder = body.AddComponent<AudioSource> ();
		// Each clip counts as playing for 0.5 s, which is 25 frames at 0.02 s.
		move.audioFeder.clip = new AudioClip { name = "Spring", length = 0.5f };
		move.runningClipsNormal = new AudioClip[] { new AudioClip { name = "Step1", length = 0.5f }, new AudioClip { name = "Step2", length = 0.5f } };
		move.sleeping = new GameObject (name + "Sleeping");
		move.sleeping.SetActive (false);
		// Both are templates outside the scene, ready to be copied by Instantiate.
		move.deadPlayer = Engine.Prefab (new GameObject ("DeadPlayer"));
		move.portalEffect = Engine.Prefab (new GameObject ("PortalEffect"));
		return move;
	}
}
