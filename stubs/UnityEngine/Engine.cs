// Stand-in for the Unity engine's runtime (UnityEngine, 4.x API), which is not rebuilt here: the
// scene, the levels the host registers, and one frame at a time with a fixed step, as below. The
// static classes after it (Time, Input, Debug, Screen, Application, Resources) are its settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		public static List<GameObject> scene = new List<GameObject>();
		/// <summary>The host's level builders, by index ("0") or by name.</summary>
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static bool quit;
		internal static string level_asked;
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static List<IEnumerator> coroutines = new List<IEnumerator>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static GameObject spawn(GameObject g)
		{
			scene.Add(g);
			return g;
		}

		public static void load(string level) { load(levels[level]); }

		/// <summary>Every scene object goes, then the builder makes the level's objects.</summary>
		public static void load(Action builder)
		{
			foreach (GameObject g in scene.ToArray()) remove(g);
			doomed.Clear();
			coroutines.Clear();
			touching.Clear();
			quit = false;
			builder();
		}

		/// <summary>
		/// Start on each behaviour that hasn't had it; FixedUpdate, then the physics step; Update, the
		/// coroutines, LateUpdate, OnGUI; then the due Destroys and a LoadLevel asked for. A frame
		/// shorter than the fixed step, as at a high frame rate, runs with fixed_step false: it has no
		/// FixedUpdate or physics step and takes no time.
		/// </summary>
		public static void frame(bool fixed_step = true)
		{
			MonoBehaviour[] fresh;
			while ((fresh = behaviours(scene).Where(b => !b.started).ToArray()).Length > 0)
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					send(b, "Start");
				}
			if (fixed_step)
			{
				send_all("FixedUpdate");
				physics();
			}
			send_all("Update");
			foreach (IEnumerator routine in coroutines.ToArray())
				if (!(routine.Current is WWW www && !www.isDone) && !routine.MoveNext()) coroutines.Remove(routine);
			send_all("LateUpdate");
			send_all("OnGUI");
			Input.pressed = Input.released = false;
			GUI.click = null;
			GUI.typed = null;
			foreach (KeyValuePair<Object, float> due in doomed.Where(d => d.Value <= Time.time).ToArray())
			{
				doomed.Remove(due);
				remove(due.Key);
			}
			if (fixed_step) Time.time += step;
			if (level_asked != null)
			{
				string level = level_asked;
				level_asked = null;
				load(level);
			}
		}

		internal static void destroy(Object o, float when) { doomed.Add(new KeyValuePair<Object, float>(o, when)); }

		internal static void start_coroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) coroutines.Add(routine);
		}

		static void remove(Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
			{
				scene.Remove(g);
				foreach (Component c in g.components) c.destroyed = true;
			}
			else ((Component)o).gameObject.components.Remove((Component)o);
		}

		static IEnumerable<MonoBehaviour> behaviours(IEnumerable<GameObject> objects)
		{
			return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
		}

		static void send_all(string message)
		{
			foreach (MonoBehaviour b in behaviours(scene).Where(b => b.started).ToArray()) send(b, message);
		}

		static void send(MonoBehaviour b, string message, params object[] args)
		{
			if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
				messages[(b.GetType(), message)] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>
		/// Moves each awake Rigidbody2D, then sends OnTriggerEnter2D to both objects of each pair that
		/// has newly come to overlap, where one of them has a Rigidbody2D.
		/// </summary>
		static void physics()
		{
			foreach (Rigidbody2D body in scene.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null && !r.asleep).ToArray())
			{
				body.velocity = body.velocity + (body.force * (1 / body.mass) + new Vector2(0, -9.81f * body.gravityScale)) * step;
				body.force = new Vector2(0, 0);
				Vector3 p = body.transform.position;
				body.transform.position = new Vector3(p.x + body.velocity.x * step, p.y + body.velocity.y * step, p.z);
			}
			Collider2D[] colliders = scene.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			foreach (Collider2D a in colliders.Where(c => c.rigidbody2D != null))
				foreach (Collider2D b in colliders)
					if (b != a && !now.Contains((b, a)) && a.overlaps(b))
					{
						now.Add((a, b));
						if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
						foreach (MonoBehaviour m in behaviours(new[] { a.gameObject }).Where(m => m.started)) send(m, "OnTriggerEnter2D", b);
						foreach (MonoBehaviour m in behaviours(new[] { b.gameObject }).Where(m => m.started)) send(m, "OnTriggerEnter2D", a);
					}
			touching = now;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = Engine.step;
	}

	/// <summary>The host sets a press or release of mouse button 0 for one frame.</summary>
	public static class Input
	{
		public static bool pressed, released;

		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && released; }
	}

	public static class Debug
	{
		public static List<string> lines = new List<string>();

		public static void Log(object message)
		{
			lines.Add(message.ToString());
			Console.WriteLine(message);
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	public static class Application
	{
		public static int targetFrameRate;

		public static void LoadLevel(int index) { Engine.level_asked = index.ToString(); }
		public static void LoadLevel(string name) { Engine.level_asked = name; }
		public static void Quit() { Engine.quit = true; }
	}

	/// <summary>Load finds a file of that path, with any extension, in Resources beside the program.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			bool found = Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0;
			return found ? new AudioClip { name = path } : null;
		}
	}
}
