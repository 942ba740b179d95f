// A plain stand-in for the engine: its objects and components, written from the scripts' calls.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;

		// Marks the object; it leaves the scene at the end of the frame.
		public static void Destroy(Object obj) {
			Engine.destroyed.Add(obj);
		}

		// A live copy named "<name>(Clone)" with a copy of each component, field values kept.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)");
			foreach(var component in source.components.Skip(1))
				copy.components.Add(component.CopyTo(copy));
			copy.transform.position = position;
			Engine.live.Add(copy);
			return copy;
		}
	}

	public class GameObject : Object {

		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public AudioSource audio => GetComponent<AudioSource>();

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// The live object of that exact name; prefabs are not live.
		public static GameObject Find(string name) => Engine.live.FirstOrDefault(g => g.name == name);
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal virtual Component CopyTo(GameObject owner) {
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component {

		internal bool started;

		// Messages are private methods found by name, as the engine finds them.
		internal void Send(string message, params object[] args) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class Transform : Component {

		Transform parentTransform;
		Vector3 localPosition;

		// A child keeps its offset, so it moves with its parent.
		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent {
			get => parentTransform;
			set { var world = position; parentTransform = value; position = world; }
		}
	}

	public class Rigidbody2D : Component {

		public float mass = 1;
		public float drag;
		public Vector2 velocity;
		internal Vector2 force;

		public void AddForce(Vector2 force) {
			this.force = this.force + force;
		}
	}

	public class CircleCollider2D : Component {

		public float radius = 0.5f;
	}

	public class Collision2D {

		public GameObject gameObject { get; internal set; }
	}

	public class Animator : Component {

		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;

		internal override Component CopyTo(GameObject owner) => new Animator { gameObject = owner };
	}

	// The sound device: a line naming the object that plays.
	public class AudioSource : Component {

		public void Play() => System.Console.WriteLine("(sound) " + gameObject.name);
	}
}
