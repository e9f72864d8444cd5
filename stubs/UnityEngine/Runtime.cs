// Unity engine stand-in: Debug (prints to the console), Application, Screen, QualitySettings and Input (set by the Player).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static Action<string> Output = Console.WriteLine;
		public static void Log(object message) { Output(message?.ToString() ?? "Null"); }
		/// <summary>
		/// The level is shown as a text prefix on the one output. Unity keeps it as a log type and
		/// adds no prefix to the message.
		/// </summary>
		public static void LogWarning(object message) { Output("Warning: " + message); }
		public static void LogError(object message) { Output("Error: " + message); }
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
		/// <summary>
		/// This is always Android here, whatever machine runs it, while Unity reports the platform
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string version = "1.0";
		public static int targetFrameRate = -1;
		public static SystemLanguage systemLanguage = SystemLanguage.English;   // the stand-in device's language: fixed, so runs repeat
		/// <summary>
		/// This only logs the link. Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static bool QuitRequested { get; internal set; }
		/// <summary>
		/// This only logs and sets QuitRequested, while Unity's Quit shuts the player down.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); QuitRequested = true; }
	}

	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, ChineseSimplified = 40, ChineseTraditional = 41 }

	public static class Screen
	{
		public static int width = 1334;
		public static int height = 750;
		public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
		public static float dpi { get { return 326f; } }
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Input as the Player sets it: buttons and keys held by name, axes from the project's Input Manager settings, one finger or the mouse.
	public static class Input
	{
		static readonly HashSet<string> s_Held = new HashSet<string>(), s_Prev = new HashSet<string>(), s_Next = new HashSet<string>();
		// the project's axes: name → (negative key, positive key)
		static readonly Dictionary<string, string[]> s_Axes = new Dictionary<string, string[]>
		{
			{ "Key_X", new[] { "Left", "Right" } }, { "Key_Y", new[] { "Down", "Up" } },
			{ "L_Axis_X", new[] { "Left", "Right" } }, { "L_Axis_Y", new[] { "Down", "Up" } },
			{ "Horizontal", new[] { "Left", "Right" } }, { "Vertical", new[] { "Down", "Up" } },
		};
		static bool s_Finger, s_FingerPrev, s_FingerNext;
		static Vector2 s_FingerPos, s_FingerPrevPos, s_FingerNextPos;
		public static string[] JoystickNames = { "Gamepad" };   // the stand-in device has a gamepad: the hard keys the Player presses

		// ---- the host's side ----
		public static void HostHold(string name, bool held) { if (held) s_Next.Add(name); else s_Next.Remove(name); }
		public static void HostFinger(bool down, float x, float y) { s_FingerNext = down; s_FingerNextPos = new Vector2(x, y); }
		internal static void Reset() { s_Held.Clear(); s_Prev.Clear(); s_Next.Clear(); s_Finger = s_FingerPrev = s_FingerNext = false; }
		internal static void BeginFrame()
		{
			s_Prev.Clear(); s_Prev.UnionWith(s_Held);
			s_Held.Clear(); s_Held.UnionWith(s_Next);
			s_FingerPrev = s_Finger; s_FingerPrevPos = s_FingerPos;
			s_Finger = s_FingerNext;
			if (s_Finger || s_FingerPrev) s_FingerPos = s_Finger ? s_FingerNextPos : s_FingerPos;
		}

		// ---- the game's side ----
		public static bool GetKeyDown(KeyCode key) { return s_Held.Contains(key.ToString()) && !s_Prev.Contains(key.ToString()); }
		public static bool GetButton(string name) { return s_Held.Contains(name); }
		public static bool GetButtonDown(string name) { return s_Held.Contains(name) && !s_Prev.Contains(name); }
		public static bool GetButtonUp(string name) { return !s_Held.Contains(name) && s_Prev.Contains(name); }
		public static float GetAxisRaw(string name)
		{
			if (!s_Axes.TryGetValue(name, out string[] keys)) throw new ArgumentException("Input Axis " + name + " is not setup.");
			return (s_Held.Contains(keys[1]) ? 1f : 0f) - (s_Held.Contains(keys[0]) ? 1f : 0f);
		}
		public static string[] GetJoystickNames() { return JoystickNames; }

		public static Vector3 mousePosition { get { return new Vector3(s_FingerPos.x, s_FingerPos.y, 0f); } }
		/// <summary>
		/// Only button 0, the finger, is ever down here. Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_Finger; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Finger && !s_FingerPrev; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_Finger && s_FingerPrev; }
		public static int touchCount { get { return s_Finger || s_FingerPrev ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
			TouchPhase phase = !s_FingerPrev ? TouchPhase.Began : !s_Finger ? TouchPhase.Ended : s_FingerPos == s_FingerPrevPos ? TouchPhase.Stationary : TouchPhase.Moved;
			return new Touch { position = s_FingerPos, phase = phase };
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// the namespace the menu imports; the game calls nothing in it
	public interface ISocialPlatform { }
}
