// The engine stand-in's world and frame loop: the part of the engine that runs the scripts.
// One world per process. The host builds levels and prefabs through it, steps frames and feeds
// input; each frame is one fixed step of 0.02 s of simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour owner; public string method; public float due, rate; }

		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		internal static int frame, pendingLevel = -1;
		static GameObject mouseTarget;

		/// <summary>Every object of the running scene, in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects => sceneObjects.Where(g => !g.destroyed).ToList();

		/// <summary>Empties the world: no objects, time 0, no input.</summary>
		public static void Reset()
		{
			sceneObjects.Clear(); pendingDestroy.Clear(); invokes.Clear(); coroutines.Clear();
			resources.Clear(); levels.Clear();
			Physics.Reset(); Input.Reset();
			Time.time = 0; frame = 0; pendingLevel = -1; mouseTarget = null;
			Random.rng = new System.Random(1);
		}

		public static void RegisterLevel(int level, Action build) => levels[level] = build;

		/// <summary>Takes a built object out of the scene and keeps it as a prefab under a Resources path.</summary>
		public static void RegisterResource(string path, GameObject prefab) => resources[path] = MakePrefab(prefab);

		/// <summary>Takes a built object out of the scene: never updated, never found, only cloned.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (GameObject g in Tree(go)) { g.isPrefab = true; sceneObjects.Remove(g); }
			return go;
		}

		/// <summary>Destroys the scene, builds the level and runs Awake once it is whole.</summary>
		public static void LoadLevel(int level)
		{
			pendingLevel = -1;
			foreach (GameObject g in sceneObjects.ToList())
				if (g.transform.parent == null && !g.destroyed) DestroyTree(g);
			sceneObjects.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroy.Clear();
			Physics.Reset(); mouseTarget = null;
			Application.loadedLevel = level;
			building = true;
			try { levels[level](); } finally { building = false; }
			foreach (GameObject g in sceneObjects.ToList())
				if (g.transform.parent == null) Awaken(g);
		}

		/// <summary>One frame: Start, FixedUpdate, physics, touches, Update, invokes and coroutines, LateUpdate, destroys, level load.</summary>
		public static void Step()
		{
			frame++;
			Time.time += Time.fixedDeltaTime;
			RunStarts();
			Broadcast("FixedUpdate");
			Physics.Step();
			Touches();
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate");
			ProcessDestroys();
			if (pendingLevel >= 0) LoadLevel(pendingLevel);
			Input.EndFrame();
		}

		/// <summary>Sends a message with one argument to every script of the scene.</summary>
		public static void SendToAll(string method, object value)
		{
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, method, value);
		}

		/// <summary>Where an object stands on the screen of the main camera.</summary>
		public static Vector2 ScreenPoint(GameObject g) => Camera.main.WorldToScreenPoint(g.transform.position);

		public static string PathOf(GameObject g)
		{
			string path = g.name;
			for (Transform t = g.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
			return path;
		}

		/// <summary>The first object whose path ends with the given A/B segments; inactive ones only when asked.</summary>
		public static GameObject Find(string path, bool includeInactive)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in sceneObjects)
			{
				if (g.destroyed || !(includeInactive || g.activeInHierarchy)) continue;
				Transform t = g.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) { i--; t = t.parent; }
				if (i < 0) return g;
			}
			return null;
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			var list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform c in list[i].transform.children) list.Add(c.gameObject);
			return list;
		}

		internal static void Awaken(GameObject root)
		{
			foreach (GameObject g in Tree(root))
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray()) AwakeComponent(c);
		}

		internal static void AwakeComponent(Component c)
		{
			if (c is AudioSource a && a.playOnAwake && a.clip != null) a.Play();
			if (!(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb._enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methodCache[(type, name)] = m;
		}

		/// <summary>Calls a script's method by name, private or not; an exception is printed and the frame goes on.</summary>
		internal static bool Call(MonoBehaviour mb, string method, object value = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), method);
			if (m == null) return false;
			try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { PrintError(e.InnerException); }
			return true;
		}

		internal static void PrintError(Exception e)
		{
			string where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message + " " + where);
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in sceneObjects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour mb && mb.awoken && mb._enabled) list.Add(mb);
			return list;
		}

		static bool Live(MonoBehaviour mb) => mb && mb._enabled && mb.gameObject.activeInHierarchy;

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
		}

		static void Broadcast(string method)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb)) Call(mb, method);
		}

		static void Touches()
		{
			if (!(Input.current is Touch t)) return;
			if (t.phase == TouchPhase.Began)
			{
				mouseTarget = Raycast(t.position);
				if (mouseTarget) SendMouse(mouseTarget, "OnMouseDown");
			}
			else if (t.phase == TouchPhase.Ended && mouseTarget)
			{
				GameObject target = mouseTarget;
				mouseTarget = null;
				// Only OnMouseUp is sent on release. Unity also sends OnMouseUpAsButton when the
				// touch ends over the same collider it went down on.
				SendMouse(target, "OnMouseUp");
			}
		}

		static void SendMouse(GameObject g, string method)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && Live(mb)) Call(mb, method);
		}

		/// <summary>The nearest enabled collider under a screen point, seen through the main camera.</summary>
		static GameObject Raycast(Vector2 screen)
		{
			Camera cam = Camera.main;
			if (!cam) return null;
			Vector3 p = cam.ScreenToWorldPoint(screen);
			Collider best = null;
			foreach (Collider c in Physics.Colliders())
			{
				Bounds b = c.bounds;
				if (p.x < b.min.x || p.x > b.max.x || p.y < b.min.y || p.y > b.max.y || b.center.z <= cam.transform.position.z) continue;
				// Here the nearest collider is the one with the smallest bounds centre z, tested
				// as a box seen straight along z. Unity casts a ray and takes the first collider
				// surface it hits.
				if (best == null || b.center.z < best.bounds.center.z) best = c;
			}
			return best ? best.gameObject : null;
		}

		static void RunInvokes()
		{
			foreach (Pending p in invokes.OrderBy(x => x.due).ToList())
			{
				while (invokes.Contains(p) && p.due <= Time.time + 1e-4f)
				{
					if (!p.owner) { invokes.Remove(p); break; }
					if (p.rate < 0) invokes.Remove(p);
					else p.due += Math.Max(p.rate, 0.001f);
					// A method the script lacks is skipped without a message here, because Call
					// just returns false. Unity logs that the invoked method couldn't be called.
					Call(p.owner, p.method);
				}
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			// An inactive owner gets null back with no message. Unity logs an error that the
			// coroutine couldn't be started because the object is inactive.
			if (!owner.gameObject.activeInHierarchy) return null;
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { PrintError(e); more = false; }
			c.waitFor = null;
			c.resumeFrame = frame + 1;
			c.resumeTime = 0;
			if (!more) { c.done = true; coroutines.Remove(c); return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
			else if (y is Coroutine inner) c.waitFor = inner;
			else if (y is IEnumerator e) c.waitFor = StartRoutine(c.owner, e, null);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if ((c.waitFor != null && !c.waitFor.done) || frame < c.resumeFrame || Time.time + 1e-4f < c.resumeTime) continue;
				Advance(c);
			}
		}

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				var list = pendingDestroy.ToList();
				pendingDestroy.Clear();
				foreach (Object o in list)
				{
					if (o.destroyed) continue;
					if (o is GameObject g) DestroyTree(g);
					else if (o is Component c) DestroyComponent(c);
				}
			}
		}

		static void DestroyTree(GameObject root)
		{
			List<GameObject> tree = Tree(root);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				sceneObjects.Remove(g);
			}
			root.transform.SetParentRaw(null);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}
	}
}
