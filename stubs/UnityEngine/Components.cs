// Stand-in for the Unity engine's components and assets (UnityEngine, 4.x API): no rendering and no
// sound device. A Sprite is a blank placeholder with a name; a Collider2D is a box around its object.
using System;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color;
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class GUIStyle { }

	/// <summary>The host sets click (GUI coordinates, y down) and typed ('\b' deletes) for one frame.</summary>
	public static class GUI
	{
		public static Vector2? click;
		public static string typed;

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return click.HasValue && position.contains(click.Value);
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			foreach (char c in typed ?? "")
				text = c == '\b' ? text.Substring(0, Math.Max(0, text.Length - 1)) : text + c;
			return text.Length > maxLength ? text.Substring(0, maxLength) : text;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public float mass = 1;
		internal Vector2 force;
		internal bool asleep;

		public void AddForce(Vector2 push) { force = force + push; }
		public void Sleep() { asleep = true; }
	}

	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool overlaps(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}
}
