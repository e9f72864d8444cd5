// Unity engine stand-in: GameObject, its components, activation and the hierarchy it belongs to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal const int AssetScene = 0, LoadedScene = 1, DontDestroyScene = 2;
		static readonly List<GameObject> s_Roots = new List<GameObject>();

		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal int m_Scene = LoadedScene;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, LoadedScene) { }
		public GameObject(string name, params Type[] components) : this(name, LoadedScene)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, int scene)
		{
			this.name = name;
			m_Scene = scene;
			// Every object gets a RectTransform here as its first component, while Unity's new
			// GameObject gets a plain Transform, which only becomes a RectTransform when a UI
			// component needs one.
			m_Components.Add(new RectTransform { m_GameObject = this });
			if (scene != AssetScene) s_Roots.Add(this);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && !m_Destroyed && (transform.parent == null ? m_Scene != AssetScene : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Engine.RefreshHierarchy(this);
		}
		internal override void DestroyNow() { Engine.DestroyGameObject(this); }

		// ---- components ----
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Engine.OnComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponentNoMessages(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return Walk(includeInactive).SelectMany(g => g.m_Components).Where(c => !c.m_Destroyed).OfType<T>().FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Walk(includeInactive).SelectMany(g => g.m_Components).Where(c => !c.m_Destroyed).OfType<T>().ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		// this object and those under it, depth first; branches switched off below it only when asked
		// (the object searched from counts whatever its own state, as the game's scripts rely on)
		internal IEnumerable<GameObject> Walk(bool includeInactive)
		{
			yield return this;
			foreach (Transform child in transform.m_Children.ToArray())
				if (includeInactive || child.gameObject.m_ActiveSelf)
					foreach (GameObject g in child.gameObject.Walk(includeInactive)) yield return g;
		}

		// ---- finding ----
		internal static IEnumerable<GameObject> Roots { get { return s_Roots.Where(g => !g.m_Destroyed).ToArray(); } }
		internal static IEnumerable<GameObject> AllLive() { return Roots.SelectMany(r => r.Walk(true)); }
		internal static void RemoveRoot(GameObject g) { s_Roots.Remove(g); }
		internal static void AddRoot(GameObject g) { if (!s_Roots.Contains(g)) s_Roots.Add(g); }

		public static GameObject Find(string path)
		{
			// The leading slash is dropped, so "/Name" with no active root of that name can still
			// return a child named Name in the final search. Unity's Find matches a path with a
			// leading slash only against root objects.
			string p = path.TrimStart('/');
			foreach (GameObject r in Roots)
			{
				if (!r.activeInHierarchy) continue;
				if (r.name == p) return r;
				if (p.StartsWith(r.name + "/"))
				{
					Transform t = r.transform.Find(p.Substring(r.name.Length + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
			}
			if (p.Contains("/")) return null;
			return AllLive().FirstOrDefault(g => g.name == p && g.activeInHierarchy);
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// for a tag missing from the tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string t) { return AllLive().Where(g => g.tag == t && g.activeInHierarchy).ToArray(); }

		// ---- cloning (Instantiate) ----
		internal static GameObject CloneHierarchy(GameObject src, Transform parent, bool worldStays)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree(src, map, pairs, src.name + "(Clone)");
			// serialized values are copied once every copy exists, so references inside the hierarchy point at the copies
			foreach (var pair in pairs) Serialization.CopyFields(pair.Key, pair.Value, map);
			copy.m_Scene = LoadedScene;
			if (parent != null) copy.transform.SetParent(parent, worldStays);
			else AddRoot(copy);
			Engine.OnHierarchyCreated(copy);
			return copy;
		}
		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs, string name)
		{
			var go = new GameObject(name, AssetScene);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			pairs.Add(new KeyValuePair<Component, Component>(src.transform, go.transform));
			foreach (Component c in src.m_Components.Skip(1))
			{
				if (c.m_Destroyed) continue;
				Component cc = go.AddComponentNoMessages(c.GetType());
				map[c] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject gc = CopyTree(child.gameObject, map, pairs, child.gameObject.name);
				gc.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(gc.transform);
			}
			return go;
		}
	}
}
