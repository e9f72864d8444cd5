// Unity engine stand-in: the player loop. Messages in Unity's order (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy),
// coroutines, messages from the Java side, deferred Destroy, scene activation and Time, run one fixed step per frame.
// EngineHost is what the Player drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float m_Until;
		public WaitForSecondsRealtime(float time) { m_Until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_Until; } }
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal Func<bool> m_Wait;        // resume when this answers true
		internal bool m_Done, m_Running;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Stack.Push(routine); }
		internal void Stop() { m_Done = true; m_Owner.m_Coroutines.Remove(this); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - Engine.s_LevelLoadTime; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	internal static class Engine
	{
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<(MonoBehaviour target, string method, float at, object arg)> s_Invokes = new List<(MonoBehaviour, string, float, object)>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		internal static float s_LevelLoadTime;
		internal static int s_Exceptions;

		// ---- messages ----
		static MethodInfo Find(Type type, string message)
		{
			if (s_Methods.TryGetValue((type, message), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1 && !x.IsGenericMethod && !x.IsAbstract);
			return s_Methods[(type, message)] = m;
		}
		internal static bool Has(MonoBehaviour b, string message) { return Find(b.GetType(), message) != null; }
		internal static object Send(Component b, string message, object arg = null)
		{
			MethodInfo m = Find(b.GetType(), message);
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return null;
		}
		internal static void LogException(Exception e)
		{
			s_Exceptions++;
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- activation ----
		static void Register(MonoBehaviour b) { if (!s_Behaviours.Contains(b)) s_Behaviours.Add(b); }
		internal static void OnComponentAdded(Component c)
		{
			if (c is MonoBehaviour b && c.gameObject.m_Scene != GameObject.AssetScene) { Register(b); Sync(b); }
		}
		internal static void OnHierarchyCreated(GameObject root)
		{
			List<GameObject> all = root.Walk(true).ToList();
			foreach (GameObject g in all) foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>()) Register(b);
			foreach (GameObject g in all) foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToArray()) Sync(b);
		}
		internal static void RefreshHierarchy(GameObject root)
		{
			if (root.m_Scene == GameObject.AssetScene && root.transform.root.gameObject.m_Scene == GameObject.AssetScene) return;
			foreach (GameObject g in root.Walk(true).ToList())
				foreach (Component c in g.m_Components.ToArray())
					if (c is Behaviour b) Sync(b);
		}
		// brings one behaviour's messages in line with its object's state
		internal static void Sync(Behaviour bh)
		{
			if (!(bh is MonoBehaviour b) || b.m_Destroyed) return;
			if (!b.gameObject.activeInHierarchy)
			{
				if (b.m_OnEnabled) { b.m_OnEnabled = false; Send(b, "OnDisable"); }
				foreach (Coroutine c in b.m_Coroutines.ToArray()) c.Stop();
				return;
			}
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				Send(b, "Awake");
				if (b.m_Destroyed || !b.gameObject.activeInHierarchy) return;
			}
			if (b.enabled && !b.m_OnEnabled) { b.m_OnEnabled = true; Send(b, "OnEnable"); }
			else if (!b.enabled && b.m_OnEnabled) { b.m_OnEnabled = false; Send(b, "OnDisable"); }
		}

		// ---- destruction ----
		internal static void ScheduleDestroy(Object o, float t) { s_Destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		internal static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			// Destroying a Transform here destroys its whole GameObject and all its children;
			// Unity refuses to destroy a Transform component and logs an error instead.
			if (c is Transform) { DestroyGameObject(c.gameObject); return; }
			if (c is MonoBehaviour b) { Kill(b); s_Behaviours.Remove(b); }
			c.m_Destroyed = true;
			c.gameObject.m_Components.Remove(c);
		}
		internal static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroyed) return;
			List<GameObject> all = go.Walk(true).ToList();
			foreach (GameObject g in all)
				foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToArray()) Kill(b);
			go.transform.DetachFromParent();
			GameObject.RemoveRoot(go);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components) { c.m_Destroyed = true; if (c is MonoBehaviour b) s_Behaviours.Remove(b); }
				g.m_Destroyed = true;
			}
		}
		static void Kill(MonoBehaviour b)
		{
			if (b.m_OnEnabled) { b.m_OnEnabled = false; Send(b, "OnDisable"); }
			foreach (Coroutine c in b.m_Coroutines.ToArray()) c.Stop();
			if (b.m_Awoken) Send(b, "OnDestroy");
			s_Invokes.RemoveAll(i => i.target == b);
		}

		// ---- coroutines ----
		internal static void Advance(Coroutine c)
		{
			if (c.m_Running) return;
			c.m_Running = true;
			c.m_Wait = null;
			try
			{
				while (!c.m_Done)
				{
					IEnumerator top = c.m_Stack.Peek();
					bool more;
					try { more = top.MoveNext(); }
					catch (Exception e) { LogException(e); c.Stop(); break; }
					if (!more)
					{
						c.m_Stack.Pop();
						if (c.m_Stack.Count == 0) c.Stop();
						continue;
					}
					object y = top.Current;
					if (y is CustomYieldInstruction cy) { if (cy.keepWaiting) { c.m_Wait = () => !cy.keepWaiting; break; } continue; }
					if (y is IEnumerator inner) { c.m_Stack.Push(inner); continue; }
					if (y is Coroutine other) { if (!other.m_Done) { c.m_Wait = () => other.m_Done; break; } continue; }
					if (y is WaitForSeconds w) { float until = Time.time + w.m_Seconds; c.m_Wait = () => Time.time >= until; break; }
					if (y is AsyncOperation op) { if (!op.isDone) { c.m_Wait = () => op.isDone; break; } continue; }
					break; // null and anything else: the next frame
				}
			}
			finally { c.m_Running = false; }
		}
		static void RunCoroutines()
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				foreach (Coroutine c in b.m_Coroutines.ToArray())
				{
					if (c.m_Done) continue;
					if (c.m_Wait != null && !c.m_Wait()) continue;
					Advance(c);
				}
		}
		internal static void ScheduleMessage(MonoBehaviour b, string method, object arg) { s_Invokes.Add((b, method, Time.time, arg)); }

		// ---- the frame ----
		internal static void Frame()
		{
			// Each frame advances time by the fixed FrameStep (1/60 s by default), not by measured
			// wall-clock time as in Unity, so realtimeSinceStartup also moves in these steps;
			// deltaTime is that step times timeScale, e.g. 1/60 × 0.5 ≈ 0.0083 s, and with
			// timeScale 0 Time.time stands still while realtimeSinceStartup keeps counting.
			float dt = EngineHost.FrameStep;
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;

			// Start on every script waiting for it, before any Update: also on one whose object an earlier Start of this pass deactivated
			foreach (MonoBehaviour b in s_Behaviours.Where(x => x.m_OnEnabled && !x.m_Started).ToArray())
			{
				if (b.m_Started || b.m_Destroyed) continue;
				b.m_Started = true;
				if (Send(b, "Start") is IEnumerator e) b.StartCoroutine(e);
			}
			// FixedUpdate runs exactly once per frame here, right before Update and with the
			// frame's deltaTime; Unity runs it zero or more times per frame, paced by its own
			// fixed timestep.
			Call("FixedUpdate");
			Call("Update");
			foreach (var inv in s_Invokes.Where(i => i.at <= Time.time).ToArray())
			{
				s_Invokes.Remove(inv);
				if (inv.target) Send(inv.target, inv.method, inv.arg);
			}
			RunCoroutines();
			Call("LateUpdate");
			foreach (var d in s_Destroys.Where(d => d.Value <= Time.time).ToArray())
			{
				s_Destroys.Remove(d);
				d.Key.DestroyNow();
			}
			SceneManagement.SceneManager.ActivatePending();
		}
		static void Call(string message)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (b.m_OnEnabled && b.m_Started && !b.m_Destroyed && Has(b, message)) Send(b, message);
		}
		internal static void Reset()
		{
			foreach (GameObject g in GameObject.Roots.ToArray()) DestroyGameObject(g);
			s_Behaviours.Clear();
			s_Destroys.Clear();
			s_Invokes.Clear();
			s_LevelLoadTime = 0f;
			s_Exceptions = 0;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Input.Reset();
			SceneManagement.SceneManager.Reset();
			EventSystems.EventSystem.HostDropClicks();
			Application.QuitRequested = false;
			Resources.Reset();
		}
		internal static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_Awoken && Has(b, message)) Send(b, message, arg);
		}
	}

	// What the Player (the host program) drives: the frame loop, the paths and the quit messages.
	public static class EngineHost
	{
		public static float FrameStep = 1f / 60f;
		public static string DataPath = "src";                 // the game's src/ folder: Scenes/ and Resources/
		public static Action<string> SceneLoaded;
		public static void LoadFirstScene(string name) { SceneManagement.SceneManager.Activate(name); }
		public static int ExceptionCount { get { return Engine.s_Exceptions; } }
		public static void RunFrames(int count) { for (int i = 0; i < count; i++) { Input.BeginFrame(); Engine.Frame(); } }
		public static GameObject[] Roots() { return GameObject.Roots.ToArray(); }
		public static void Quit() { Engine.Broadcast("OnApplicationQuit", null); }
		// for tests: a fresh engine — every object destroyed at once, the queues emptied, Time and the exception count back to zero
		public static void Reset() { Engine.Reset(); }
	}
}
