// Stand-in for the Unity engine's player loop: the one class holding what only a host does (frames, input, scene builders, prefabs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingScene;
		static bool loading;

		/// <summary>What the player touches and holds for the coming frame.</summary>
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		public static Vector3 acceleration;
		/// <summary>Every logged line, and the frame's GUI labels.</summary>
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> labels = new List<string>();
		public static string scene { get; private set; }
		/// <summary>True when the last frame ended by loading a scene, whose scripts start on the next.</summary>
		public static bool loaded { get; private set; }

		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); invokes.Clear(); toDestroy.Clear();
			prefabs.Clear(); builders.Clear(); touches.Clear(); keys.Clear(); lastKeys.Clear();
			log.Clear(); labels.Clear();
			pendingScene = scene = null;
			acceleration = Vector3.zero;
			Time.time = 0;
			Time.timeScale = 1;
			Physics.reset();
			PlayerPrefs.DeleteAll();
		}

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		/// <summary>Keeps the hierarchy out of every scene, for Resources.Load.</summary>
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true))
			{
				objects.Remove(t.gameObject);
				behaviours.RemoveAll(b => b.gameObject == t.gameObject);
			}
			prefabs[path] = prefab;
		}

		public static IEnumerable<GameObject> live() { return objects.Where(o => !o.destroyed && o.activeInHierarchy).ToList(); }
		internal static IEnumerable<Collider> colliders() { return live().SelectMany(o => o.components.OfType<Collider>()); }

		public static void Frame()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			each(start);
			if (Time.timeScale > 0)
			{
				// In this stub, FixedUpdate and the physics step run once per frame whenever time
				// is running, because deltaTime is always the fixed step times timeScale. Unity
				// runs them as many times as the elapsed time needs, which can be zero or several
				// per frame.
				each(b => send(b, "FixedUpdate"));
				Physics.step();
			}
			each(b => { start(b); send(b, "Update"); });
			foreach (Call c in invokes.ToList().Where(c => c.due <= Time.time))
			{
				if (c.repeat > 0) c.due += c.repeat; else invokes.Remove(c);
				if (c.target.destroyed) invokes.Remove(c); else send(c.target, c.method);
			}
			labels.Clear();
			// OnGUI is sent once per frame here, while Unity sends it once for each GUI event,
			// which can happen several times in a frame.
			each(b => send(b, "OnGUI"));
			foreach (Object o in toDestroy.ToList()) destroy(o);
			toDestroy.Clear();
			loaded = pendingScene != null;
			if (loaded) load(pendingScene);
			lastKeys = new HashSet<KeyCode>(keys);
		}

		static void load(string name)
		{
			pendingScene = null;
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) destroy(o);
			scene = name;
			loading = true;
			try { builders[name](); }
			finally { loading = false; }
			foreach (MonoBehaviour b in behaviours.ToList())
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) enable(b);
		}

		static void each(Action<MonoBehaviour> action)
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				if (!b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy) action(b);
		}

		static void start(MonoBehaviour b)
		{
			if (b.started) return;
			b.started = true;
			send(b, "Start");
		}

		static void enable(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; send(b, "Awake"); }
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) send(b, "OnEnable");
		}

		/// <summary>Awake (first time) and OnEnable for each behaviour of a hierarchy that just became active.</summary>
		internal static void activate(GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (go.activeInHierarchy) enable(b);
			foreach (Transform child in go.transform.children.ToList()) activate(child.gameObject);
		}

		internal static void activate(MonoBehaviour added)
		{
			if (!loading && added.gameObject.activeInHierarchy) enable(added);
		}

		/// <summary>
		/// This removes objects without sending OnDisable or OnDestroy, which Unity sends to a
		/// destroyed behaviour that was active.
		/// </summary>
		static void destroy(Object o)
		{
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) destroy(child.gameObject);
				foreach (Component c in g.components.ToList()) destroy(c);
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour b) behaviours.Remove(b);
			}
			o.destroyed = true;
		}

		internal static void send(GameObject g, string message, object argument)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) send(b, message, argument);
		}

		/// <summary>Calls a message by name, private methods included; an exception is logged, as in Unity.</summary>
		internal static void send(MonoBehaviour b, string message, params object[] args)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				methods[(type, message)] = m;
			}
			try { m?.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}
	}
}
