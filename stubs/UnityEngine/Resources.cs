// Unity engine stand-in: Resources.Load reads src/Resources/<path>.* — .bytes/.txt as TextAsset, .png as Texture2D or Sprite,
// .prefab as a prefab view, .asset as a ScriptableObject (Type(field=value, …), on one line or over several), .wav/.ogg as AudioClip.
// Missing art asked for by type (texture, sprite, sound) is a blank placeholder; missing data is null, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly string[] s_Extensions = { ".prefab", ".asset", ".bytes", ".txt", ".png", ".jpg", ".wav", ".ogg", ".mp3" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string baseName = Path.Combine(EngineHost.DataPath, "Resources", path);
			foreach (string ext in s_Extensions)
			{
				string file = baseName + ext;
				if (!File.Exists(file)) continue;
				Object asset = LoadFile(file, ext, type);
				if (asset != null && type.IsInstanceOfType(asset)) return asset;
			}
			// blank placeholder art
			if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2) { name = path }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = path };
			if (type == typeof(AudioClip)) return new AudioClip { name = path };
			return null;
		}

		static Object LoadFile(string file, string ext, Type type)
		{
			string key = file + "|" + (type == typeof(Sprite) ? "sprite" : "");
			if (s_Cache.TryGetValue(key, out Object cached) && cached) return cached;
			Object asset = null;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (ext)
			{
				case ".prefab": asset = Views.Build(file, GameObject.AssetScene).Single(); break;
				case ".asset":
					string line = string.Join(" ", File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")));
					int open = line.IndexOf('(');
					var so = (Object)Activator.CreateInstance(Views.FindType(open < 0 ? line : line.Substring(0, open)), true);
					if (open > 0)
						foreach (string arg in Serialization.Split(line.Substring(open + 1, line.Length - open - 2), ','))
						{
							int eq = arg.IndexOf('=');
							Serialization.SetMember(so, arg.Substring(0, eq).Trim(), arg.Substring(eq + 1), (p, t) => Load(p, t));
						}
					asset = so;
					break;
				case ".bytes": case ".txt": asset = new TextAsset(File.ReadAllBytes(file)); break;
				case ".png": case ".jpg":
					var tex = new Texture2D(2, 2);
					tex.LoadImage(File.ReadAllBytes(file));
					asset = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : (Object)tex;
					break;
				default: asset = AudioClip.FromFile(file); break;
			}
			asset.name = name;
			return s_Cache[key] = asset;
		}

		// a new start of the app loads the assets anew (a ScriptableObject changed at run time keeps its change until then)
		internal static void Reset() { s_Cache.Clear(); }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}
}
