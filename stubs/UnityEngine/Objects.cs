// Stand-in for the Unity engine: objects, components and behaviours, as far as the scripts and the example reach.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// the object leaves the scene at the end of the frame, its children with it
		public static void Destroy (Object obj)
		{
			Application.destroyed.Add (obj);
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject> (); // the loaded level's objects
		/// <summary>
		/// Any string is accepted as a tag here, where Unity throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag) => scene.Find (g => g.tag == tag);

		internal static List<T> All<T> () => scene.SelectMany (g => g.components.OfType<T> ()).ToList ();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position
		{
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// calls the script's own method of that name, private ones too, if it has one
		internal void Send (string message, params object[] args)
		{
			MethodInfo method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, args.Length == 0 ? null : args);
		}
	}

	public class Animator : Component
	{
		Dictionary<string, int> integers = new Dictionary<string, int> ();

		public void SetInteger (string name, int value) => integers[name] = value;

		public int GetInteger (string name) => integers.GetValueOrDefault (name);
	}

	public class GUIText : Component
	{
		public string text;
	}
}
