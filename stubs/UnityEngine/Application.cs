// Stand-in for the Unity engine: the player's frame loop and levels, time, input, logs and gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static List<Action> levels = new List<Action> (); // the build settings: a builder for each level
		public static int loadedLevel;
		static int nextLevel = -1;
		internal static HashSet<Object> destroyed = new HashSet<Object> ();

		public static void LoadLevel (int index)
		{
			if (index < 0 || index >= levels.Count)
				Debug.Log ("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
			else
				nextLevel = index;
		}

		// replaces the scene with level index, then draws the gizmos as the editor's scene view does
		public static void Load (int index)
		{
			GameObject.scene.Clear ();
			Physics2D.touching.Clear ();
			loadedLevel = index;
			levels[index] ();
			foreach (MonoBehaviour script in GameObject.All<MonoBehaviour> ())
				script.Send ("OnDrawGizmos");
		}

		// one frame of a fixed Time.deltaTime
		public static void Step ()
		{
			List<MonoBehaviour> scripts = GameObject.All<MonoBehaviour> ();
			// Awake runs at the start of the next frame here, where Unity calls it during
			// AddComponent.
			foreach (MonoBehaviour script in scripts.FindAll (s => !s.started))
				script.Send ("Awake");
			foreach (MonoBehaviour script in scripts.FindAll (s => !s.started))
			{
				script.started = true;
				script.Send ("Start");
			}
			scripts.ForEach (s => s.Send ("FixedUpdate"));
			Physics2D.Step ();
			scripts.ForEach (s => s.Send ("Update"));
			Input.buttonsDown.Clear ();
			GameObject.scene.RemoveAll (g => Destroyed (g.transform));
			destroyed.Clear ();
			int index = nextLevel;
			nextLevel = -1;
			if (index >= 0)
				Load (index);
		}

		static bool Destroyed (Transform t) => t != null && (destroyed.Contains (t.gameObject) || Destroyed (t.parent));
	}

	public static class Time
	{
		public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float> (); // held by the host
		public static HashSet<string> buttonsDown = new HashSet<string> (); // set by the host for one frame

		/// <summary>
		/// An axis that was never set gives 0 in this stub, unlike Unity, which throws.
		/// </summary>
		public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);

		public static bool GetButtonDown (string buttonName) => buttonsDown.Contains (buttonName);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawWireCube (Vector3 center, Vector3 size) => Console.WriteLine ("gizmo " + color + " wire box at " + center + " size " + size);
	}
}
