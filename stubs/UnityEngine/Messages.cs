// Part of the engine stand-in: calls a script's methods by name (SendMessage, Invoke, the lifecycle messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static Dictionary<string, MethodInfo[]> s_cache = new Dictionary<string, MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!s_cache.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
							list.Add(m);
				found = list.ToArray();
				s_cache[key] = found;
			}
			return found;
		}

		internal static bool Has(MonoBehaviour target, string name) { return Methods(target.GetType(), name).Length > 0; }

		// Picks the method that takes the value, else the one that takes nothing; a value also reaches a method without parameters.
		static MethodInfo Pick(Type type, string name, object value, bool hasValue)
		{
			MethodInfo none = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					if (none == null)
						none = m;
				}
				else if (hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
					return m;
			}
			return none;
		}

		// Calls the method directly (exceptions reach the caller); answers its result.
		internal static object Call(MonoBehaviour target, string name, object value, bool hasValue)
		{
			MethodInfo m = Pick(target.GetType(), name, value, hasValue);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		// Calls the method as the engine does: logs an exception, starts a returned IEnumerator as a coroutine.
		internal static void Invoke(MonoBehaviour target, string name, object value, bool hasValue)
		{
			MethodInfo m = Pick(target.GetType(), name, value, hasValue);
			if (m == null)
				return;
			object result = null;
			try
			{
				result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			if (result is IEnumerator routine)
				UnityHost.StartCoroutine(target, routine);
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue)
		{
			if (!go || !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour b && !c.m_destroyed)
					Invoke(b, name, value, hasValue);
		}
	}
}
