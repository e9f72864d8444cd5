// Unity engine stand-in: scene loading. A scene is built from its view file src/Scenes/<name>.txt (Views.cs); a scene with no view
// gets one object holding the MonoBehaviour of the scene's name. Activation destroys the roots not kept with DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
		internal string m_Scene;
		internal int m_Frames;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static readonly List<AsyncOperation> s_Pending = new List<AsyncOperation>();

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { m_Scene = sceneName };
			s_Pending.Add(op);
			return op;
		}
		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

		internal static void Reset() { s_Pending.Clear(); }

		// end of each frame: the loading advances, and a load that may activate replaces the scene
		internal static void ActivatePending()
		{
			foreach (AsyncOperation op in s_Pending.ToArray())
			{
				op.m_Frames++;
				op.progress = Math.Min(0.9f, op.m_Frames * 0.3f);
				if (op.progress < 0.9f || !op.allowSceneActivation) continue;
				s_Pending.Remove(op);
				Activate(op.m_Scene);
				op.progress = 1f;
				op.isDone = true;
			}
		}

		internal static void Activate(string sceneName)
		{
			string name = Path.GetFileName(sceneName);
			foreach (GameObject root in GameObject.Roots)
				if (root.m_Scene == GameObject.LoadedScene) Engine.DestroyGameObject(root);
			Engine.s_LevelLoadTime = Time.time;
			string view = Path.Combine(EngineHost.DataPath, "Scenes", name + ".txt");
			if (File.Exists(view)) Views.Build(view, GameObject.LoadedScene);
			else
			{
				var go = new GameObject(name);
				go.AddComponent(Views.FindType(name));
			}
			EngineHost.SceneLoaded?.Invoke(name);
		}
	}
}
