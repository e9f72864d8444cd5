// Unity engine stand-in: UnityEvent and UnityAction. Persistent calls (set from a view as Type.Method or path/Type.Method) and runtime listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		// persistent calls: the target component and the name of its method, as the editor stores them
		[SerializeField] internal List<Component> m_Targets = new List<Component>();
		[SerializeField] internal List<string> m_Methods = new List<string>();
		[NonSerialized] protected readonly List<Delegate> m_Listeners = new List<Delegate>();

		public void RemoveAllListeners() { m_Listeners.Clear(); }
		internal void AddPersistent(Component target, string method) { m_Targets.Add(target); m_Methods.Add(method); }
		protected void InvokeAll(params object[] args)
		{
			for (int i = 0; i < m_Targets.Count; i++)
			{
				if (!m_Targets[i]) continue;
				MethodInfo m = m_Targets[i].GetType().GetMethod(m_Methods[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				m.Invoke(m_Targets[i], m.GetParameters().Length == 0 ? null : args);
			}
			foreach (Delegate d in m_Listeners.ToArray()) d.DynamicInvoke(args);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void Invoke() { InvokeAll(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
		public void Invoke(T0 arg0) { InvokeAll(arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { m_Listeners.Add(call); }
		public void Invoke(T0 arg0, T1 arg1) { InvokeAll(arg0, arg1); }
	}
}
