/*
 * Checks the individual conditions that the JobTests jobs rest on: the gates on jumping, the x
 * thresholds for wrapping, click dead zones, the three-way character switch, and trigger objects
 * found by tag or name. It uses the same Begin-then-Play flow and helpers as JobTests. Several
 * facts call Program.Begin again partway through to check a second level.
 */
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests {

	[Fact]
	public void JumpGatesLandingAndDirection () {
		Program.Begin (0);
		// At x -2.5 space gives no vertical speed; after 20 "d" steps BigAllowToJump is true.
		Player ().transform.position = new Vector3 (-2.5f, 0, 0);
		Program.Play (" 2");
		Program.Play ("space");
		Assert.Equal (0, VelocityY ());
		Program.Play ("d 20");
		Assert.True (Player ().BigAllowToJump);
		Program.Play ("space");
		// Moved to x 5 and after 15 steps, space jumps at 5.8.
		Player ().transform.position = new Vector3 (5, 0, 0);
		Program.Play (" 15");
		Program.Play ("space");
		Assert.Equal (5.8f, VelocityY (), 3);
		Program.Play (" 20");
		Program.Play ("a 10");
		Assert.True (Player ().canJump);
		Assert.True (Player ().audioJump.isPlaying);
		// With normalGravity off, "w" is expected to take 7.6 from the 5.8 speed, giving -1.8,
		// while z stays 0.
		Player ().normalGravity = false;
		Program.Play ("w");
		Assert.Equal (5.8f - 7.6f, VelocityY (), 3);
		Assert.Equal (0, Position ().z);
	}

	[Fact]
	public void WrapThresholds () {
		Program.Begin (0);
		// Wrapping works both ways: -8.05 becomes 8, while dontUsePortal leaves 8.05 in place.
		Player ().transform.position = new Vector3 (-8.05f, 0, 0);
		Program.Play (" 2");
		Assert.Equal (8, Position ().x);
		Player ().dontUsePortal = true;
		Player ().transform.position = new Vector3 (8.05f, 0, 0);
		Program.Play ("");
		Assert.Equal (8.05f, Position ().x);

		// The focus form wraps at a wider threshold: x 9 stays, while 14.05 becomes -14.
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
		// Near the screen middle, a hold at x 746 does not move the player, while one at 728 moves
		// it to -0.16.
		Program.Play ("left@746,450 5");
		Assert.Equal (0, Position ().x);
		Program.Play ("left@728,450 5");
		Assert.Equal (-0.16f, Position ().x, 3);

		Program.Begin (1);
		Program.Play ("d 13");
		// For DirectionGuy, a bottom click at x 921 moves it to 1.12; the clicks at 874 and 894
		// then leave x at 1.04 and z at 0.
		Program.Play ("left@921,900");
		Assert.Equal (1.12f, Position ("DirectionGuy(Clone)").x, 3);
		Program.Play ("left@874,0");
		Program.Play ("left@894,450 5");
		Assert.Equal (1.04f, Position ("DirectionGuy(Clone)").x, 3);
		Assert.Equal (0, Position ("DirectionGuy(Clone)").z);
	}

	[Fact]
	public void ThreeCharactersCycle () {
		Program.Begin (3);
		// Each switch wakes the next character in the order Player2, Player3, Player, and only
		// that one can be played.
		foreach (string awake in new string[] { "Player2", "Player3", "Player" }) {
			Program.Play ("switch");
			foreach (string name in new string[] { "Player", "Player2", "Player3" }) {
				Assert.Equal (name == awake, Player (name).CanBePlayed);
			}
		}
	}

	[Fact]
	public void TriggerTagsAndNames () {
		Program.Begin (0);
		// audioFeder plays after 3 steps left, and again after a pause and 10 steps right.
		Program.Play ("a 3");
		Assert.True (Player ().audioFeder.isPlaying);
		Program.Play (" 30");
		Program.Play ("d 10");
		Assert.True (Player ().audioFeder.isPlaying);

		Program.Begin (4);
		// In level 4, at x -1.2 neither the left move nor the jump happens; at 1.2 the right move
		// is blocked.
		Player ().transform.position = new Vector3 (-1.2f, 0, 0);
		Program.Play (" 2");
		Program.Play ("a space");
		Assert.Equal (new Vector3 (-1.2f, 0, 0), Position ());
		Assert.Equal (0, VelocityY ());
		Player ().transform.position = new Vector3 (1.2f, 0, 0);
		Program.Play (" 2");
		Program.Play ("d");
		Assert.Equal (1.2f, Position ().x);
		// A collider named MIDDLE and tagged DontJump2 at x -2.6 must leave both cantMoveLeft and
		// canJump false for a player at x -2.
		GameObject other = new GameObject ("MIDDLE");
		other.tag = "DontJump2";
		other.AddComponent<Collider> ();
		other.transform.position = new Vector3 (-2.6f, 0, 0);
		Player ().transform.position = new Vector3 (-2, 0, 0);
		Program.Play (" 2");
		Assert.False (Player ().cantMoveLeft || Player ().canJump);

		// After a switch, Player stands at x 2 for one step and SuperPickup must still exist.
		Program.Begin (2);
		Program.Play ("switch");
		Player ().transform.position = new Vector3 (2, 0, 0);
		Program.Play ("");
		Assert.NotNull (Find ("SuperPickup"));
	}
}
