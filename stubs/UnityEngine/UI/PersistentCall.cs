// Stand-in for Unity's PersistentCall: one call that the Inspector stored in a UI event (target, method, argument).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	[Serializable]
	internal class PersistentCall
	{
		public Object target;
		public string methodName;
		public string argument;

		// Calls the method of that name (public or not) on the target; on a GameObject target, on the GameObject
		// itself when it has such a method, else on the first of its components that has one. The argument, when
		// given, is converted to the method's parameter type (int, float, bool, string, enum, or a named object).
		internal void Invoke()
		{
			if (target == null || string.IsNullOrEmpty(methodName)) return;
			var receivers = new List<object> { target };
			if (target is GameObject go) receivers.AddRange(go.components.Where(c => !c.destroyed));
			foreach (object receiver in receivers)
			{
				object[] args;
				MethodInfo method = Find(receiver.GetType(), out args);
				if (method == null) continue;
				try { method.Invoke(receiver, args); }
				catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
				return;
			}
		}

		MethodInfo Find(Type type, out object[] args)
		{
			var methods = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && !m.ContainsGenericParameters && m.GetParameters().Length <= 1) methods.Add(m);
			bool given = !string.IsNullOrEmpty(argument);
			if (given)
				foreach (MethodInfo m in methods.Where(m => m.GetParameters().Length == 1))
				{
					object value;
					if (Convert(argument, m.GetParameters()[0].ParameterType, out value))
					{
						args = new[] { value };
						return m;
					}
				}
			MethodInfo none = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (none != null)
			{
				args = null;
				return none;
			}
			MethodInfo one = methods.FirstOrDefault();
			if (one != null && !given)
			{
				Type p = one.GetParameters()[0].ParameterType;
				args = new[] { p == typeof(string) ? "" : p.IsValueType ? Activator.CreateInstance(p) : null };
				return one;
			}
			args = null;
			return null;
		}

		static bool Convert(string text, Type type, out object value)
		{
			value = null;
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (type == typeof(string)) { value = text; return true; }
			if (type == typeof(int))
			{
				int i;
				float f;
				if (int.TryParse(text, NumberStyles.Integer, inv, out i)) { value = i; return true; }
				if (float.TryParse(text, NumberStyles.Float, inv, out f)) { value = (int)f; return true; }
				return false;
			}
			if (type == typeof(float))
			{
				float f;
				if (!float.TryParse(text, NumberStyles.Float, inv, out f)) return false;
				value = f;
				return true;
			}
			if (type == typeof(bool))
			{
				bool b;
				if (bool.TryParse(text, out b)) { value = b; return true; }
				if (text == "1" || text == "0") { value = text == "1"; return true; }
				return false;
			}
			if (type.IsEnum)
			{
				object e;
				if (!Enum.TryParse(type, text, true, out e)) return false;
				value = e;
				return true;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				GameObject go = Engine.FindAny(text);
				if (go == null) return false;
				if (type.IsInstanceOfType(go)) value = go;
				else value = go.GetComponent(type);
				return value != null;
			}
			return false;
		}
	}
}
