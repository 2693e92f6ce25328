// The start: plays the Unity host's part. It builds the arena in code (scenes are not written), then reads commands,
// one a line: the keys held, joined with '+' (left, right, up, down, jump), or wait, then a count of frames.
// It runs those frames and prints the level, the time and where each object stands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Example
{
	static float time;

	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Console.WriteLine (Play (line));
	}

	// the project's settings and build list, then level 0
	public static void Start ()
	{
		// Layer 8 is the one the ground, the left ground and the lift are put on below. This gives
		// it the name that LayerMask.NameToLayer looks up.
		LayerMask.names[8] = "Level";
		// There are two copies of the arena, so level 1 exists as a next level after level 0.
		// LoadLevel with any other index only logs.
		Application.levels = new List<Action> { Arena, Arena };
		Application.Load (0);
		// Start also resets the printed time, so calling it again begins a fresh run.
		time = 0;
	}

	public static string Play (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 0;
		// A line needs exactly two words: the keys or wait, then a count that int.TryParse
		// accepts.
		if (words.Length != 2 || !int.TryParse (words[1], out frames))
			return "can't read '" + line + "': keys or wait, then a count of frames";
		// With wait there are no keys, so both axes below come out 0.
		string[] keys = words[0] == "wait" ? new string[0] : words[0].Split ('+');
		string unknown = keys.FirstOrDefault (k => !new[] { "left", "right", "up", "down", "jump" }.Contains (k));
		if (unknown != null)
			return "unknown key '" + unknown + "' in '" + line + "'";
		// Opposite keys cancel: left+right gives 0, right alone 1, left alone -1.
		Input.axes["Horizontal"] = (keys.Contains ("right") ? 1 : 0) - (keys.Contains ("left") ? 1 : 0);
		Input.axes["Vertical"] = (keys.Contains ("up") ? 1 : 0) - (keys.Contains ("down") ? 1 : 0);
		for (int i = 0; i < frames; i++)
		{
			// Jump is a press, not a hold. It goes down only in the first frame, and Step clears
			// it after that frame, so "jump 40" is one press.
			if (i == 0 && keys.Contains ("jump"))
				Input.buttonsDown.Add ("Jump");
			Application.Step ();
		}
		// Time counts frames of the fixed deltaTime: 75 frames give 1.50.
		time += frames * Time.deltaTime;
		string status = string.Format ("level {0} time {1:F2}", Application.loadedLevel, time);
		// Only objects with a collider or a script are listed. Markers such as LiftTop or
		// GroundedCheck have neither and stay out.
		foreach (GameObject g in GameObject.scene.Where (g => g.GetComponent<Collider2D> () != null || g.GetComponent<MonoBehaviour> () != null))
		{
			status += string.Format (" | {0} {1:F2},{2:F2}", g.name, g.transform.position.x, g.transform.position.y);
			if (g.GetComponent<GUIText> () != null)
				status += " \"" + g.GetComponent<GUIText> ().text + "\"";
			if (g.GetComponent<Animator> () != null)
				status += " Direction " + g.GetComponent<Animator> ().GetInteger ("Direction");
		}
		return status;
	}

	/// <summary>
	/// localScale doubles as the collider's box size, since the physics takes size from the scale.
	/// </summary>
	static GameObject Make (string name, float x, float y, float width = 1, float height = 1, string tag = "Untagged")
	{
		GameObject g = new GameObject (name);
		g.tag = tag;
		g.transform.position = new Vector3 (x, y, 0);
		g.transform.localScale = new Vector3 (width, height, 1);
		return g;
	}

	// an object with a box collider, and a body unless kinematic is null
	static GameObject Box (string name, float x, float y, float width, float height, string tag = "Untagged", bool? kinematic = null)
	{
		GameObject g = Make (name, x, y, width, height, tag);
		g.AddComponent<Collider2D> ();
		if (kinematic != null)
			g.AddComponent<Rigidbody2D> ().isKinematic = kinematic.Value;
		return g;
	}

	// left to right: a pit with lava, a ladder, the player's start, three coins, a lift, an enemy, the boss
	static void Arena ()
	{
		Make ("LevelManager", 0, 0, 1, 1, "LevelManager").AddComponent<GameManager> ();
		Box ("GroundLeft", -16, -1, 8, 2).layer = 8;
		Box ("Ground", 11, -1, 42, 2).layer = 8;
		Box ("Lava", -11, -1.5f, 2, 1, "Lava");
		GameObject ladder = Box ("Ladder", -5, 3, 1, 6);
		// As a trigger, the ladder is never pushed against. The player gets stay and exit messages
		// instead.
		ladder.GetComponent<Collider2D> ().isTrigger = true;
		ladder.AddComponent<Ladder> ();

		GameObject player = Box ("Player", 0, 0.5f, 1, 1, "Player", false);
		// Force is divided by mass, so 0.5 doubles the effect of every force added.
		player.GetComponent<Rigidbody2D> ().mass = 0.5f;
		GameObject check = new GameObject ("GroundedCheck");
		check.transform.parent = player.transform;
		// The check sits 0.6 below the centre, just under the box's bottom edge at -0.5.
		check.transform.localPosition = new Vector3 (0, -0.6f, 0);
		player.AddComponent<Timer> ().maxTime = 0.5f;
		player.AddComponent<PlayerController> ().groundedCheck = check.transform;
		player.AddComponent<Lava> ();
		player.AddComponent<CoinCollection> ();

		for (int i = 0; i < 3; i++)
			Box ("Coin", 3 + 1.5f * i, 0.25f, 0.5f, 0.5f, "Coin");

		// The lift box is 4 by 2 around y -1, so its top starts level with the ground at 0. It
		// rises to 2 when the lift reaches LiftTop at y 1.
		GameObject lift = Box ("Lift", 10, -1, 4, 2, kinematic: true);
		lift.layer = 8;
		MovingPlat plat = lift.AddComponent<MovingPlat> ();
		plat.platform = lift.transform;
		plat.startTransform = Make ("LiftBottom", 10, -1).transform;
		plat.endTransform = Make ("LiftTop", 10, 1).transform;
		plat.platSpeed = 1;

		GameObject enemy = Box ("Enemy", 16, 0.5f, 1, 1, "Enemy", true);
		enemy.AddComponent<Animator> ();
		EnemyMover mover = enemy.AddComponent<EnemyMover> ();
		mover.enemy = enemy.transform;
		mover.startTransform = Make ("EnemyStart", 16, 0.5f).transform;
		mover.endTransform = Make ("EnemyEnd", 19, 0.5f).transform;
		mover.enemySpeed = 2;

		GameObject bossObject = Box ("Boss", 24, 1, 2, 2, "Boss", true);
		Boss boss = bossObject.AddComponent<Boss> ();
		boss.boss = bossObject.transform;
		boss.startTransform = Make ("BossStart", 24, 1).transform;
		boss.endTransform = Make ("BossEnd", 29, 1).transform;
		bossObject.AddComponent<BossFight> ();

		Make ("Camera", 0, 0).AddComponent<FollowCam> ().target = player.transform;
		GameObject hud = Make ("HUD", 0, 0);
		hud.AddComponent<GUIText> ().text = "Time: ";
		hud.AddComponent<Timer> ();
	}
}
