using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests {

	static float VelocityY () {
		return Player ().GetComponent<Rigidbody> ().velocity.y;
	}

	[Fact]
	public void JumpGatesLandingAndJumpDirection () {
		Program.Begin (0);
		Program.Play ("right");
		Assert.Equal (15.6f, VelocityY (), 3);
		Program.Play ("");
		Program.Play ("space");
		Assert.Equal (5.8f, VelocityY (), 3);

		Player ().transform.position = new Vector3 (-2.5f, 0, 0);
		Program.Play (" 15");
		Program.Play ("space");
		Assert.False (Player ().BigAllowToJump);
		Assert.Equal (5.8f, VelocityY (), 3);
		Program.Play ("d 20");
		Assert.True (Player ().BigAllowToJump);

		Program.Play ("space");
		Player ().transform.position = new Vector3 (5, 0, 0);
		Program.Play (" 15");
		Program.Play ("space");
		Assert.False (Player ().canJump);
		Assert.Equal (5.8f, VelocityY (), 3);
		Program.Play (" 20");
		Assert.False (Player ().audioJump.isPlaying);
		Program.Play ("a 10");
		Assert.True (Player ().canJump);
		Assert.True (Player ().audioJump.isPlaying);

		Player ().normalGravity = false;
		Program.Play ("w");
		Assert.Equal (5.8f - 7.6f, VelocityY (), 3);
		Assert.Equal (0, Player ().transform.position.z);
	}

	[Fact]
	public void WrapThresholds () {
		Program.Begin (0);
		Player ().transform.position = new Vector3 (8.05f, 0, 0);
		Program.Play ("");
		Assert.Equal (-8, Player ().transform.position.x);
		Program.Play ("");
		Assert.Equal (-8, Player ().transform.position.x);
		Player ().transform.position = new Vector3 (-8.05f, 0, 0);
		Program.Play ("");
		Assert.Equal (8, Player ().transform.position.x);
		Program.Play ("");
		Assert.Equal (8, Player ().transform.position.x);
		Player ().dontUsePortal = true;
		Player ().transform.position = new Vector3 (8.05f, 0, 0);
		Program.Play ("");
		Assert.Equal (8.05f, Player ().transform.position.x);

		Program.Begin (3);
		Program.Play ("d 13");
		Transform focus = Player ("SuperFocus(Clone)").transform;
		focus.position = new Vector3 (9, 0, 0);
		Program.Play ("");
		Assert.Equal (9, focus.position.x);
		focus.position = new Vector3 (14.05f, 0, 0);
		Program.Play ("");
		Assert.Equal (-14, focus.position.x);
	}

	[Fact]
	public void ClickDeadZones () {
		Program.Begin (0);
		Program.Play ("left@746,450 5");
		Assert.Equal (0, Player ().transform.position.x);
		Program.Play ("left@728,450 5");
		Assert.Equal (-0.16f, Player ().transform.position.x, 3);

		Program.Begin (1);
		Program.Play ("d 13");
		Transform guy = Player ("DirectionGuy(Clone)").transform;
		Program.Play ("left@921,900");
		Assert.Equal (1.12f, guy.position.x, 3);
		Program.Play ("left@874,0");
		Assert.Equal (1.04f, guy.position.x, 3);
		Assert.Equal (0, guy.position.z);
		Program.Play ("left@894,450 5");
		Assert.Equal (1.04f, guy.position.x, 3);
		Assert.Equal (0, guy.position.z);
		Assert.Equal (2, Player ("DirectionGuy(Clone)").animator.GetInteger ("Anim"));
	}

	[Fact]
	public void ThreeCharactersCycle () {
		Program.Begin (3);
		string[] awake = { "Player2", "Player3", "Player" };
		foreach (string name in awake) {
			Program.Play ("switch");
			foreach (string other in new string[] { "Player", "Player2", "Player3" }) {
				Assert.Equal (other == name, Player (other).CanBePlayed);
				Assert.Equal (other != name, Player (other).sleeping.activeInHierarchy);
			}
		}
	}

	[Fact]
	public void TriggerTagsAndNames () {
		Program.Begin (0);
		Program.Play ("a 3");
		Assert.True (Player ().audioFeder.isPlaying);
		Program.Play (" 30");
		Assert.False (Player ().audioFeder.isPlaying);
		Program.Play ("d 10");
		Assert.True (Player ().audioFeder.isPlaying);

		Program.Begin (4);
		Player ().transform.position = new Vector3 (-1.2f, 0, 0);
		Program.Play (" 2");
		Assert.True (Player ().cantMoveLeft);
		Assert.False (Player ().canJump);
		Program.Play ("a space");
		Assert.Equal (-1.2f, Player ().transform.position.x, 3);
		Assert.Equal (0, VelocityY ());
		Player ().transform.position = new Vector3 (1.2f, 0, 0);
		Program.Play (" 2");
		Program.Play ("d");
		Assert.Equal (1.2f, Player ().transform.position.x, 3);
		GameObject other = new GameObject ("MIDDLE");
		other.tag = "DontJump2";
		other.AddComponent<Collider> ();
		other.transform.position = new Vector3 (-2.6f, 0, 0);
		Player ().transform.position = new Vector3 (-2, 0, 0);
		Program.Play (" 2");
		Assert.False (Player ().cantMoveLeft || Player ().cantMoveRight);
		Assert.False (Player ().canJump);

		Program.Begin (2);
		Program.Play ("switch");
		Player ().transform.position = new Vector3 (2, 0, 0);
		Program.Play ("");
		Assert.NotNull (Player ());
		Assert.NotNull (Find ("SuperPickup"));
	}
}
