// Unity engine stand-in: serialized fields. Instantiate copies them (references inside the copied hierarchy point at the copies);
// the view files (scenes and prefabs, see Views.cs) set them from text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}
		static IEnumerable<FieldInfo> Fields(Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags)) if (IsSerialized(f)) yield return f;
		}

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType(), src is Object ? typeof(Component) : typeof(object)))
				f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			// A null field of a [Serializable] class stays null in the copy, whereas Unity's
			// Instantiate gives such a field a new default instance, as its serializer does not
			// keep null for plain classes.
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object) return map.TryGetValue(v, out object nv) ? nv : v;
			if (v is Array arr)
			{
				Array na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				// Nested arrays and lists are copied too, while Unity's serializer skips a field
				// like int[][] or List<List<int>>, so a Unity clone gets no copy of it.
				for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map), i);
				return na;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) nl.Add(CopyValue(o, map));
				return nl;
			}
			// Any struct is copied whole here, even one without [Serializable]; Unity clones a
			// struct field only when its type is serializable, otherwise the clone keeps the value
			// its field initializer gives.
			if (t.IsValueType) return v;
			if (t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Object).Assembly)
			{
				object n = Activator.CreateInstance(t, true);
				CopyFields(v, n, map);
				return n;
			}
			return null;
		}

		// ---- setting a member from view text ----
		internal static void SetMember(object target, string member, string text, Func<string, Type, object> resolve)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, Flags);
				if (f != null) { f.SetValue(target, Parse(text, f.FieldType, resolve)); return; }
				PropertyInfo p = t.GetProperty(member, Flags);
				if (p != null && p.CanWrite) { p.SetValue(target, Parse(text, p.PropertyType, resolve)); return; }
			}
			throw new ArgumentException(target.GetType().Name + " has no member " + member);
		}

		internal static object Parse(string text, Type type, Func<string, Type, object> resolve)
		{
			text = text.Trim();
			if (text == "null") return null;
			if (type == typeof(string)) return text.Length >= 2 && text[0] == '"' ? text.Substring(1, text.Length - 2).Replace("\\n", "\n") : text;
			if (type == typeof(bool)) return bool.Parse(text);
			if (type.IsEnum)
				return text.Contains("|") ? Enum.ToObject(type, text.Split('|').Aggregate(0L, (a, s) => a | Convert.ToInt64(Enum.Parse(type, s.Trim())))) : Enum.Parse(type, text);
			if (type.IsPrimitive) return Convert.ChangeType(double.Parse(text, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				List<string> items = Split(Inner(text, '[', ']'), ',');
				Array arr = Array.CreateInstance(et, items.Count);
				for (int i = 0; i < items.Count; i++) arr.SetValue(Parse(items[i], et, resolve), i);
				if (type.IsArray) return arr;
				var list = (IList)Activator.CreateInstance(type);
				foreach (object o in arr) list.Add(o);
				return list;
			}
			if (typeof(Object).IsAssignableFrom(type) || type.IsInterface) return resolve(text, type);
			if (typeof(Events.UnityEventBase).IsAssignableFrom(type))
			{
				// persistent calls: Type.Method on this object, or path/Type.Method
				var ev = (Events.UnityEventBase)Activator.CreateInstance(type, true);
				foreach (string call in Split(Inner(text, '[', ']'), ','))
				{
					int slash = call.LastIndexOf('/'), dot = call.LastIndexOf('.');
					ev.AddPersistent((Component)resolve(slash < 0 ? "." : call.Substring(0, slash), Views.FindType(call.Substring(slash + 1, dot - slash - 1))), call.Substring(dot + 1));
				}
				return ev;
			}
			if (type == typeof(AnimationCurve))
			{
				// (time value, time value, ...) keys joined by straight lines
				var keys = Split(Inner(text, '(', ')'), ',').Select(k => k.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(F).ToArray()).ToArray();
				var curve = new AnimationCurve();
				for (int i = 0; i < keys.Length; i++)
				{
					float slope = i + 1 < keys.Length ? (keys[i + 1][1] - keys[i][1]) / (keys[i + 1][0] - keys[i][0]) : i > 0 ? (keys[i][1] - keys[i - 1][1]) / (keys[i][0] - keys[i - 1][0]) : 0f;
					float inSlope = i > 0 ? (keys[i][1] - keys[i - 1][1]) / (keys[i][0] - keys[i - 1][0]) : slope;
					curve.AddKey(new Keyframe(keys[i][0], keys[i][1], inSlope, slope));
				}
				return curve;
			}
			// a struct or serializable class: (a, b, c) in field order, or (name=value, ...)
			List<string> parts = Split(Inner(text, '(', ')'), ',');
			if (type == typeof(Vector2)) return new Vector2(F(parts[0]), F(parts[1]));
			if (type == typeof(Vector3)) return new Vector3(F(parts[0]), F(parts[1]), parts.Count > 2 ? F(parts[2]) : 0f);
			if (type == typeof(Color)) return new Color(F(parts[0]), F(parts[1]), F(parts[2]), parts.Count > 3 ? F(parts[3]) : 1f);
			if (type == typeof(Rect)) return new Rect(F(parts[0]), F(parts[1]), F(parts[2]), F(parts[3]));
			object obj = Activator.CreateInstance(type, true);
			FieldInfo[] fields = Fields(type, typeof(object)).ToArray();
			for (int i = 0; i < parts.Count; i++)
			{
				int eq = parts[i].IndexOf('=');
				if (eq > 0 && !parts[i].StartsWith("\"")) SetMember(obj, parts[i].Substring(0, eq).Trim(), parts[i].Substring(eq + 1), resolve);
				else fields[i].SetValue(obj, Parse(parts[i], fields[i].FieldType, resolve));
			}
			return obj;
		}
		static float F(string s) { return float.Parse(s.Trim(), CultureInfo.InvariantCulture); }
		static string Inner(string text, char open, char close)
		{
			text = text.Trim();
			return text.Length >= 2 && text[0] == open && text[text.Length - 1] == close ? text.Substring(1, text.Length - 2) : text;
		}

		// splits at the separator outside quotes, brackets and parentheses
		internal static List<string> Split(string text, char sep)
		{
			var parts = new List<string>();
			int depth = 0, start = 0;
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '"') quoted = !quoted;
				else if (quoted) continue;
				else if (c == '(' || c == '[') depth++;
				else if (c == ')' || c == ']') depth--;
				else if (depth == 0 && (c == sep || (sep == ' ' && c == '\t')))
				{
					if (i > start) parts.Add(text.Substring(start, i - start).Trim());
					start = i + 1;
				}
			}
			if (start < text.Length && text.Substring(start).Trim().Length > 0) parts.Add(text.Substring(start).Trim());
			return parts.Where(p => p.Length > 0).ToList();
		}
	}
}
