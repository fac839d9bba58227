// Stand-in for the Unity engine (UnityEngine), which can't be had here. Plain: nothing is drawn or
// sounded, but objects, components, transforms, the frame loop and the messages work for real, and
// what the engine is asked to do (sounds, addresses, scene loads) is printed and recorded.
// Engine is the host's side: example/ and tests/ drive the frames and hand in input through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original) => Engine.Copy((GameObject)original);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy((GameObject)original);
			copy.transform.localPosition = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Takes effect at the end of the frame; a GameObject goes with its children.</summary>
		public static void Destroy(Object obj) => Engine.doomed.Add(obj);

		internal Object Clone() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, dead;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>Prefabs and their children are not in the scene: no Start or Update, and Find doesn't see them.</summary>
		internal bool inScene => !dead && (transform.parent == null ? !prefab : transform.parent.gameObject.inScene);

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public List<T> GetComponentsInChildren<T>()
		{
			List<T> found = gameObject.components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
			{
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			return found;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	/// <summary>Positions and scales follow the parents; rotation is kept as Euler angles and not composed.</summary>
	public class Transform : Component
	{
		private Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Quaternion rotation { get => localRotation; set => localRotation = value; }

		public Transform parent
		{
			get => mParent;
			set
			{
				mParent?.children.Remove(this);
				mParent = value;
				value?.children.Add(this);
			}
		}

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
		public Vector3 position => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 offset = point - position, scale = lossyScale;
			return new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
		}

		public void Rotate(Vector3 eulers) => localRotation = Quaternion.Euler(localRotation.eulerAngles + eulers);
	}

	/// <summary>The host's side of the engine: the scene's objects, the frame loop and the messages.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static string nextLevel;
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Builds the named scene; Application.LoadLevel calls it after clearing the scene.</summary>
		public static Action<string> loader;

		public static List<GameObject> Scene => objects.Where(g => g.inScene).ToList();

		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		/// <summary>Starts what is not yet started, then runs Update and OnGUI on every active component.</summary>
		public static void Frame()
		{
			List<MonoBehaviour> live = Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			GUI.buttons.Clear();
			foreach (string method in new[] { "Update", "OnGUI" })
			{
				foreach (MonoBehaviour b in live.Where(b => b.gameObject.inScene && b.gameObject.activeInHierarchy))
				{
					Call(b, method);
				}
			}
			GUI.click = null;
			Time.time += Time.deltaTime;
			foreach (Object o in doomed)
			{
				if (o is GameObject g)
				{
					Kill(g);
				}
				else if (o is Component c)
				{
					c.gameObject.components.Remove(c);
				}
			}
			doomed.Clear();
			if (nextLevel != null)
			{
				string level = nextLevel;
				nextLevel = null;
				Clear();
				loader?.Invoke(level);
			}
		}

		public static void Clear()
		{
			objects.ForEach(g => g.dead = true);
			objects.Clear();
			doomed.Clear();
		}

		/// <summary>What SendMessage does: calls the method by name on each component, private ones included.</summary>
		public static void Send(GameObject go, string method, params object[] args)
		{
			foreach (Component c in go.components.ToList())
			{
				Call(c, method, args);
			}
		}

		internal static void Call(object target, string method, params object[] args)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m))
			{
				methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			try
			{
				m?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// As the engine does, the fault is logged and the frame goes on.
				Debug.Log(type.Name + "." + method + ": " + e.InnerException);
			}
		}

		private static void Kill(GameObject g)
		{
			g.dead = true;
			objects.Remove(g);
			g.transform.parent = null;
			g.transform.children.ToList().ForEach(t => Kill(t.gameObject));
		}

		/// <summary>Copies the object, its components and children, and points references into the original at the copy.</summary>
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(original, map);
			foreach (Component c in map.Values.OfType<Component>())
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						if (value != null && map.TryGetValue(value, out object mapped))
						{
							f.SetValue(c, mapped);
						}
					}
				}
			}
			return copy;
		}

		private static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components)
			{
				Component k = (Component)c.Clone();
				k.gameObject = copy;
				if (k is MonoBehaviour b)
				{
					b.started = false;
				}
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform.children)
			{
				CopyTree(child.gameObject, map).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) : this(x, y, 0f) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
		public static Quaternion Euler(Vector3 v) => new Quaternion { eulerAngles = v };
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		/// <summary>Seeds the draws for a repeatable run.</summary>
		public static void InitState(int seed) => random = new System.Random(seed);

		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 1f / 60f;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Set by the host.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen
	{
		public static int width => 640;
		public static int height => 960;
	}

	public class Camera : MonoBehaviour
	{
		/// <summary>A screen pixel (origin bottom-left) to world units, origin at the screen's centre, one unit a pixel.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
	}

	public static class GUI
	{
		/// <summary>The host's pending click, a screen pixel with the origin bottom-left; it lasts one frame.</summary>
		public static Vector2? click;
		/// <summary>The buttons drawn in this frame's OnGUI calls.</summary>
		public static readonly List<(Rect rect, string text)> buttons = new List<(Rect, string)>();

		public static bool Button(Rect position, string text)
		{
			buttons.Add((position, text));
			return click is Vector2 c && position.Contains(new Vector2(c.x, Screen.height - c.y));
		}
	}

	public static class Application
	{
		public static readonly List<string> opened = new List<string>();

		public static void OpenURL(string url)
		{
			opened.Add(url);
			Console.WriteLine("url: " + url);
		}

		/// <summary>At the end of the frame the scene is cleared and Engine.loader builds the named one.</summary>
		public static void LoadLevel(string name) => Engine.nextLevel = name;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : MonoBehaviour
	{
		public static readonly List<string> played = new List<string>();

		public void PlayOneShot(AudioClip clip)
		{
			played.Add(clip.name);
			Console.WriteLine("sound: " + clip.name);
		}
	}

	/// <summary>Kept as plain text, a key=value line each, in the file at path.</summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;
		private static bool changed;

		private static Dictionary<string, string> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static void SetString(string key, string value)
		{
			changed |= GetString(key, null) != value;
			Values[key] = value;
		}

		/// <summary>Writes the file when a value has changed since the last save.</summary>
		public static void Save()
		{
			if (changed) File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
			changed = false;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
