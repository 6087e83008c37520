// A plain stand-in for the Unity engine, written for this project: Unity is on no package
// registry. It holds only the members that src/ calls and what the player in example/ needs
// (AddComponent, SendMessage, the end of a frame). It draws, plays and simulates nothing: a scene
// is a list of objects, an animation or a sound is the record that it plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		static readonly List<GameObject> destroyed = new List<GameObject>();

		/// <summary>Copies the object with its components and children as "NAME(Clone)".</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			destroyed.Add((GameObject)obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.scene.Cast<Object>().Concat(GameObject.scene.SelectMany(g => g.GetComponents<Component>())).OfType<T>().ToArray();
		}

		/// <summary>Stand-in's own: the player ends each frame with it, and the destroys take effect.</summary>
		public static void EndFrame()
		{
			foreach (GameObject go in destroyed) go.Remove();
			destroyed.Clear();
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		public readonly Transform transform = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>Searches every object of the scene by name.</summary>
		public static GameObject Find(string name)
		{
			return scene.Find(g => g.name == name);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>Calls the method of that name on every script of the object; what it throws is
		/// printed, as Unity's console does, and the rest go on.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
			{
				MethodInfo m = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null) continue;
				try { m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value }); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name);
			foreach (Component c in components)
			{
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Transform child in transform.children) child.gameObject.Copy().transform.Attach(copy.transform);
			return copy;
		}

		internal void Remove()
		{
			transform.Attach(null);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
			scene.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	/// <summary>The world position is the parent's plus the local one: no rotation or scale is
	/// carried down.</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		/// <summary>Keeps the world position, as Unity does.</summary>
		public Transform parent
		{
			get { return _parent; }
			set { Vector3 p = position; Attach(value); position = p; }
		}

		internal void Attach(Transform p)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>Runs the routine through at once: what it yields (a WWW) is already done.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			try { while (routine.MoveNext()) { } }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Animation : Component
	{
		/// <summary>Stand-in's own: the clip last played.</summary>
		public string played;

		public void Play(string animation)
		{
			played = animation;
		}
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Orthographic, looking along +z: 100 pixels a world unit on an 800 x 600 screen whose
	/// centre is the camera's x and y.</summary>
	public class Camera : Component
	{
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - 400) / 100, c.y + (position.y - 300) / 100, c.z + position.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The enabled BoxCollider that the ray meets first: its box is the object's world
		/// position plus center, plus or minus size/2.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled) continue;
				Vector3 c = box.transform.position + box.center;
				float near = 0, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i], lo = c[i] - box.size[i] / 2, hi = c[i] + box.size[i] / 2;
					if (d == 0)
					{
						if (o < lo || o > hi) far = -1;
						continue;
					}
					near = Math.Max(near, Math.Min((lo - o) / d, (hi - o) / d));
					far = Math.Min(far, Math.Max((lo - o) / d, (hi - o) / d));
				}
				if (near <= far && near < best)
				{
					best = near;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Resources
	{
		/// <summary>Stand-in's own: the resources folder, src/Resources copied beside the build.</summary>
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>A TextAsset from the text file whose name without its extension is path, a Sprite
		/// from such a PNG; null where there is none.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(folder, Path.GetDirectoryName(path));
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
			{
				if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(path)) continue;
				bool png = Path.GetExtension(file) == ".png";
				if (png && systemTypeInstance == typeof(Sprite))
				{
					Texture2D texture = Texture2D.FromPng(File.ReadAllBytes(file), path);
					return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				}
				if (!png && systemTypeInstance == typeof(TextAsset)) return new TextAsset { name = path, text = File.ReadAllText(file) };
			}
			return null;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Stand-in's own: the size is read from the PNG's header; nothing else is decoded.</summary>
		internal static Texture2D FromPng(byte[] png, string name)
		{
			if (png.Length < 24 || Encoding.ASCII.GetString(png, 1, 3) != "PNG") throw new FormatException(name + " is not a PNG");
			int Int(int at) => png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
			return new Texture2D(Int(16), Int(20)) { name = name };
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class WWW
	{
		public string error;
		public float progress;
		readonly string url;
		readonly byte[] bytes;

		/// <summary>Loads the bytes of an http, https or file URL before it returns.</summary>
		public WWW(string url)
		{
			this.url = url;
			try
			{
				Uri uri = new Uri(url);
				if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
				else using (var http = new System.Net.Http.HttpClient()) bytes = http.GetByteArrayAsync(uri).Result;
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
			}
			progress = 1;
		}

		public string data { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return Texture2D.FromPng(bytes, url); } }
	}

	public static class PlayerPrefs
	{
		/// <summary>Stand-in's own: kept for the run, in key order.</summary>
		public static readonly SortedDictionary<string, string> all = new SortedDictionary<string, string>(StringComparer.Ordinal);

		public static bool HasKey(string key) { return all.ContainsKey(key); }
		public static string GetString(string key) { return all.TryGetValue(key, out string value) ? value : ""; }
		public static void SetString(string key, string value) { all[key] = value; }
		public static void DeleteAll() { all.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
		}
	}

	/// <summary>The player sets what is held in each frame.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool mouseHeld;
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Application
	{
		/// <summary>Stand-in's own: the player stops once Quit was called.</summary>
		public static bool quitRequested;

		public static void Quit() { quitRequested = true; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x; this.y = y; this.z = z; this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>Degrees about z, then x, then y, as Unity turns them.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			float h = Mathf.Deg2Rad / 2;
			float cx = (float)Math.Cos(euler.x * h), sx = (float)Math.Sin(euler.x * h);
			float cy = (float)Math.Cos(euler.y * h), sy = (float)Math.Sin(euler.y * h);
			float cz = (float)Math.Cos(euler.z * h), sz = (float)Math.Sin(euler.z * h);
			return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz, cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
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
	}
}
