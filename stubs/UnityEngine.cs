// Stand-in for the Unity engine (UnityEngine), not the engine: only the types and members that the
// game's scripts use, with the behaviour they rely on. Nothing is drawn; textures are blank
// placeholders. Engine.cs drives it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		/// <summary>
		/// Copies the whole hierarchy with its components; a copied component's fields that referred
		/// into the original point at the copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = source.Clone(null, copies);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object made in copies.Values)
			{
				for (System.Type type = made.GetType(); made is MonoBehaviour && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					foreach (var field in type.GetFields(Engine.Members | System.Reflection.BindingFlags.DeclaredOnly))
					{
						Object value = field.GetValue(made) as Object;
						if (!ReferenceEquals(value, null) && copies.ContainsKey(value))
						{
							field.SetValue(made, copies[value]);
						}
					}
				}
			}
			foreach (Object made in copies.Values)
			{
				if (made is Component && !(made is Transform))
				{
					Engine.Added((Component)made);
				}
			}
			return copies[original];
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
			{
				// Only a GameObject can be passed here: a component fails the cast and throws,
				// unlike Unity, where Destroy on a component removes just that component.
				Engine.destroys.Add(new KeyValuePair<GameObject, double>((GameObject)obj, Engine.Now + t));
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.Root.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal bool active = true;
		internal bool inScene = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal GameObject Root { get { return transform.parent == null ? this : transform.parent.gameObject.Root; } }
		internal bool InScene { get { return Root.inScene; } }

		/// <summary>
		/// Only the flag changes in this stub: no OnEnable or OnDisable is called and a skipped
		/// Awake never runs, unlike Unity, which calls them when the object becomes active or
		/// inactive.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.go = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		/// <summary>
		/// Inactive children are searched too, unlike Unity, whose GetComponentsInChildren without
		/// an argument skips inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					found.Add((T)component);
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Collect(found);
			}
		}

		/// <summary>
		/// Calls the method, whatever its access, on each component that has it.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
			{
				// A component without the method is passed over silently, even when no component
				// has it, unlike Unity, whose SendMessage by default logs an error when nothing
				// receives it.
				Engine.Call(component, methodName, value);
			}
		}

		/// <summary>
		/// Finds an active scene object by name; "7/Locked" names a child Locked under a parent 7.
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.objects)
			{
				if (go.InScene && go.activeInHierarchy && go.Named(path, path.Length - 1))
				{
					return go;
				}
			}
			return null;
		}

		bool Named(string[] path, int i)
		{
			if (name != path[i])
			{
				return false;
			}
			return i == 0 || (transform.parent != null && transform.parent.gameObject.Named(path, i - 1));
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => go.InScene && go.activeInHierarchy && go.tag == tag).ToArray();
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach (Component component in components)
			{
				if (!(component is Transform))
				{
					Component made = (Component)component.Copy();
					made.go = copy;
					copy.components.Add(made);
					copies[component] = made;
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Clone(copy.transform, copies);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Collider collider { get { return go.collider; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent
		{
			get { return up; }
			set
			{
				if (up != null)
				{
					up.children.Remove(this);
				}
				up = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		/// <summary>
		/// Only a direct child with exactly this name matches; Unity's Transform.Find also takes a
		/// path such as "a/b" down to grandchildren.
		/// </summary>
		public Transform Find(string childName) { return children.Find(child => child.name == childName); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(System.Collections.IEnumerator routine) { Engine.StartRoutine(this, routine, null); }

		public void StartCoroutine(string methodName) { Engine.StartRoutine(this, (System.Collections.IEnumerator)Engine.Call(this, methodName, null), methodName); }

		/// <summary>
		/// Finds the coroutine by name; as in the engine, a value needs a method that takes one.
		/// </summary>
		public void StartCoroutine(string methodName, object value)
		{
			Engine.StartRoutine(this, (System.Collections.IEnumerator)Engine.Call(this, methodName, value, true), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Engine.Routine routine in Engine.routines.FindAll(r => r.owner == this && r.name == methodName))
			{
				routine.stopped = true;
				Engine.routines.Remove(routine);
			}
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Routine { owner = this, name = methodName, due = Engine.Now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			foreach (Engine.Routine invoke in Engine.invokes.FindAll(i => i.owner == this && i.name == methodName))
			{
				invoke.stopped = true;
				Engine.invokes.Remove(invoke);
			}
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		Material own;

		/// <summary>
		/// A copy of sharedMaterial made on first use, as the engine does.
		/// </summary>
		public Material material
		{
			get
			{
				if (own == null)
				{
					own = new Material(sharedMaterial);
				}
				return own;
			}
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Material() { }
		public Material(Material source) { mainTexture = source.mainTexture; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored and no pixels exist, unlike Unity, which makes a texture of
		/// that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true from here on in this stub; in Unity it turns false when the clip
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Light : Component
	{
		public Color color;
	}

	public class Camera : Component { }

	public class TextMesh : Component
	{
		public string text;
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * System.Math.Clamp(t, 0f, 1f); }
	}

	/// <summary>
	/// Holds the Euler angles alone.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }

		public override string ToString() { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)System.Math.Round(f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Diagnostics.Debug.WriteLine(message); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Always LinuxPlayer here, unlike Unity, which reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static Color ambientLight;
	}

	public static class Resources
	{
		/// <summary>
		/// A path that was never registered throws KeyNotFoundException here, unlike Unity, which
		/// returns null.
		/// </summary>
		public static Object Load(string path) { return Engine.resources[path]; }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { values.Clear(); }
	}
}
