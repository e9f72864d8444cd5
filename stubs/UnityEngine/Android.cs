// Unity engine stand-in: the Android activity behind AndroidJavaClass/AndroidJavaObject. The ad SDK's UnityCallAndroid answers "0"
// (no ad shown) back through AndroidCallUnity, as the SDK's UnitySendMessage does; storage folders lie under persistentDataPath/sdcard;
// runtime permissions: checkSelfPermission answers denied until the game has asked for the permission with requestPermissions, which the
// player grants ("Allow" on Android's dialog): the answer goes to the object and method set by PermissionResultSet, as the activity's
// UnitySendMessage does; the device reports API level 28 (Android 9); other calls answer their type's default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_Class;
		internal readonly string m_Value;   // what toString answers, for the folders
		public AndroidJavaObject(string className, params object[] args) { m_Class = className; }
		internal AndroidJavaObject(string className, string value) { m_Class = className; m_Value = value; }
		public void Dispose() { }

		static readonly HashSet<string> s_Granted = new HashSet<string>();
		static string[] s_PermissionResult;   // object name, method when granted, method when denied

		static string Storage { get { return Path.Combine(Application.persistentDataPath, "sdcard"); } }

		public void Call(string method, params object[] args)
		{
			if (method == "UnityCallAndroid") AnswerAd("0");
			if (method == "PermissionResultSet") s_PermissionResult = new[] { (string)args[0], (string)args[1], (string)args[2] };
			if (method == "requestPermissions")
			{
				foreach (string p in (string[])args[0]) s_Granted.Add(p);
				if (s_PermissionResult != null) UnitySendMessage(s_PermissionResult[0], s_PermissionResult[1], "");
			}
		}
		public T Call<T>(string method, params object[] args)
		{
			if (method == "toString" && typeof(T) == typeof(string)) return (T)(object)m_Value;
			if (method == "getApplicationContext" && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("android.content.Context", (string)null);
			if (method == "checkSelfPermission" && typeof(T) == typeof(int)) return (T)(object)(s_Granted.Contains((string)args[0]) ? 0 : -1);
			return default(T);
		}
		public void CallStatic(string method, params object[] args) { }
		public T CallStatic<T>(string method, params object[] args)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && m_Class == "android.os.Environment")
			{
				if (method == "getExternalStorageDirectory") return (T)(object)new AndroidJavaObject("java.io.File", Storage);
				if (method == "getExternalStoragePublicDirectory") return (T)(object)new AndroidJavaObject("java.io.File", Path.Combine(Storage, (string)args[0]));
			}
			return default(T);
		}
		public T GetStatic<T>(string field)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && field == "currentActivity") return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityActivity", (string)null);
			if (typeof(T) == typeof(string) && field.StartsWith("DIRECTORY_")) return (T)(object)(field.Substring(10, 1) + field.Substring(11).ToLowerInvariant());
			if (typeof(T) == typeof(int) && m_Class == "android.os.Build$VERSION" && field == "SDK_INT") return (T)(object)28;
			return default(T);
		}

		// UnitySendMessage to the object that takes the SDK's answers, delivered in the next frame
		static void AnswerAd(string value)
		{
			Component target = GameObject.AllLive().SelectMany(g => g.m_Components).FirstOrDefault(c => c is MonoBehaviour b && Engine.Has(b, "AndroidCallUnity"));
			if (target != null) Engine.ScheduleMessage((MonoBehaviour)target, "AndroidCallUnity", value);
		}

		// UnitySendMessage(object, method, value): to each script on the active object of that name, in the next frame
		static void UnitySendMessage(string objectName, string method, string value)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) return;
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				if (Engine.Has(b, method)) Engine.ScheduleMessage(b, method, value);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
