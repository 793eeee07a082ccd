// Stand-in for Unity's message dispatch: a method of that name on a MonoBehaviour, private too, with or without
// its argument; a method returning IEnumerator is started as a coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters
						&& !list.Any(o => o.GetParameters().Select(p => p.ParameterType).SequenceEqual(m.GetParameters().Select(p => p.ParameterType))))
						list.Add(m);
			return cache[(type, name)] = list.ToArray();
		}

		internal static MethodInfo Pick(Type type, string name, object value, bool hasArg)
		{
			MethodInfo[] methods = Methods(type, name);
			if (hasArg)
				foreach (MethodInfo m in methods)
				{
					if (m.GetParameters().Length != 1) continue;
					Type p = m.GetParameters()[0].ParameterType;
					if (value == null ? !p.IsValueType : p.IsInstanceOfType(value)) return m;
				}
			return methods.FirstOrDefault(m => m.GetParameters().Length == 0) ?? methods.FirstOrDefault();
		}

		internal static object Invoke(MonoBehaviour target, MethodInfo method, object value)
		{
			object[] args = null;
			if (method.GetParameters().Length == 1) args = new[] { Coerce(value, method.GetParameters()[0].ParameterType) };
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
			catch (ArgumentException e) { Engine.Report(e); }
			return null;
		}

		static object Coerce(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
				try { return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture); } catch (Exception) { }
			return value;
		}

		internal static bool Call(MonoBehaviour target, string name) { return Deliver(target, name, null, false); }

		internal static bool Deliver(MonoBehaviour target, string name, object value, bool hasArg)
		{
			if (target.destroyed) return false;
			MethodInfo method = Pick(target.GetType(), name, value, hasArg);
			if (method == null) return false;
			object result = Invoke(target, method, value);
			if (result is IEnumerator routine && typeof(IEnumerator).IsAssignableFrom(method.ReturnType)) Coroutine.Start(target, routine, null);
			return true;
		}

		internal static bool Send(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
		{
			bool taken = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToList())
					if (c is MonoBehaviour m) taken |= Deliver(m, name, value, hasArg);
			if (!taken && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
			return taken;
		}
	}
}
