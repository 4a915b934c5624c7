/*
 * Drives whole levels through Program.Begin and Program.Play, then checks the resulting game state
 * with xUnit facts. Every fact starts with Program.Begin and then feeds input strings to
 * Program.Play, so each assertion sees the state left by all earlier Play calls in that fact. The
 * internal helpers look objects up by name in the static Engine.objects list, and RuleTests reuses
 * them through a static using. Parallel runs are disabled for the assembly because the facts share
 * static state such as Engine.objects, Camera.main and Physics.gravity.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/JOBS.md, through the levels that the start builds and typed input.</summary>
public class JobTests {

	/// <summary>
	/// Returns the first PlayerMove whose object has the given name, or null when none matches;
	/// facts use the null result to check that a player was removed.
	/// </summary>
	internal static PlayerMove Player (string name = "Player") {
		return Engine.objects.Select (o => o.GetComponent<PlayerMove> ()).FirstOrDefault (m => m != null && m.name == name);
	}

	/// <summary>
	/// Exact name match, so objects spawned at runtime are looked up with their "(Clone)" suffix.
	/// </summary>
	internal static GameObject Find (string name) {
		return Engine.objects.Find (o => o.name == name);
	}

	/// <summary>
	/// Throws when no such player exists, because Player returns null then.
	/// </summary>
	internal static Vector3 Position (string name = "Player") {
		return Player (name).transform.position;
	}

	/// <summary>
	/// Reads only the default "Player"; other characters' velocity is read through Player(name)
	/// directly.
	/// </summary>
	internal static float VelocityY () {
		return Player ().GetComponent<Rigidbody> ().velocity.y;
	}

	[Fact]
	public void LevelStart () {
		// The single empty Play call means these values come from level start-up, not from input.
		Program.Begin (2);
		Program.Play ("");
		Assert.True (Camera.main.GetComponent<Fisheye> ().enabled);
		Assert.Equal (0.8f, Camera.main.GetComponent<Fisheye> ().strengthY);
		Assert.Equal (-9.81f, Physics.gravity.y);
		Assert.True (Player ("Player2").sleeping.activeInHierarchy);
		Assert.NotNull (Player ().audioJump.clip);
	}

	[Fact]
	public void WalkWithKeys () {
		Program.Begin (0);
		Program.Play ("a 40");
		Assert.Equal (-3.2f, Position ().x, 3);
		Assert.InRange (Player ().transform.rotation.eulerAngles.y, 175, 185);
		Assert.Equal (1, Camera.main.GetComponent<Animator> ().GetInteger ("Anim"));
		Assert.True (Player ().audioRun.isPlaying);
		// With cantMoveRight set, the fact expects neither "d" nor "a d" together to change x from
		// -3.2.
		Player ().cantMoveRight = true;
		Program.Play ("d");
		Program.Play ("a d");
		Assert.Equal (-3.2f, Position ().x, 3);
		Assert.NotEqual (1, Player ().animator.GetInteger ("Anim"));
	}

	[Fact]
	public void WalkTowardHeldClick () {
		Program.Begin (0);
		// The two holds together leave x at 1.2; 50 more counts at y 450 are expected to bring x
		// to between 3.2 and 3.4.
		Program.Play ("left@1160,450 10");
		Program.Play ("left@1160,800 5");
		Assert.Equal (1.2f, Position ().x, 3);
		Program.Play ("left@1160,450 50");
		Assert.InRange (Position ().x, 3.2f, 3.4f);
	}

	[Fact]
	public void JumpUpOnceAndCapSpeed () {
		Program.Begin (0);
		Program.Play ("right");
		// One "right" step is expected to set vertical speed 15.6 and the Jump animator value to
		// -1.
		Assert.Equal (15.6f, VelocityY (), 3);
		Assert.Equal (-1, Player ().animator.GetInteger ("Jump"));
		Assert.True (Player ().audioJump.isPlaying);
		Program.Play ("");
		// After an empty step, space gives the smaller speed 5.8, and 13 more space steps return
		// Jump to 0.
		Program.Play ("space");
		Assert.Equal (5.8f, VelocityY (), 3);
		Program.Play ("space 13");
		Assert.Equal (0, Player ().animator.GetInteger ("Jump"));
	}

	[Fact]
	public void ScreenEdgeWrapsWithPortal () {
		Program.Begin (0);
		// Just past x 8, two steps wrap the player to -8 and spawn a portal effect.
		Player ().transform.position = new Vector3 (8.05f, 0, 0);
		Program.Play (" 2");
		Assert.Equal (-8, Position ().x);
		Assert.NotNull (Find ("PortalEffect(Clone)"));
	}

	[Fact]
	public void PointerOverUiIsNotPlay () {
		Program.Begin (0);
		// With the "ui" token present, keys, space and the click must all leave the player at the
		// origin with no vertical speed.
		Program.Play ("ui d space left@1160,450 5");
		Assert.Equal (new Vector3 (0, 0, 0), Position ());
		Assert.Equal (0, VelocityY ());
	}

	[Fact]
	public void FourDirections () {
		Program.Begin (1);
		// After 13 "d" steps the FourDirections object is gone and DirectionGuy is in play.
		Program.Play ("d 13");
		Assert.Null (Find ("FourDirections"));
		Program.Play ("w 30");
		Assert.Equal (2.4f, Position ("DirectionGuy(Clone)").z, 3);
		Assert.Equal (0, Player ("DirectionGuy(Clone)").GetComponent<Rigidbody> ().velocity.y);
		// Moving along z freezes the rock's x; moving along x afterwards freezes z instead.
		Assert.Equal (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX, Find ("Rock").GetComponent<Rigidbody> ().constraints);
		Program.Play ("d 5");
		Assert.Equal (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ, Find ("Rock").GetComponent<Rigidbody> ().constraints);
		// A click on the top edge at x 930 moves DirectionGuy back on z from 2.4 to 1.6.
		Program.Play ("left@930,0 10");
		Assert.Equal (1.6f, Position ("DirectionGuy(Clone)").z, 3);
	}

	[Fact]
	public void SuperForm () {
		Program.Begin (2);
		Program.Play ("d 13");
		PlayerMove form = Player ("SuperPlayer(Clone)");
		// The form reference is taken before the long wait, so later asserts check that same
		// object.
		Program.Play (" 1100");
		Assert.True (Find ("Canvas").GetComponent<CanvasScriptMine> ().playerStatusCanChange);
		Assert.Equal (5.8f, form.GetComponent<Rigidbody> ().velocity.y, 3);
		Assert.InRange (form.superSphere.transform.localScale.x, 15, 15.02f);
		// Two clicks separated by an empty step activate the sphere and take control away from the
		// form.
		Program.Play ("left@1000,450");
		Program.Play ("");
		Program.Play ("left@1000,450");
		Assert.True (form.superSphere.activeInHierarchy);
		Assert.False (form.CanBePlayed);
		form.transform.position = new Vector3 (7, 0, 0);
		Program.Play ("");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void FocusForm () {
		Program.Begin (3);
		Program.Play ("d 13");
		// The focus form widens the camera to orthographic size 10 and its sphere grows to about
		// 25, against 15 for the super form.
		Program.Play (" 1800");
		Assert.True (Find ("Canvas").GetComponent<CanvasScriptMine> ().playerStatusCanChange);
		Assert.Equal (10, Camera.main.orthographicSize);
		Assert.InRange (Player ("SuperFocus(Clone)").superSphere.transform.localScale.x, 25, 25.02f);
	}

	[Fact]
	public void SwitchingCharacters () {
		Program.Begin (2);
		// After "switch", "d" moves Player2 to -3.6 while Player stays at x 0 and sleeps.
		Program.Play ("switch d 5");
		Assert.Equal (0, Position ().x);
		Assert.True (Player ().sleeping.activeInHierarchy);
		Assert.Equal (-3.6f, Position ("Player2").x, 3);
	}

	[Fact]
	public void ShotKillsTheTargetAndSparesTheShooter () {
		Program.Begin (4);
		// Thirty "q" steps are expected to remove Target and leave a DeadPlayer clone; 20 "e"
		// steps then leave two bullets.
		Program.Play ("q 30");
		Assert.Null (Player ("Target"));
		Assert.NotNull (Find ("DeadPlayer(Clone)"));
		Program.Play ("e 20");
		Assert.Equal (2, Engine.objects.Count (o => o.name == "Bullet(Clone)"));
		Assert.InRange (Player ().transform.rotation.eulerAngles.y, 0, 60);
	}

	[Fact]
	public void SpikesKill () {
		Program.Begin (0);
		// At x -4.5 one step removes the Player and leaves a DeadPlayer clone.
		Player ().transform.position = new Vector3 (-4.5f, 0, 0);
		Program.Play ("");
		Assert.Null (Player ());
		Assert.NotNull (Find ("DeadPlayer(Clone)"));
	}

	[Fact]
	public void FinishAndF2LoadTheNextLevelAndRestartReloads () {
		Program.Begin (0);
		// At x -7.2 a step and then f2 load level 2; restart must reload it, and NotSame checks by
		// reference that the Player is a new object.
		Player ().transform.position = new Vector3 (-7.2f, 0, 0);
		Program.Play ("");
		Program.Play ("f2");
		Assert.Equal (2, Application.loadedLevel);
		GameObject before = Find ("Player");
		Program.Play ("restart");
		Assert.Equal (2, Application.loadedLevel);
		Assert.NotSame (before, Find ("Player"));
	}

	[Fact]
	public void FaderFadesInAndOut () {
		Program.Begin (0);
		Program.Play ("");
		// Worked number: full opacity minus 0.8 * 0.02 gives alpha 0.984 after one step.
		Assert.Equal (1 - 0.8f * 0.02f, GUI.drawnColor.a, 4);
		Assert.Equal (-1000, GUI.drawnDepth);
		Assert.Equal (new Rect (0, 0, 1600, 900), GUI.drawnRect);
		Assert.Same (Find ("Fader").GetComponent<SceneFader> ().fadeOutTexture, GUI.drawnTexture);
		Program.Play (" 70");
		Assert.Equal (0, GUI.drawnColor.a);
		// BeginFade(1) returns 0.8 and reverses the fade, so after 70 steps alpha is back to 1.
		Assert.Equal (0.8f, Find ("Fader").GetComponent<SceneFader> ().BeginFade (1));
		Program.Play (" 70");
		Assert.Equal (1, GUI.drawnColor.a);
	}
}
