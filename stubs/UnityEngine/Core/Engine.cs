// Stand-in for the engine's player loop (no engine here): lifecycle messages, coroutines, Invoke, Destroy and scene loads on a host-driven clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static List<string> Log = new List<string>();
		public static bool EchoLog;
		public static bool QuitRequested;
		// The GUILayout labels of the last frame's OnGUI calls.
		public static List<string> GuiLabels = new List<string>();

		public static void RegisterScene(string name, Action build) { Engine.scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void Frame(float dt = 1f / 30f) { Engine.Frame(dt); }
		public static void RunFrames(int n, float dt = 1f / 30f) { for (int i = 0; i < n; i++) Engine.Frame(dt); }
		public static void RunSeconds(float seconds, float dt = 1f / 30f) { RunFrames((int)Math.Ceiling(seconds / dt - 1e-4), dt); }
		// A key pressed for one frame and released, as the phone delivers its back key.
		public static void PressKey(KeyCode k) { Input.SetKey(k, true); Frame(); Input.SetKey(k, false); }
		public static GameObject CreatePrefab(string name) { var go = new GameObject(name); go.prefab = true; return go; }
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			Engine.objects.Clear(); Engine.comps.Clear(); Engine.scenes.Clear(); Engine.routines.Clear(); Engine.invokes.Clear();
			Engine.destroyQueue.Clear(); Engine.loads.Clear(); Engine.pending.Clear(); Engine.defer = 0;
			Time.ResetClock();
			Input.ResetInput();
			Log.Clear();
			GuiLabels.Clear();
			QuitRequested = false;
			PlayerPrefs.Load();
		}
	}

	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> comps = new List<Component>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static List<Component> pending = new List<Component>();
		internal static int defer, order;
		internal static int NextOrder() { return ++order; }

		internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

		// --- messages ---
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			var key = (type, name, hasArg);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
			{
				var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length == (hasArg ? 1 : 0) ? 0 : 1);
				found = ms.FirstOrDefault();
			}
			return methods[key] = found;
		}
		internal static void Call(Component c, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
			try
			{
				object r = m.Invoke(c, ps.Length == 0 ? null : new[] { arg });
				if (r is IEnumerator && c is MonoBehaviour) StartRoutine((MonoBehaviour)c, (IEnumerator)r, null);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
		internal static void Message(Component c, string name, object arg = null)
		{
			if (c is Transform) return;
			MethodInfo m = FindMethod(c.GetType(), name, arg != null);
			if (m != null) Call(c, m, arg);
		}

		// --- activation ---
		static bool Live(Component c) { return !c.destroyed && !c.dying && !c.go.dying && c.go.activeInHierarchy && !c.go.IsPrefab; }
		internal static void Added(Component c) { comps.Add(c); Sync(c); }
		internal static void Sync(Component c)
		{
			if (defer > 0) { pending.Add(c); return; }
			if (c.destroyed) return;
			if (Live(c) && !c.awoken) { c.awoken = true; Message(c, "Awake"); }
			bool live = Live(c), want = live && c.EnabledState;
			if (want && !c.enableCalled) { c.enableCalled = true; Message(c, "OnEnable"); }
			else if (!want && c.enableCalled) { c.enableCalled = false; Message(c, "OnDisable"); }
			if (!live && c is MonoBehaviour) StopRoutines((MonoBehaviour)c, r => true);
		}
		internal static void SyncTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Sync(c);
			foreach (Transform t in go.transform.children.ToArray()) SyncTree(t.gameObject);
		}
		internal static void EndDefer()
		{
			if (--defer > 0) return;
			var list = pending.Distinct().OrderBy(c => c.order).ToList();
			pending.Clear();
			foreach (Component c in list) Sync(c);
		}

		// --- destruction ---
		internal static void DestroyNow(Object o)
		{
			if (o == null || o.dying) return;
			if (o is GameObject)
			{
				var go = (GameObject)o;
				var tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree) g.dying = true;
				foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) Sync(c);
				foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) if (c.awoken) Message(c, "OnDestroy");
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (GameObject g in tree) { Gone(g.components); objects.Remove(g); g.destroyed = true; }
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + ((Transform)o).name + "'.");
			else if (o is Component)
			{
				var c = (Component)o;
				c.dying = true;
				Sync(c);
				if (c.awoken) Message(c, "OnDestroy");
				c.go.components.Remove(c);
				Gone(new List<Component> { c });
			}
			else o.destroyed = true;
		}
		static void Collect(GameObject go, List<GameObject> into) { into.Add(go); foreach (Transform t in go.transform.children) Collect(t.gameObject, into); }
		static void Gone(List<Component> list)
		{
			foreach (Component c in list)
			{
				comps.Remove(c); c.destroyed = true;
				if (c is MonoBehaviour) { var mb = (MonoBehaviour)c; StopRoutines(mb, r => true); invokes.RemoveAll(i => i.owner == (object)mb); }
			}
		}

		// --- coroutines ---
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (owner.destroyed || owner.dying || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, method = method };
			routines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in routines.ToArray()) if (co.owner == (object)owner && which(co)) { co.done = true; routines.Remove(co); }
		}
		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (co.done) return;
			if (!more)
			{
				co.done = true;
				routines.Remove(co);
				foreach (Coroutine w in co.waiters) if (!w.done && w.wait == co) Step(w);
				return;
			}
			object y = co.routine.Current;
			co.wait = y;
			co.frame = Time.frameCount;
			if (y is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is IEnumerator)
			{
				var child = new Coroutine { owner = co.owner, routine = (IEnumerator)y };
				child.waiters.Add(co);
				co.wait = child;
				routines.Add(child);
				Step(child);
			}
			else if (y is Coroutine && !((Coroutine)y).done) ((Coroutine)y).waiters.Add(co);
		}
		enum Phase { Update, End }
		static bool Ready(Coroutine co, Phase p)
		{
			object y = co.wait;
			if (y is WaitForEndOfFrame) return p == Phase.End;
			if (p != Phase.Update || Time.frameCount <= co.frame) return false;
			if (y is WaitForSeconds) return Time.time >= co.until;
			if (y is Coroutine) return ((Coroutine)y).done;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			return true;
		}
		static void RunRoutines(Phase p)
		{
			foreach (Coroutine co in routines.ToArray()) if (!co.done && Ready(co, p)) Step(co);
		}

		// --- scenes ---
		internal static AsyncOperation RequestLoad(string name, int index, bool additive)
		{
			if (name == null)
			{
				if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene with build index " + index + " couldn't be loaded."); return new AsyncOperation { isDone = true }; }
				name = scenes[index].Key;
			}
			var op = new AsyncOperation { scene = name, additive = additive };
			loads.Add(op);
			return op;
		}
		static void DoLoads()
		{
			while (loads.Count > 0)
			{
				AsyncOperation op = loads[0];
				loads.RemoveAt(0);
				// A name with no registered scene gives index -1, so a single load still destroys
				// the old scene's root objects and then builds nothing, whereas Unity logs that
				// the scene can't be loaded and keeps the current one.
				int index = scenes.FindIndex(s => s.Key == op.scene);
				if (!op.additive)
				{
					foreach (GameObject go in objects.ToArray())
						if (!go.destroyed && go.transform.parent == null && !go.keep && !go.prefab) DestroyNow(go);
					Time.levelLoadTime = Time.time;
				}
				defer++;
				try { if (index >= 0) scenes[index].Value(); }
				finally { EndDefer(); }
				op.isDone = true;
			}
		}

		// --- the frame ---
		static void EachLive(Action<Component> a, bool needStart)
		{
			foreach (Component c in comps.ToArray())
				if (c.enableCalled && !c.destroyed && (c.started || !needStart)) a(c);
		}
		internal static void Frame(float dt)
		{
			Time.Advance(dt);
			DoLoads();
			EachLive(c => { if (!c.started) { c.started = true; Message(c, "Start"); } }, false);
			// Fixed steps catch up to the whole frame's time with no limit, so one long dt runs
			// many FixedUpdate passes, whereas Unity caps how far a single frame can advance at
			// Time.maximumDeltaTime.
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixed = true;
				EachLive(c => Message(c, "FixedUpdate"), true);
				Time.inFixed = false;
			}
			EachLive(c => Message(c, "Update"), true);
			RunRoutines(Phase.Update);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || inv.due > Time.time) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat; else invokes.Remove(inv);
				MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else Call(inv.owner, m, null);
			}
			EachLive(c => Message(c, "LateUpdate"), true);
			EngineHost.GuiLabels.Clear();
			// OnGUI runs once a frame here, whereas Unity calls it several times a frame, for the
			// layout and repaint events and once for each input event.
			EachLive(c => Message(c, "OnGUI"), true);
			RunRoutines(Phase.End);
			var due = destroyQueue.FindAll(d => d.Value <= Time.time);
			destroyQueue.RemoveAll(d => d.Value <= Time.time);
			foreach (var d in due) DestroyNow(d.Key);
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal object wait;
		internal int frame;
		internal float until;
		internal List<Coroutine> waiters = new List<Coroutine>();
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal bool additive;
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		static float scaled, unscaled, delta;
		internal static bool inFixed;
		internal static float levelLoadTime;
		public static float fixedTime { get; internal set; }
		public static float time { get { return inFixed ? fixedTime : scaled; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : delta; } }
		public static float unscaledTime { get { return unscaled; } }
		/// <summary>
		/// This follows the host-driven clock and moves only when a frame is run, whereas in Unity
		/// it is wall-clock time since startup.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaled; } }
		public static float timeSinceLevelLoad { get { return scaled - levelLoadTime; } }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; private set; }
		/// <summary>
		/// Here deltaTime is the given dt times timeScale with no upper bound, whereas Unity clamps
		/// deltaTime at Time.maximumDeltaTime.
		/// </summary>
		internal static void Advance(float dt) { frameCount++; unscaled += dt; delta = dt * timeScale; scaled += delta; }
		internal static void ResetClock() { scaled = unscaled = delta = levelLoadTime = 0f; fixedTime = 0f; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; inFixed = false; }
	}
}
