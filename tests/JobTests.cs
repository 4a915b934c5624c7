using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/JOBS.md, through the levels that the start builds and typed input.</summary>
public class JobTests {

	internal static PlayerMove Player (string name = "Player") {
		return Engine.objects.Select (o => o.GetComponent<PlayerMove> ()).FirstOrDefault (m => m != null && m.name == name);
	}

	internal static GameObject Find (string name) {
		return Engine.objects.Find (o => o.name == name);
	}

	/// <summary>How far the player's facing is from the given angle about y, from -180 to 180.</summary>
	internal static float FacingFrom (float degrees, string name = "Player") {
		return (Player (name).transform.rotation.eulerAngles.y - degrees + 540) % 360 - 180;
	}

	[Fact]
	public void LevelStartSetsCameraGravityAndSleepingSign () {
		Program.Begin (2);
		Program.Play ("");
		Assert.True (Camera.main.GetComponent<Fisheye> ().enabled);
		Assert.Equal (0.8f, Camera.main.GetComponent<Fisheye> ().strengthY);
		Assert.Equal (-9.81f, Physics.gravity.y);
		Assert.True (Player ("Player2").sleeping.activeInHierarchy);
		Assert.False (Player ().sleeping.activeInHierarchy);
		Assert.NotNull (Player ().audioJump.clip);
	}

	[Fact]
	public void WalkWithKeys () {
		Program.Begin (0);
		Program.Play ("a 40");
		Assert.Equal (-3.2f, Player ().transform.position.x, 3);
		Assert.InRange (FacingFrom (180), -5, 5);
		Assert.Equal (1, Player ().animator.GetInteger ("Anim"));
		Assert.Equal (1, Camera.main.GetComponent<Animator> ().GetInteger ("Anim"));
		Assert.True (Player ().audioRun.isPlaying);
		Program.Play ("d 20");
		Assert.InRange (FacingFrom (0), -10, 10);
		Program.Play ("a d 5");
		Assert.Equal (-1.6f, Player ().transform.position.x, 3);
		Assert.NotEqual (1, Player ().animator.GetInteger ("Anim"));
		Player ().cantMoveRight = true;
		Program.Play ("d");
		Assert.Equal (-1.6f, Player ().transform.position.x, 3);
	}

	[Fact]
	public void WalkTowardHeldClickOutsideTheDeadZone () {
		Program.Begin (0);
		Program.Play ("left@1160,450 10");
		Assert.Equal (0.8f, Player ().transform.position.x, 3);
		Program.Play ("left@1160,800 5");
		Assert.Equal (1.2f, Player ().transform.position.x, 3);
		Program.Play ("left@1160,450 50");
		Assert.InRange (Player ().transform.position.x, 3.2f, 3.4f);
		Assert.Equal (0, Player ().animator.GetInteger ("Anim"));
	}

	[Fact]
	public void JumpPlaysAndCapsSpeed () {
		Program.Begin (0);
		Program.Play ("space");
		Assert.Equal (15.6f, Player ().GetComponent<Rigidbody> ().velocity.y, 3);
		Assert.Equal (-1, Player ().animator.GetInteger ("Jump"));
		Assert.True (Player ().audioJump.isPlaying);
		Program.Play (" 15");
		Assert.Equal (0, Player ().animator.GetInteger ("Jump"));
		Assert.Equal (5.8f, Player ().GetComponent<Rigidbody> ().velocity.y, 3);
	}

	[Fact]
	public void ScreenEdgeWrapsWithPortal () {
		Program.Begin (0);
		Player ().transform.position = new Vector3 (7.95f, 0, 0);
		Program.Play ("d 2");
		Assert.Equal (-7.92f, Player ().transform.position.x, 3);
		Assert.NotNull (Find ("PortalEffect(Clone)"));
	}

	[Fact]
	public void PointerOverUiIsNotPlay () {
		Program.Begin (0);
		Program.Play ("ui d space left@1160,450 5");
		Assert.Equal (0, Player ().transform.position.x);
		Assert.Equal (0, Player ().GetComponent<Rigidbody> ().velocity.y);
	}

	[Fact]
	public void FourDirectionsPickupWalksAlongZAndFreezesPushedBody () {
		Program.Begin (1);
		Program.Play ("d 13");
		Assert.Null (Player ());
		Assert.Null (Find ("FourDirections"));
		Program.Play ("w 30");
		Assert.Equal (2.4f, Player ("DirectionGuy(Clone)").transform.position.z, 3);
		Assert.Equal (0, Player ("DirectionGuy(Clone)").GetComponent<Rigidbody> ().velocity.y);
		Assert.Equal (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX, Find ("Rock").GetComponent<Rigidbody> ().constraints);
		Program.Play ("d 5");
		Assert.Equal (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ, Find ("Rock").GetComponent<Rigidbody> ().constraints);
		Program.Play ("left@930,0 10");
		Assert.Equal (2.4f - 0.8f, Player ("DirectionGuy(Clone)").transform.position.z, 3);
	}

	[Fact]
	public void SuperPickupSwapsFormThatGrowsAndActivatesItsSphere () {
		Program.Begin (2);
		Program.Play ("d 13");
		PlayerMove form = Player ("SuperPlayer(Clone)");
		Assert.Null (Player ());
		Program.Play ("");
		Assert.True (Find ("Canvas").GetComponent<CanvasScriptMine> ().playerStatusCanChange);
		Assert.Equal (5.8f, form.GetComponent<Rigidbody> ().velocity.y, 3);
		Assert.True (form.audioRun.isPlaying);
		Program.Play (" 1100");
		Assert.InRange (form.superSphere.transform.localScale.x, 15, 15.02f);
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
	public void FocusFormWidensCameraAndSwitchesCanvasOnce () {
		Program.Begin (3);
		Program.Play ("d 27");
		Program.Play (" 1800");
		Assert.True (Find ("Canvas").GetComponent<CanvasScriptMine> ().playerStatusCanChange);
		Assert.Equal (10, Camera.main.orthographicSize);
		Assert.InRange (Player ("SuperFocus(Clone)").superSphere.transform.localScale.x, 25, 25.02f);
	}

	[Fact]
	public void SwitchingHandsInputToTheOtherCharacter () {
		Program.Begin (2);
		Program.Play ("switch d 5");
		Assert.Equal (0, Player ().transform.position.x);
		Assert.True (Player ().sleeping.activeInHierarchy);
		Assert.Equal (-3.6f, Player ("Player2").transform.position.x, 3);
		Assert.False (Player ("Player2").sleeping.activeInHierarchy);
	}

	[Fact]
	public void ShotKillsTheTargetAndSparesTheShooter () {
		Program.Begin (4);
		Program.Play ("q 3");
		Assert.Single (Engine.objects, o => o.name == "Bullet(Clone)");
		Program.Play (" 30");
		Assert.Null (Player ("Target"));
		Assert.NotNull (Find ("DeadPlayer(Clone)"));
		Program.Play ("e 20");
		Assert.Equal (2, Engine.objects.Count (o => o.name == "Bullet(Clone)"));
		Assert.InRange (FacingFrom (0), 0, 60);
		Assert.NotNull (Player ());
	}

	[Fact]
	public void SpikesKill () {
		Program.Begin (0);
		Player ().transform.position = new Vector3 (-4.5f, 0, 0);
		Program.Play ("");
		Assert.Null (Player ());
		Assert.NotNull (Find ("DeadPlayer(Clone)"));
	}

	[Fact]
	public void FinishAndF2LoadTheNextLevelAndRestartReloads () {
		Program.Begin (0);
		Player ().transform.position = new Vector3 (-7.2f, 0, 0);
		Program.Play ("");
		Assert.Equal (1, Application.loadedLevel);
		Program.Play ("f2");
		Assert.Equal (2, Application.loadedLevel);
		GameObject before = Find ("Player");
		Program.Play ("restart");
		Assert.Equal (2, Application.loadedLevel);
		Assert.NotSame (before, Find ("Player"));
	}

	[Fact]
	public void FaderFadesInOverTheWholeScreenAndOutOnRequest () {
		Program.Begin (0);
		Program.Play ("");
		Assert.Equal (1 - 0.8f * 0.02f, GUI.drawnColor.a, 4);
		Assert.Equal (-1000, GUI.drawnDepth);
		Assert.Equal (new Rect (0, 0, 1600, 900), GUI.drawnRect);
		Assert.NotNull (GUI.drawnTexture);
		Program.Play (" 70");
		Assert.Equal (0, GUI.drawnColor.a);
		Assert.Equal (0.8f, Find ("Fader").GetComponent<SceneFader> ().BeginFade (1));
		Program.Play (" 70");
		Assert.Equal (1, GUI.drawnColor.a);
	}
}
