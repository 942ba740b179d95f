// A plain stand-in for the engine: its values, static services and the driver that runs the frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {

		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 right => new Vector2(1, 0);

		public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);

		/// <summary>
		/// Prints only x and y, with two decimals; Unity's Vector3 also prints z.
		/// </summary>
		public override string ToString() => $"({x:0.00}, {y:0.00})";
	}

	public struct Quaternion {

		public static Quaternion identity => default;
	}

	public struct Rect {

		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class GUIStyle { }

	public enum KeyCode { R, Space }

	public static class Mathf {

		public static float Abs(float f) => System.Math.Abs(f);
	}

	public static class Random {

		static readonly System.Random generator = new System.Random();

		// max is left out.
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	// The console.
	public static class Debug {

		public static void Log(object message) => System.Console.WriteLine(message);
	}

	public static class Time {

		/// <summary>
		/// Always 0.02 seconds here, unlike Unity, where deltaTime is the measured length of the
		/// last frame.
		/// </summary>
		public static float deltaTime => Engine.step;
		public static float time { get; internal set; }
	}

	public static class Input {

		internal static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

		public static bool GetKey(string name) => held.Contains(name);

		public static bool GetKeyDown(KeyCode key) {
			var name = key.ToString().ToLower();
			return held.Contains(name) && !before.Contains(name);
		}
	}

	// A text renderer: each call records its text for the frame.
	public static class GUI {

		public static void Label(Rect position, string text, GUIStyle style = null) => Engine.gui.Add(text);
		public static void Box(Rect position, string text, GUIStyle style = null) => Engine.gui.Add(text);

		/// <summary>
		/// The position is ignored, and this returns true only in a frame whose click text equals
		/// this text, unlike Unity, where a mouse release over the rectangle counts.
		/// </summary>
		public static bool Button(Rect position, string text) {
			Engine.gui.Add("[" + text + "]");
			return text == Engine.click;
		}
	}

	public static class Screen {

		/// <summary>
		/// A fixed 800 by 600, unlike Unity, which reports the actual window size.
		/// </summary>
		public static int width => 800;
		public static int height => 600;
	}

	// Kept in memory.
	public static class PlayerPrefs {

		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value) => ints[key] = value;
		public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
	}

	public static class Application {

		public static int loadedLevel { get; internal set; }

		// The swap happens at the end of the frame.
		public static void LoadLevel(int index) => Engine.next = index;
	}

	// The stand-in's own driver: the live scene and the frame loop that the host runs.
	public static class Engine {

		public const float step = 0.02f;
		public static readonly List<string> gui = new List<string>();
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<Object> destroyed = new List<Object>();
		internal static string click;
		internal static int next = -1;
		static System.Func<List<GameObject>>[] levels;
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static IReadOnlyList<GameObject> Live => live;

		// Takes one scene builder a level and loads level 0.
		public static void Begin(params System.Func<List<GameObject>>[] builders) {
			levels = builders;
			Time.time = 0;
			Load(0);
		}

		static void Load(int index) {
			live.Clear();
			live.AddRange(levels[index]());
			touching.Clear();
			destroyed.Clear();
			Application.loadedLevel = index;
			next = -1;
		}

		// One frame with these keys held and, if named, that button clicked.
		public static void Frame(string clicked, params string[] keys) {
			Input.before = Input.held;
			Input.held = new HashSet<string>(keys);
			click = clicked;
			gui.Clear();
			var behaviours = live.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach(var behaviour in behaviours.Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Send("Start");
			}
			foreach(var behaviour in behaviours) behaviour.Send("Update");
			foreach(var behaviour in behaviours) behaviour.Send("OnGUI");
			foreach(var body in live.Select(g => g.rigidbody2D).Where(b => b != null)) {
				body.velocity = (body.velocity + body.force * (step / body.mass)) * (1 / (1 + body.drag * step));
				body.force = default;
				body.transform.position += body.velocity * step;
			}
			Touch();
			live.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			Time.time += step;
			if(next >= 0) Load(next);
		}

		// Round colliders that overlap now and did not the step before, one of them with a body.
		static void Touch() {
			var now = new HashSet<(GameObject, GameObject)>();
			var round = live.Select(g => g.GetComponent<CircleCollider2D>()).Where(c => c != null).ToList();
			for(int i = 0; i < round.Count; i++)
				for(int j = i + 1; j < round.Count; j++) {
					GameObject a = round[i].gameObject, b = round[j].gameObject;
					var apart = a.transform.position - b.transform.position;
					var reach = round[i].radius + round[j].radius;
					if(a.rigidbody2D == null && b.rigidbody2D == null || apart.x * apart.x + apart.y * apart.y >= reach * reach) continue;
					now.Add((a, b));
					if(touching.Contains((a, b))) continue;
					foreach(var script in a.components.OfType<MonoBehaviour>()) script.Send("OnCollisionEnter2D", new Collision2D { gameObject = b });
					foreach(var script in b.components.OfType<MonoBehaviour>()) script.Send("OnCollisionEnter2D", new Collision2D { gameObject = a });
				}
			touching = now;
		}
	}
}
