// Stand-in for the Unity 3.x engine (UnityEngine): the members the game's scripts call, with
// Unity 3.x's own active flag per object. Host is the part Unity itself plays: it runs frames
// (Update, coroutines, tweens) and clears the scene. Not the engine: nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		public virtual string name { get; set; }

		/// <summary>
		/// Only a null check here; in Unity a destroyed object also converts to false.
		/// </summary>
		public static implicit operator bool(Object o) { return (object)o != null; }
		/// <summary>
		/// Plain reference equality; in Unity a destroyed object also compares equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !ReferenceEquals(a, b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object FindObjectOfType(Type type)
		{
			// Includes components on inactive objects; Unity's FindObjectOfType returns only
			// active ones.
			return all.SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}

		// Only one scene is ever loaded here, so nothing is unloaded that this would keep.
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool active = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (var child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return components.OfType<T>()
				.Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			var component = (T)Activator.CreateInstance(typeof(T));
			component.gameObject = this;
			components.Add(component);
			// Awake is called even on an inactive object, and OnEnable and Start are never called;
			// Unity waits for activation and calls all three.
			Call(component, "Awake", null);
			return component;
		}

		// Calls the method on every component that has it, private ones and a base class's too.
		public void SendMessage(string methodName, object value = null)
		{
			// A method found on no component is silently skipped; Unity's SendMessage logs an
			// error by default when there is no receiver.
			foreach (var c in components.ToArray()) Call(c, methodName, value);
		}

		public static GameObject Find(string name) { return all.FirstOrDefault(go => go.active && go.name == name); }

		internal static void Call(Component c, string methodName, object value)
		{
			for (var type = c.GetType(); type != null; type = type.BaseType) {
				var m = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public
					| BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (m != null) {
					m.Invoke(c, BindingFlags.DoNotWrapExceptions, null,
						m.GetParameters().Length == 0 ? null : new[] { value }, null);
					return;
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing, and the routine is not tied to this object; in Unity it returns a
		/// Coroutine and stops when the object is deactivated or destroyed.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(routine); }
	}

	// Positions only add up along the parents: rotation and scale do not move children here.
	public class Transform : Component
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 eulerAngles { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		// Setting the parent keeps the world position, as Unity does.
		public Transform parent {
			get { return _parent; }
			set {
				var world = position;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = world;
			}
		}

		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/')) t = t?.children.Find(c => c.name == part);
			return t;
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Bounds bounds;
	}

	public class BoxCollider : Collider { }

	public class MeshRenderer : Component
	{
		public Bounds bounds;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			float distance = Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return distance <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / distance);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public static class Mathf
	{
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR " + message); }
	}

	public static class Application
	{
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			foreach (var go in Object.all.ToArray()) go.SendMessage("OnApplicationQuit");
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Kept in a plain file of key=value lines in the working folder: read once, written on each change.
	public static class PlayerPrefs
	{
		private const string FILE = "PlayerPrefs.txt";
		private static Dictionary<string, string> prefs;

		private static Dictionary<string, string> Load()
		{
			return prefs ??= File.Exists(FILE)
				? File.ReadAllLines(FILE).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
				: new Dictionary<string, string>();
		}

		private static string Get(string key) { return Load().GetValueOrDefault(key); }

		private static void Set(string key, object value)
		{
			Load()[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
			File.WriteAllLines(FILE, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			var v = Get(key);
			return v == null ? defaultValue : int.Parse(v);
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			var v = Get(key);
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll()
		{
			prefs = null;
			File.Delete(FILE);
		}
	}

	// The part Unity itself plays for this example and its tests.
	public static class Host
	{
		private class Routine { public IEnumerator body; public float wait; }
		private static readonly List<Routine> routines = new List<Routine>();

		internal static void StartCoroutine(IEnumerator body) { Step(new Routine { body = body }); }

		private static void Step(Routine r)
		{
			routines.Remove(r);
			if (!r.body.MoveNext()) return;
			r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
			routines.Add(r);
		}

		// One frame: Update on each enabled behaviour of an active object, then coroutines, then tweens.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (var b in Object.all.SelectMany(go => go.components.OfType<Behaviour>()).ToArray())
				if (b.enabled && b.gameObject.active) GameObject.Call(b, "Update", null);
			foreach (var r in routines.ToArray())
				if ((r.wait -= deltaTime) <= 0) Step(r);
			Go.Update(deltaTime);
		}

		// Frames of 20 ms for the given time.
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Ceiling(seconds / 0.02f - 0.001f); i++) Frame(0.02f);
		}

		// Drops every object, coroutine, tween and notification handler, as a new start would.
		public static void Clear()
		{
			Object.all.Clear();
			routines.Clear();
			Go.tweens.Clear();
			IceEngine.Patterns.Facade.Instance.handlers.Clear();
		}
	}
}
