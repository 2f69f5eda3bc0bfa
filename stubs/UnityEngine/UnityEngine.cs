// A plain stand-in for the Unity engine, which can't be had here: the members the scripts call,
// and Engine.Frame and Transform.SetParent for the host. Logs, GUI labels and sounds are console lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (GameObject g in GameObject.all.ToArray())
				foreach (Component c in g.components.ToArray())
				{
					if (!g.activeSelf || !GameObject.all.Contains(g)) break;
					// Only velocity moves a body here, with no gravity or collisions, whereas a
					// Unity Rigidbody falls under gravity by default.
					if (c is Rigidbody body) g.transform.position += body.velocity * deltaTime;
					if (!(c is MonoBehaviour m)) continue;
					if (!m.started) { m.started = true; Call(m, "Start"); }
					Call(m, "Update");
					foreach (var routine in m.routines.ToArray())
						Safe(() => { if (!routine.Item2.MoveNext()) m.routines.Remove(routine); });
					// FixedUpdate runs once per frame after Update and uses deltaTime, whereas
					// Unity runs it on a fixed step, zero or more times a frame, before Update.
					Call(m, "FixedUpdate");
					Call(m, "OnGUI");
				}
			Input.keys.Clear();
		}

		internal static object Call(object target, string method, object value = null)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object result = null;
			if (m != null) Safe(() => result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }));
			return result;
		}

		static void Safe(Action action)
		{
			try { action(); }
			catch (Exception e) { Console.WriteLine(e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message); }
		}
	}

	public class GameObject
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string name, tag;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;
		public void SendMessage(string methodName, object value = null) => components.ToList().ForEach(c => Engine.Call(c, methodName, value));
		public static GameObject Find(string name) => all.Find(g => g.activeSelf && g.name == name);
		public static GameObject FindWithTag(string tag) => all.Find(g => g.activeSelf && g.tag == tag);
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public Renderer renderer => GetComponent<Renderer>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal List<(string, IEnumerator)> routines = new List<(string, IEnumerator)>();

		public void StartCoroutine(string methodName, object value = null)
		{
			// Calling an iterator method runs none of its body, so the code before the first yield
			// waits for the next Engine.Frame, whereas Unity runs it at once inside
			// StartCoroutine.
			if (Engine.Call(this, methodName, value) is IEnumerator routine) routines.Add((methodName, routine));
		}

		public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.Item1 == methodName);
		public void StopAllCoroutines() => routines.Clear();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		List<Transform> children = new List<Transform>();
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// The child is only listed under the parent and its position never follows the parent's,
		/// unlike Unity, where a child moves with its parent.
		/// </summary>
		public void SetParent(Transform parent) => parent.children.Add(this);
		public void Translate(Vector3 translation) => position += rotation * translation;
	}

	public enum ForceMode { Force, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => velocity += new Vector3(x, y, z) * (mode == ForceMode.Force ? Time.deltaTime / mass : 1);

		public void AddRelativeForce(float x, float y, float z)
		{
			Vector3 force = transform.rotation * new Vector3(x, y, z);
			AddForce(force.x, force.y, force.z);
		}
	}

	public class Collider : Component { public bool isTrigger; }
	public class CapsuleCollider : Collider { }
	public class Collision { public ContactPoint[] contacts; }
	public struct ContactPoint { public Vector3 normal; }
	public class Renderer : Component { public Material material = new Material(); }
	public class Material { public Vector2 mainTextureOffset; }
	public class AudioClip { public string name; }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void PlayOneShot(AudioClip clip) => Console.WriteLine(name + " plays " + clip.name);
	}

	public class HideInInspector : Attribute { }
	public class GUIStyle { }
	public struct Rect { public Rect(float x, float y, float width, float height) { } }

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) => Console.WriteLine("GUI: " + text);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			// Loading only empties the scene and records the name, and unlike Unity it creates no
			// objects of the named level.
			GameObject.all.Clear();
			loadedLevelName = name;
		}
	}

	public static class Time { public static float deltaTime, time; }

	public enum KeyCode { G, Q, R, Z, Mouse0 }

	public static class Input
	{
		public static HashSet<string> keys = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetKeyDown(string name) => keys.Contains(name);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key.ToString().ToLower());
		public static bool GetButtonDown(string buttonName) => keys.Contains(buttonName);
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Mathf
	{
		// A critically damped spring, solved exactly over the frame.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float w = 2 / smoothTime, offset = current - target, push = (currentVelocity + w * offset) * Time.deltaTime;
			float decay = MathF.Exp(-w * Time.deltaTime);
			currentVelocity = (currentVelocity - w * push) * decay;
			return target + (offset + push) * decay;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude => MathF.Sqrt(x * x + y * y);
		public void Normalize() => this *= 1 / magnitude;
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

		public static float Angle(Vector3 from, Vector3 to)
		{
			float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / (from.magnitude * to.magnitude);
			return MathF.Acos(Math.Clamp(cos, -1, 1)) * 180 / MathF.PI;
		}
	}

	// Keeps the Euler angles; turning a vector goes about z, then x, then y, in degrees.
	public struct Quaternion
	{
		/// <summary>
		/// Angles are kept as given, so a pitch of -10 reads back as -10, whereas Unity gives
		/// eulerAngles in the range 0 to 360.
		/// </summary>
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };

		public static Vector3 operator *(Quaternion rotation, Vector3 v)
		{
			Vector3 a = rotation.eulerAngles * (MathF.PI / 180);
			float cos = MathF.Cos(a.z), sin = MathF.Sin(a.z);
			v = new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
			(cos, sin) = (MathF.Cos(a.x), MathF.Sin(a.x));
			v = new Vector3(v.x, v.y * cos - v.z * sin, v.y * sin + v.z * cos);
			(cos, sin) = (MathF.Cos(a.y), MathF.Sin(a.y));
			return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
}
