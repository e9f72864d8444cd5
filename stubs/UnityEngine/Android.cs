// Unity engine stand-in: the Android activity behind AndroidJavaClass/AndroidJavaObject. The ad SDK's UnityCallAndroid answers "0"
// (no ad shown) back through AndroidCallUnity, as the SDK's UnitySendMessage does; storage folders lie under persistentDataPath/sdcard;
// other calls answer their type's default.
using System;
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

		static string Storage { get { return Path.Combine(Application.persistentDataPath, "sdcard"); } }

		public void Call(string method, params object[] args)
		{
			if (method == "UnityCallAndroid") AnswerAd("0");
		}
		public T Call<T>(string method, params object[] args)
		{
			if (method == "toString" && typeof(T) == typeof(string)) return (T)(object)m_Value;
			if (method == "getApplicationContext" && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("android.content.Context", (string)null);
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
			return default(T);
		}

		// UnitySendMessage to the object that takes the SDK's answers, delivered in the next frame
		static void AnswerAd(string value)
		{
			Component target = GameObject.AllLive().SelectMany(g => g.m_Components).FirstOrDefault(c => c is MonoBehaviour b && Engine.Has(b, "AndroidCallUnity"));
			if (target != null) Engine.ScheduleMessage((MonoBehaviour)target, "AndroidCallUnity", value);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
