// Stand-in for the Unity engine, not the engine itself: the host's side (scenes, resources, the frame loop, messages, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the host program registers and drives: scenes by build index, resources, frames.</summary>
	public static class Host
	{
		public const float FixedStep = 0.02f;

		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<GameObject> fresh = new List<GameObject>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<Component> pendingStart = new List<Component>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<string> scenes = new List<string>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static string pendingLevel;

		public static int frameCount { get; private set; }
		public static bool quit { get; internal set; }
		public static IEnumerable<GameObject> objects { get { return live.Where(g => !g.destroyed).ToList(); } }

		class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public int frame;
			public float until;
			public bool stopped;
		}

		/// <summary>Scenes get build indexes in the order they are added.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add(name);
			sceneBuilders[name] = build;
		}

		public static void AddResource(string name, Func<Object> build) { resources[name] = build; }

		/// <summary>A fresh object from the registered builder, not live and not part of any scene being built.</summary>
		internal static Object Load(string name)
		{
			if (!resources.TryGetValue(name, out var build)) return null;
			int before = fresh.Count;
			Object made = build();
			fresh.RemoveRange(before, fresh.Count - before);
			return made;
		}

		/// <summary>
		/// Clears every object, timer and service for a new run; scenes and resources stay. The saves
		/// are read from savesFile and kept there, or start empty in memory without one.
		/// </summary>
		public static void Reset(string savesFile = null)
		{
			foreach (var g in live) g.destroyed = true;
			live.Clear(); fresh.Clear(); kept.Clear(); pendingStart.Clear(); pendingDestroy.Clear(); routines.Clear();
			pendingLevel = null;
			frameCount = 0;
			quit = false;
			PlayerPrefs.Open(savesFile);
			// The random generator is reseeded with a fixed seed on every Reset, so each run draws
			// the same numbers. Unity seeds its generator differently on each launch.
			Random.generator = new System.Random(1);
			UnityEngine.Advertisements.Advertisement.Reset();
			Physics2D.contacts.Clear();
			Input.mousePosition = Vector3.zero;
		}

		public static void LoadScene(string name)
		{
			foreach (var g in live.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList()) Remove(g);
			fresh.Clear();
			sceneBuilders[name]();
			GoLive(fresh.ToList());
			foreach (var c in AllComponents()) Send(c, "OnLevelWasLoaded", scenes.IndexOf(name));
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		/// <summary>One fixed step: Starts, input, FixedUpdate, physics, animators, coroutines, Destroys, a pending LoadLevel.</summary>
		public static void Frame(Action input = null)
		{
			frameCount++;
			var starting = pendingStart.ToList();
			pendingStart.Clear();
			foreach (var c in starting) if (!c.IsDead) Send(c, "Start");
			try
			{
				input?.Invoke();
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception: " + e);
			}
			// Only FixedUpdate is sent each step. Update and LateUpdate are never called here,
			// while Unity calls them every rendered frame.
			foreach (var c in AllComponents()) if (c is MonoBehaviour m && m.enabled) Send(c, "FixedUpdate");
			Physics2D.Step(FixedStep);
			foreach (var a in AllComponents().OfType<Animator>()) if (a.enabled) a.Step(FixedStep);
			foreach (var r in routines.ToList())
			{
				if (r.stopped || r.owner.IsDead) { routines.Remove(r); continue; }
				if (r.frame <= frameCount && Time.time >= r.until - 0.0001f && !Advance(r)) routines.Remove(r);
			}
			foreach (var o in pendingDestroy.ToList()) Remove(o);
			pendingDestroy.Clear();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FixedStep);
			for (int i = 0; i < frames && !quit; i++) Frame();
		}

		/// <summary>The object and all below it, parents first.</summary>
		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (var c in g.transform.children.ToList())
				foreach (var d in Tree(c.gameObject)) yield return d;
		}

		public static string PathOf(GameObject g)
		{
			return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;
		}

		public static bool PathEndsWith(GameObject g, string path)
		{
			return PathOf(g) == path || PathOf(g).EndsWith("/" + path);
		}

		static List<Component> AllComponents() { return live.Where(g => !g.destroyed).SelectMany(g => g.components).Where(c => !c.destroyed).ToList(); }

		static void GoLive(List<GameObject> objects)
		{
			foreach (var g in objects) { g.live = true; live.Add(g); }
			foreach (var g in objects)
				foreach (var c in g.components.ToList()) Wake(c);
		}

		internal static void Wake(Component c)
		{
			Send(c, "Awake");
			pendingStart.Add(c);
		}

		internal static Object Instantiate(Object original)
		{
			GameObject g = original as GameObject;
			if (g != null && !g.live) GoLive(Tree(g).ToList());
			return original;
		}

		internal static void Destroy(Object o)
		{
			if (!ReferenceEquals(o, null) && !pendingDestroy.Contains(o)) pendingDestroy.Add(o);
		}

		static void Remove(Object o)
		{
			if (o is GameObject g)
			{
				g.transform.SetParent(null, false);
				foreach (var d in Tree(g).ToList()) { d.destroyed = true; live.Remove(d); kept.Remove(d); }
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Calls a message method found by name, private and inherited ones too, with or without its parameter.</summary>
		internal static object Send(Component c, string message, object arg = null)
		{
			MethodInfo m = Method(c.GetType(), message);
			if (m == null) return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in " + c.GetType().Name + "." + message + ": " + e.InnerException);
				return null;
			}
		}

		static MethodInfo Method(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out var found)) return found;
			MethodInfo m = null;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return messages[(type, name)] = m;
		}

		internal static void StartCoroutine(MonoBehaviour owner, string name, object arg)
		{
			var body = Send(owner, name, arg) as IEnumerator;
			if (body == null) return;
			var r = new Routine { owner = owner, name = name, body = body };
			if (Advance(r)) routines.Add(r);
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			foreach (var r in routines.Where(r => r.owner == owner && r.name == name)) r.stopped = true;
		}

		/// <summary>Runs to the next yield: null or 0 waits a frame, WaitForSeconds simulated time, WaitForFixedUpdate the next step.</summary>
		static bool Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception in " + r.owner.GetType().Name + "." + r.name + ": " + e);
				return false;
			}
			r.frame = frameCount + 1;
			r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}
	}
}
