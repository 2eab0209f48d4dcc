// The stand-in engine's driver, not an engine API: the host registers its scene builders and
// assets, runs frames at a fixed step (messages, invokes, coroutines, tweens, pending destroys and
// level loads, in the engine's order) and resets everything between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const int FramesPerSecond = 50;
		public const float Step = 1f / FramesPerSecond;
		internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		const double Early = 1e-6;

		/// <summary>
		/// The host's builders, by level name; Application.LoadLevel calls the one of its level.
		/// </summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>
		/// Every exception a message, invoke or coroutine threw, as printed.
		/// </summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator it;
			public double due;
			public float rate;
			public bool stopped;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Routine> invokes = new List<Routine>();
		internal static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		static long frame;

		internal static double Now { get { return frame / (double)FramesPerSecond; } }

		/// <summary>
		/// Keeps the object out of the scene, as a prefab or asset: Find does not see it and it gets no
		/// messages. With a path, Resources.Load returns it.
		/// </summary>
		public static GameObject Asset(GameObject go, string path)
		{
			go.inScene = false;
			if (path != null)
			{
				resources[path] = go;
			}
			return go;
		}

		/// <summary>
		/// Runs the frames of this many seconds, at least one.
		/// </summary>
		public static void Run(float seconds)
		{
			for (int i = Math.Max(1, (int)Math.Round(seconds / Step)); i > 0; i--)
			{
				frame++;
				Time.time = (float)Now;
				Time.deltaTime = Step;
				foreach (MonoBehaviour behaviour in Behaviours(false))
				{
					behaviour.started = true;
					IEnumerator start = Call(behaviour, "Start", null) as IEnumerator;
					if (start != null)
					{
						StartRoutine(behaviour, start, "Start");
					}
				}
				Send("Update");
				foreach (Routine invoke in invokes.ToArray())
				{
					if (!invoke.stopped && Now >= invoke.due - Early)
					{
						invoke.due += invoke.rate;
						Call(invoke.owner, invoke.name, null);
					}
				}
				foreach (Routine routine in routines.ToArray())
				{
					if (Now >= routine.due - Early)
					{
						Resume(routine);
					}
				}
				Holoville.HOTween.HOTween.Update(Step);
				Send("LateUpdate");
				foreach (KeyValuePair<GameObject, double> destroy in destroys.ToArray())
				{
					if (Now >= destroy.Value - Early)
					{
						destroys.Remove(destroy);
						DestroyNow(destroy.Key);
					}
				}
				if (pendingLevel != null)
				{
					Load();
				}
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				DestroyNow(go.Root);
			}
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			resources.Clear();
			Scenes.Clear();
			Errors.Clear();
			Holoville.HOTween.HOTween.tweens.Clear();
			pendingLevel = null;
			frame = 0;
			Time.time = 0f;
			Time.timeScale = 1f;
			Application.loadedLevelName = string.Empty;
			RenderSettings.fogColor = RenderSettings.ambientLight = new Color();
		}

		static void Load()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && go.inScene && !go.kept)
				{
					DestroyNow(go);
				}
			}
			Application.loadedLevelName = level;
			if (Scenes.ContainsKey(level))
			{
				Scenes[level]();
			}
			else
			{
				Report(new InvalidOperationException("Level '" + level + "' is not in the build"));
			}
		}

		static List<MonoBehaviour> Behaviours(bool started)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				if (go.InScene && go.activeInHierarchy)
				{
					foreach (Component component in go.components)
					{
						if (component is MonoBehaviour && ((MonoBehaviour)component).started == started)
						{
							found.Add((MonoBehaviour)component);
						}
					}
				}
			}
			return found;
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours(true))
			{
				if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
				{
					Call(behaviour, message, null);
				}
			}
		}

		/// <summary>
		/// Awake and OnEnable for a component added to an active scene object.
		/// </summary>
		internal static void Added(Component component)
		{
			if (component.gameObject.InScene && component.gameObject.activeInHierarchy)
			{
				Call(component, "Awake", null);
				Call(component, "OnEnable", null);
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			foreach (Component component in go.components)
			{
				if (component is MonoBehaviour && go.InScene)
				{
					if (go.activeInHierarchy)
					{
						Call(component, "OnDisable", null);
					}
					Call(component, "OnDestroy", null);
				}
				component.destroyed = true;
			}
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
			routines.RemoveAll(routine => routine.owner.gameObject == go);
			invokes.RemoveAll(invoke => invoke.owner.gameObject == go);
		}

		/// <summary>
		/// Calls the method, whatever its access, passing the value only where it takes one, unless
		/// the value is required; an exception is printed and ends that call.
		/// </summary>
		internal static object Call(object target, string name, object value, bool valueRequired = false)
		{
			string key = target.GetType().FullName + "." + name;
			if (!methods.ContainsKey(key))
			{
				methods[key] = target.GetType().GetMethod(name, Members);
			}
			MethodInfo method = methods[key];
			if (method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 && !valueRequired ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
			catch (TargetParameterCountException e)
			{
				Report(e);
				return null;
			}
		}

		/// <summary>
		/// Runs the coroutine to its first yield at once.
		/// </summary>
		internal static void StartRoutine(MonoBehaviour owner, IEnumerator it, string name)
		{
			if (it != null)
			{
				Routine routine = new Routine { owner = owner, name = name, it = it };
				routines.Add(routine);
				Resume(routine);
			}
		}

		static void Resume(Routine routine)
		{
			bool more = false;
			try
			{
				more = !routine.stopped && routine.it.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
			}
			if (!more || routine.stopped)
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.it.Current as WaitForSeconds;
			routine.due = Now + (wait != null ? wait.seconds : Step / 2);
		}

		static void Report(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}
	}
}
