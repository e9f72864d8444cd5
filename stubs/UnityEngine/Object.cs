// Unity engine stand-in: Object, the base of everything the engine owns (Unity's null for destroyed objects, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId = 1;
		int m_Id = s_NextId++;
		internal bool m_Destroyed;
		string m_Name = "";

		public string name { get { return m_Name; } set { m_Name = value ?? ""; } }
		public override int GetHashCode() { return m_Id; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && m_Destroyed; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored here, and any object is marked destroyed at once. Unity
		/// refuses to destroy an asset with DestroyImmediate unless that flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}
		internal virtual void DestroyNow() { m_Destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			go.m_Scene = GameObject.DontDestroyScene;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object { return (T)Clone(original, parent, instantiateInWorldSpace); }
		public static Object Instantiate(Object original) { return Clone(original, null, false); }

		static Object Clone(Object original, Transform parent, bool worldStays)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is ScriptableObject so)
			{
				// This is a shallow MemberwiseClone, so arrays, lists and object fields are shared
				// with the original. Unity's Instantiate copies a ScriptableObject's serialized
				// data instead.
				var copy = (ScriptableObject)so.MemberwiseClone();
				copy.ResetIdentity(original.name + "(Clone)");
				return copy;
			}
			GameObject srcGo = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = GameObject.CloneHierarchy(srcGo, parent, worldStays);
			if (original is GameObject) return clone;
			return clone.GetComponent(original.GetType());
		}
		internal void ResetIdentity(string newName)
		{
			m_Id = s_NextId++;
			m_Destroyed = false;
			name = newName;
		}

		public static Object FindObjectOfType(Type type)
		{
			return GameObject.AllLive().SelectMany(g => g.m_Components).FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			return GameObject.AllLive().SelectMany(g => g.m_Components).OfType<T>().Where(c => includeInactive || (c as Component).gameObject.activeInHierarchy).ToArray();
		}
	}

	public class ScriptableObject : Object
	{
	}
}
