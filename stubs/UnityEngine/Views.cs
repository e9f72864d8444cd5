// Unity engine stand-in: the view files that stand for Unity's scenes and prefabs (src/Scenes/*.txt; the README's Layout).
// One object a line: its path from the scene root, a colon, then its components, each with the field values the scripts need:
//     CanvasTitle/panel/NewGame: Button ButtonController(actionType=Unique, uniqueType=Title_NewGame)
// GameObject(active=false, tag=…) sets the object itself. A value is a number, string, boolean, enum name, (x, y) struct, [a, b] list,
// or the path of an object (the field gets that object's component of the field's type; else a Resources asset of that path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	internal static class Views
	{
		static Dictionary<string, Type> s_Types;

		internal static Type FindType(string name)
		{
			for (int pass = 0; pass < 2; pass++)
			{
				if (s_Types == null || pass == 1) s_Types = ScanTypes(pass == 1);   // the second pass sees assemblies loaded since, and those they use
				if (s_Types.TryGetValue(name, out Type type)) return type;
			}
			throw new ArgumentException("unknown component type " + name);
		}
		static Dictionary<string, Type> ScanTypes(bool loadReferences)
		{
			var types = new Dictionary<string, Type>();
			// as the player has every assembly of the build: one not yet loaded (an asset's, like the map editor's) is loaded here
			if (loadReferences)
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
					foreach (var r in asm.GetReferencedAssemblies())
						try { System.Reflection.Assembly.Load(r); } catch (System.IO.IOException) { }
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try { all = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in all.Where(t => typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition))
				{
					types[t.FullName] = t;
					if (!types.ContainsKey(t.Name) || t.Namespace == null) types[t.Name] = t;
				}
			}
			return types;
		}

		// builds the objects of a view; scene objects get their messages, prefab objects stay assets
		internal static List<GameObject> Build(string file, int scene)
		{
			var objects = new Dictionary<string, GameObject>();
			var roots = new List<GameObject>();
			var sets = new List<(object target, string member, string value, string path)>();
			int lineNo = 0;
			foreach (string raw in File.ReadAllLines(file))
			{
				lineNo++;
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				int colon = line.IndexOf(':');
				string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				GameObject go = Get(path, objects, roots);
				if (colon < 0) continue;
				foreach (string token in Serialization.Split(line.Substring(colon + 1), ' '))
				{
					int open = token.IndexOf('(');
					string typeName = open < 0 ? token : token.Substring(0, open);
					object target;
					if (typeName == "GameObject") target = go;
					else
					{
						Type type = FindType(typeName);
						target = go.GetComponent(type);
						if (target == null || !(target is Transform)) target = go.AddComponentNoMessages(type);
					}
					if (open < 0) continue;
					foreach (string arg in Serialization.Split(token.Substring(open + 1, token.Length - open - 2), ','))
					{
						int eq = arg.IndexOf('=');
						if (eq < 0) throw new FormatException(file + ":" + lineNo + ": expected name=value in " + arg);
						sets.Add((target, arg.Substring(0, eq).Trim(), arg.Substring(eq + 1).Trim(), path));
					}
				}
			}
			foreach (var s in sets)
			{
				if (s.target is GameObject g && s.member == "active") g.m_ActiveSelf = bool.Parse(s.value);
				else if (s.target is GameObject g2 && s.member == "tag") g2.tag = s.value;
				else Serialization.SetMember(s.target, s.member, s.value, (p, t) => Resolve(p == "." ? s.path : p, t, objects, file));
			}
			// a root canvas (no canvas above it) covers the screen
			foreach (GameObject g in objects.Values)
				if (g.GetComponent<Canvas>() != null && !IsUnderCanvas(g.transform.parent))
				{
					var rt = (RectTransform)g.transform;
					rt.sizeDelta = new Vector2(Screen.width, Screen.height);
					rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
				}
			foreach (GameObject r in roots)
			{
				r.m_Scene = scene;
				if (scene != GameObject.AssetScene) GameObject.AddRoot(r);
			}
			if (scene != GameObject.AssetScene) foreach (GameObject r in roots) Engine.OnHierarchyCreated(r);
			return roots;
		}

		static GameObject Get(string path, Dictionary<string, GameObject> objects, List<GameObject> roots)
		{
			if (objects.TryGetValue(path, out GameObject go)) return go;
			int slash = path.LastIndexOf('/');
			go = new GameObject(path.Substring(slash + 1), GameObject.AssetScene);
			if (slash < 0) roots.Add(go);
			else
			{
				GameObject parent = Get(path.Substring(0, slash), objects, roots);
				go.transform.m_Parent = parent.transform;
				parent.transform.m_Children.Add(go.transform);
			}
			return objects[path] = go;
		}

		static object Resolve(string path, Type type, Dictionary<string, GameObject> objects, string file)
		{
			path = path.Trim('"');
			GameObject go;
			if (!objects.TryGetValue(path, out go))
				go = GameObject.AllLive().FirstOrDefault(g => PathOf(g) == path);
			if (go != null)
			{
				if (type == typeof(GameObject) || type == typeof(Object)) return go;
				object c = go.GetComponent(type);
				if (c != null) return c;
			}
			Object asset = Resources.Load(path, type);
			if (asset == null && typeof(Component).IsAssignableFrom(type) && Resources.Load(path, typeof(GameObject)) is GameObject prefab) asset = prefab.GetComponent(type);
			if (asset != null) return asset;
			throw new ArgumentException(file + ": no " + type.Name + " at " + path);
		}
		static bool IsUnderCanvas(Transform t) { return t != null && (t.GetComponent<Canvas>() != null || IsUnderCanvas(t.parent)); }
		internal static string PathOf(GameObject g) { return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name; }
	}
}
