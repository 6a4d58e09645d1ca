// Stand-in for the Unity engine: delivery of messages (Awake, Update, SendMessage...) to MonoBehaviours by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly Dictionary<string, int> s_errorCounts = new Dictionary<string, int>();

		internal static MethodInfo Find(Type type, string name)
		{
			Dictionary<string, MethodInfo> map;
			if (!s_methods.TryGetValue(type, out map))
			{
				map = new Dictionary<string, MethodInfo>();
				s_methods[type] = map;
			}
			MethodInfo m;
			if (map.TryGetValue(name, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name || mi.GetParameters().Length > 1 || mi.IsGenericMethodDefinition) continue;
					if (m == null || (m.GetParameters().Length == 0 && mi.GetParameters().Length == 1)) m = mi;
				}
				if (m != null) break;
			}
			map[name] = m;
			return m;
		}

		internal static bool Has(MonoBehaviour mb, string name)
		{
			return Find(mb.GetType(), name) != null;
		}

		// Calls the message if the behaviour has it; an IEnumerator result runs as a coroutine, as in the player.
		internal static bool Invoke(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return false;
			object r = Run(mb, m, arg);
			IEnumerator e = r as IEnumerator;
			if (e != null && !mb.m_destroyed) mb.StartCoroutine(e);
			return true;
		}

		internal static object Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null)
			{
				Debug.Log("Coroutine '" + name + "' couldn't be started on " + mb.GetType().Name);
				return null;
			}
			return Run(mb, m, arg);
		}

		static object Run(MonoBehaviour mb, MethodInfo m, object arg)
		{
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				object a = arg;
				Type pt = ps[0].ParameterType;
				if (a != null && !pt.IsInstanceOfType(a))
				{
					try
					{
						a = pt.IsEnum ? Enum.ToObject(pt, a) : Convert.ChangeType(a, pt);
					}
					catch (Exception)
					{
						a = null;
					}
				}
				if (a == null && pt.IsValueType) a = Activator.CreateInstance(pt);
				args = new object[] { a };
			}
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Report(mb.GetType().Name + "." + m.Name, e.InnerException ?? e);
				return null;
			}
		}

		internal static void Report(string where, Exception e)
		{
			string key = where + ":" + e.GetType().Name;
			int n;
			s_errorCounts.TryGetValue(key, out n);
			s_errorCounts[key] = n + 1;
			// Only the first three exceptions for one method and exception type are logged here,
			// and with Debug.Log; Unity logs every exception that a message throws.
			if (n < 3) Debug.Log("Exception in " + where + ": " + e);
		}
	}
}
