// One test a job of the scripts, played on the example's arena through the lines that the example reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test and runs one class's tests one after another, which the
/// static engine state shared by all tests needs.
/// </summary>
public class JobTests
{
	// from the start: the three coins, onto the lift and off it, onto the enemy, then onto the boss
	static readonly string[] route = { "right 60", "right 140", "wait 100", "right 20", "wait 80", "jump 40", "wait 20", "right 30", "wait 60", "right+jump 1", "wait 70" };

	/// <summary>
	/// Start clears the scene and contacts, resets the example's clock and loads level 0 anew;
	/// Input.axes is kept, but each Play line sets both axes again.
	/// </summary>
	public JobTests () => Example.Start ();

	/// <summary>
	/// Example.Play's status is dropped, so a line it can't read runs no frames and fails no test
	/// by itself.
	/// </summary>
	static void Play (params string[] lines)
	{
		foreach (string line in lines)
			Example.Play (line);
	}

	/// <summary>
	/// Looked up again on each use: after a reload this is the new player, and null once the player
	/// is destroyed.
	/// </summary>
	static GameObject Player => GameObject.FindWithTag ("Player");

	static GameObject Find (string name) => GameObject.scene.Find (g => g.name == name);

	[Fact]
	public void RunsHeldUnderMaxSpeedAndJumpsOnlyWhenGrounded ()
	{
		Rigidbody2D body = Player.GetComponent<Rigidbody2D> ();
		// 20 frames of 0.02 s: 0.4 s of running left.
		Play ("left 20");
		Assert.True (Player.transform.position.x < -1);
		Assert.InRange (body.velocity.x, -9, -4); // maxSpeed, and at most one step of maxForce beyond it
		Play ("jump 10");
		float vy = body.velocity.y;
		Assert.True (Player.transform.position.y > 1.5f);
		// Jump pressed again in the air; a second jump would raise velocity.y instead of letting
		// it fall.
		Play ("jump 1");
		Assert.True (body.velocity.y < vy);
	}

	[Fact]
	public void ClimbsHoldsStillAndJumpsOffTheLadderUntilGrounded ()
	{
		PlayerController pc = Player.GetComponent<PlayerController> ();
		Rigidbody2D body = Player.GetComponent<Rigidbody2D> ();
		// 30 frames left reach the ladder trigger (x -5.5 to -4.5, y 0 to 6), then 40 frames
		// holding up climb it.
		Play ("left 30", "up 40");
		Assert.Equal (0, body.gravityScale);
		Assert.Equal (pc.climbRate, body.velocity.y);
		float y = Player.transform.position.y;
		Play ("wait 20");
		// Compared to 3 decimals: with no key held the player hangs on the ladder.
		Assert.Equal (y, Player.transform.position.y, 3);
		Play ("jump 10", "up 40");
		Assert.True (pc.jumpedOffLadder && !pc.canClimb && body.velocity.y < 0);
		Play ("wait 60");
		Assert.True (!pc.jumpedOffLadder && pc.canClimb);
	}

	[Fact]
	public void LeavingTheLadderInTheAirFreesItWhenTheTimerReachesMaxTime ()
	{
		PlayerController pc = Player.GetComponent<PlayerController> ();
		// The jump leaves the ladder while up stays held, so the player is in the air with its
		// Timer running.
		Play ("left 30", "up 40", "jump+up 10", "up 30");
		Assert.True (pc.jumpedOffLadder && Player.GetComponent<Timer> ().isRunning ());
		Play ("up 10");
		Assert.False (pc.jumpedOffLadder);
		Play ("wait 60");
		// The ladder's box tops out at y 6, so the player has climbed above it.
		Assert.True (pc.canClimb && Player.transform.position.y > 6);
	}

	[Fact]
	public void LandingOnAnEnemyFromTheAirDestroysIt ()
	{
		// route[..8] is its first eight lines, up to and including right 30.
		Play (route[..8]);
		Assert.Null (GameObject.FindWithTag ("Enemy"));
		Assert.NotNull (Player);
	}

	[Fact]
	public void EnemyShuttlesAndItsAnimatorShowsTheDirection ()
	{
		GameObject enemy = GameObject.FindWithTag ("Enemy");
		Play ("wait 50");
		// The enemy starts at x 16 with its end at 19 and speed 2, so 50 frames (1 s) take it past
		// the middle.
		Assert.True (enemy.transform.position.x > 17.5f);
		Assert.Equal (2, enemy.GetComponent<Animator> ().GetInteger ("Direction"));
		Play ("wait 50");
		Assert.True (enemy.transform.position.x < 18.5f);
		Assert.Equal (1, enemy.GetComponent<Animator> ().GetInteger ("Direction"));
	}

	[Fact]
	public void PlayerRidesTheLift ()
	{
		Play (route[..3]);
		Assert.True (Player.transform.position.y > 2);
		// The lift is 2 high and the player 1, so standing on it puts the player's centre 1 + 0.5
		// above the lift's.
		Assert.Equal (Find ("Lift").transform.position.y + 1.5f, Player.transform.position.y, 2);
	}

	[Fact]
	public void LavaKillsThePlayerAndTheLevelLoadsAgain ()
	{
		GameObject first = Player;
		// Running left falls into the gap between GroundLeft (ending at x -12) and Ground (from x
		// -10), where the lava's top at y -1 lies below the ground's top at 0.
		Play ("left 100", "wait 60");
		Assert.NotSame (first, Player);
		Assert.Equal (0, Player.transform.position.x, 2);
		Assert.Equal (0.5f, Player.transform.position.y, 2);
	}

	[Fact]
	public void TouchingAnEnemyWhileGroundedIsGameOverAndTheCurrentLevelLoadsAgain ()
	{
		// Both build entries are Arena, so level 1 has the same layout and only loadedLevel tells
		// which level was reloaded.
		Application.Load (1);
		GameObject first = Player;
		Play (route[..4]);
		Play ("wait 120");
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotSame (first, Player);
		Assert.Equal (0, Player.transform.position.x, 2);
	}

	[Fact]
	public void EachCoinIsDestroyedAndSlowsTheBoss ()
	{
		Boss boss = GameObject.FindWithTag ("Boss").GetComponent<Boss> ();
		List<float> speeds = new List<float> ();
		// One frame per Play, sampling bossSpeed after each; the coins lie at x 3, 4.5 and 6.
		for (int i = 0; i < 60; i++)
		{
			Play ("right 1");
			speeds.Add (boss.bossSpeed);
		}
		// Distinct keeps first-seen order, so the speed must start at 8 and fall at each coin in
		// this order.
		Assert.Equal (new[] { 8, 5, 3, 1.5f }, speeds.Distinct ());
		Assert.Null (GameObject.FindWithTag ("Coin"));
	}

	[Fact]
	public void LandingOnTheBossLoadsTheNextLevelAndTouchingItGroundedKills ()
	{
		Play (route[..6]);
		// Running on along the ground into the boss: no player is found afterwards and the level
		// stays 0.
		Play ("right 100");
		Assert.Null (Player);
		Assert.Equal (0, Application.loadedLevel);
		// Start reloads level 0 with a new player for the full route, which ends by landing on the
		// boss.
		Example.Start ();
		Play (route);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void CameraFollowsThePlayerSmoothlyAtZMinus10 ()
	{
		Play ("left 20");
		Transform camera = Find ("Camera").transform;
		// After moving left the camera still trails the player, on its right.
		Assert.True (camera.position.x > Player.transform.position.x + 0.1f);
		Play ("wait 60");
		Assert.Equal (Player.transform.position.x, camera.position.x, 2);
		Assert.Equal (Player.transform.position.y, camera.position.y, 2);
		Assert.Equal (-10, camera.position.z);
	}

	[Fact]
	public void HudShowsItsTextThenTheTime ()
	{
		// 75 frames are 1.5 s, so minutes read 00 and seconds 01.
		Play ("wait 75");
		Assert.StartsWith ("Time: 00:01:", Find ("HUD").GetComponent<GUIText> ().text);
	}

	[Fact]
	public void TimerStopsAtZeroOrAtMaxTimeAndFormatsMinutesSecondsMilliseconds ()
	{
		// A new GameObject joins the scene, so these timers get Awake, Start and Update from the
		// next Step like the arena's scripts.
		Timer down = new GameObject ("Down").AddComponent<Timer> ();
		down.countdown = true;
		down.timer = 0.05f;
		Timer limited = new GameObject ("Limited").AddComponent<Timer> ();
		limited.timeLimit = true;
		limited.maxTime = 0.05f;
		// 5 frames are 0.1 s, past both 0.05 s.
		Play ("wait 5");
		Assert.True (down.getTime () == 0 && !down.isRunning ());
		// Exact equality: the limited timer stops at maxTime itself.
		Assert.True (limited.getTime () == 0.05f && !limited.isRunning ());
		// 61.5 s: 1 minute, 1 second, 500 milliseconds.
		Assert.Equal ("01:01:500", down.formatTimer (61.5f));
	}

	[Fact]
	public void GizmosDrawAGreenBoxAtTheStartAndARedOneAtTheEnd ()
	{
		// Load writes the gizmos to Console.Out, so it is swapped for a StringWriter around Start
		// and put back before any Assert can throw.
		TextWriter before = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Example.Start ();
		Console.SetOut (before);
		// The boss's start and end markers at (24, 1) and (29, 1), drawn at the boss's scale 2 by
		// 2 by 1.
		Assert.Contains ("gizmo RGBA(0.000, 1.000, 0.000, 1.000) wire box at (24.00, 1.00, 0.00) size (2.00, 2.00, 1.00)", output.ToString ());
		Assert.Contains ("gizmo RGBA(1.000, 0.000, 0.000, 1.000) wire box at (29.00, 1.00, 0.00) size (2.00, 2.00, 1.00)", output.ToString ());
		// Six non-empty lines in all from one Start, these two among them.
		Assert.Equal (6, output.ToString ().Split ('\n', StringSplitOptions.RemoveEmptyEntries).Length);
	}
}
