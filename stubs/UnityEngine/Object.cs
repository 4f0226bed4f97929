// Stand-in for the Unity engine (UnityEngine, 4.x API), which is not rebuilt here: objects,
// components and behaviours with only the members that the game's scripts call. Engine.cs runs them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>False for null and once destroyed.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !ReferenceEquals(a, b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Clones a GameObject with its tag, scale and components into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.transform.localScale = source.transform.localScale;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component copy = (Component)c.MemberwiseClone();
					copy.gameObject = clone;
					clone.components.Add(copy);
				}
			return Engine.spawn(clone);
		}

		public static void Destroy(Object o) { Destroy(o, 0); }
		public static void Destroy(Object o, float delay) { Engine.destroy(o, Time.time + delay); }
	}

	/// <summary>
	/// One made with new is a template (a prefab) until Engine.spawn puts it in the scene.
	/// </summary>
	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Camera camera { get { return GetComponent<Camera>(); } }

		public static GameObject Find(string name) { return Engine.scene.Find(g => g.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	/// <summary>Its messages (Start, Update, ...) are found by name; see Engine.</summary>
	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.start_coroutine(routine); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Translate(Vector3 move, Space space) { position = position + move; }
	}

	public enum Space { World, Self }
}
