// Stand-in for the Unity engine (UnityEngine), not a rebuild of it: only the members that src/ calls,
// plus a small frame loop (Engine) that does the host's part. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				copy.components.Add(c.CopyTo(copy));
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			return copy;
		}

		public static void Destroy(Object obj) {
			// Unity delays destruction to the end of the frame and also accepts components. This
			// stub removes the object from the scene at once and accepts only GameObjects.
			Engine.scene.Remove((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public bool activeSelf = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public static GameObject Find(string name) {
			return Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		/// <summary>Calls the named method, public or private, on each script of an active object.</summary>
		public void SendMessage(string methodName, object value = null) {
			if (!activeSelf)
				return;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		internal Component CopyTo(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour script)
				script.awoken = script.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Here eulerAngles is a plain field unconnected to localRotation, whereas in Unity the two
		/// describe the same rotation.
		/// </summary>
		public Vector3 eulerAngles;
		public Quaternion localRotation = Quaternion.identity;
	}

	public class Material {
		public Color color = new Vector4(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Color color = new Vector4(1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Sprite : Object {
	}

	public class Collider2D : Component {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Vector4 {
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public static implicit operator Color(Vector4 v) {
			return new Color { r = v.x, g = v.y, b = v.z, a = v.w };
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static float Range(float min, float max) {
			// The maximum is excluded here, since NextDouble stays below 1; Unity's float Range
			// can return max.
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public enum KeyCode {
		None,
		Space
	}

	public static class Input {
		internal static bool mouseDown;
		internal static KeyCode keyDown;

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown(KeyCode key) {
			return key == keyDown;
		}
	}

	public static class Application {
		internal static bool quitting;

		public static void Quit() {
			quitting = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public class HideInInspector : Attribute {
	}

	/// <summary>
	/// The host's part: the scene's objects, and frames that run their scripts as Unity does.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();

		public static void Reset() {
			scene.Clear();
			Time.timeScale = 1;
			Application.quitting = false;
		}

		/// <summary>
		/// One frame: Awake, then Start, of each script not yet run, then physics, then Update of each
		/// started script. A script runs only while its object is active and in the scene; an input is
		/// down for this frame only.
		/// </summary>
		public static void Frame(float seconds, bool mouseDown = false, KeyCode keyDown = KeyCode.None, Action physics = null) {
			Time.deltaTime = seconds * Time.timeScale;
			Input.mouseDown = mouseDown;
			Input.keyDown = keyDown;
			ForEachScript(s => !s.awoken, s => { s.awoken = true; Call(s, "Awake", null); });
			ForEachScript(s => !s.started, s => { s.started = true; Call(s, "Start", null); });
			if (physics != null)
				physics();
			ForEachScript(s => s.started, s => Call(s, "Update", null));
		}

		static void ForEachScript(Func<MonoBehaviour, bool> due, Action<MonoBehaviour> run) {
			foreach (GameObject o in scene.ToList())
				foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour>().ToList())
					if (o.activeSelf && scene.Contains(o) && due(s))
						run(s);
		}

		internal static void Call(MonoBehaviour script, string methodName, object value) {
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A missing method is skipped silently. Unity's SendMessage by default logs an error
			// when no script receives it.
			if (method != null)
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { value });
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
