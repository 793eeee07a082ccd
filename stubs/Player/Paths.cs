// Stands in for the Unity player: finding types by name and reading or writing NAME.TYPE.MEMBER paths, as the Inspector does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	// A line that cannot be run: printed as `error: MESSAGE`.
	internal sealed class PlayerError : Exception
	{
		internal PlayerError(string message) : base(message) { }
	}

	internal static class Types
	{
		static Dictionary<string, Type> bySimpleName;
		static List<Assembly> assemblies;

		// Assembly-CSharp, Assembly-CSharp-firstpass and UnityEngine, in that order of precedence.
		internal static List<Assembly> Assemblies
		{
			get
			{
				if (assemblies != null) return assemblies;
				assemblies = new List<Assembly>();
				foreach (string name in new[] { "Assembly-CSharp", "Assembly-CSharp-firstpass" })
				{
					try { assemblies.Add(Assembly.Load(name)); }
					catch (Exception) { }
				}
				assemblies.Add(typeof(Object).Assembly);
				return assemblies;
			}
		}

		static IEnumerable<Type> All(Assembly a)
		{
			try { return a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
		}

		// A type by its simple name (or full name), null when there is none.
		internal static Type Find(string name)
		{
			if (bySimpleName == null)
			{
				bySimpleName = new Dictionary<string, Type>();
				foreach (Assembly a in Assemblies)
					foreach (Type t in All(a))
						if (!t.IsNested && !t.Name.Contains('<') && !t.Name.Contains('`') && !bySimpleName.ContainsKey(t.Name))
							bySimpleName[t.Name] = t;
			}
			if (bySimpleName.TryGetValue(name, out Type found)) return found;
			foreach (Assembly a in Assemblies)
			{
				Type t = a.GetType(name);
				if (t != null) return t;
			}
			return null;
		}

		internal static Type Need(string name)
		{
			Type t = Find(name);
			if (t == null) throw new PlayerError("unknown type " + name);
			return t;
		}
	}

	// One step of a member path: a field or property by name, or a list/array index.
	internal sealed class Step
	{
		internal string member;
		internal int index = -1;

		public override string ToString() { return member ?? "[" + index + "]"; }
	}

	// NAME.TYPE.MEMBER resolved: the object, the GameObject, Transform or component, and the member steps.
	internal sealed class Target
	{
		internal GameObject gameObject;
		internal object owner;
		internal string typeName;
		internal List<Step> steps = new List<Step>();
	}

	internal static class Paths
	{
		const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject Object(string name)
		{
			GameObject go = Engine.FindAny(name);
			if (go == null) throw new PlayerError("unknown object " + name);
			return go;
		}

		// An object name as written: plain, or "in quotes" for names with blanks.
		internal static string Name(string word)
		{
			return Lines.IsQuoted(word) ? Lines.Unquote(word) : word;
		}

		// The GameObject, its Transform or its component named by TYPE (base types allowed).
		internal static object Part(GameObject go, string typeName)
		{
			if (typeName == "GameObject") return go;
			if (typeName == "Transform") return go.transform;
			Type type = Types.Need(typeName);
			Component c = go.GetComponent(type);
			if (c == null) throw new PlayerError(go.name + " has no " + typeName);
			return c;
		}

		// NAME.TYPE[.MEMBER...]; `minParts` is how many dot-separated parts must follow NAME (1: TYPE, 2: TYPE.MEMBER).
		internal static Target Resolve(string path, int minParts)
		{
			var target = new Target();
			List<string> parts;
			if (path.StartsWith("\""))
			{
				int end = Lines.QuoteEnd(path, 0);
				if (end < 0) throw new PlayerError("unclosed quote in " + path);
				target.gameObject = Object(Lines.Unquote(path.Substring(0, end + 1)));
				string rest = path.Substring(end + 1);
				if (rest.Length > 0 && rest[0] != '.') throw new PlayerError("expected . after the name in " + path);
				parts = rest.Length == 0 ? new List<string>() : Lines.Split(rest.Substring(1), '.');
			}
			else
			{
				List<string> all = Lines.Split(path, '.');
				// NAME may itself hold dots: take the shortest prefix that names an object and is followed by a type.
				int k = 0;
				for (int i = 1; i < all.Count; i++)
				{
					GameObject go = Engine.FindAny(string.Join(".", all.Take(i)));
					if (go == null) continue;
					bool typed = all[i] == "GameObject" || all[i] == "Transform" || Types.Find(all[i]) != null;
					if (target.gameObject == null || typed)
					{
						target.gameObject = go;
						k = i;
					}
					if (typed) break;
				}
				if (target.gameObject == null)
				{
					if (all.Count <= minParts) throw new PlayerError("expected NAME" + (minParts > 1 ? ".TYPE.MEMBER" : ".TYPE") + ": " + path);
					throw new PlayerError("unknown object " + all[0]);
				}
				parts = all.Skip(k).ToList();
			}
			if (parts.Count < minParts) throw new PlayerError("expected NAME" + (minParts > 1 ? ".TYPE.MEMBER" : ".TYPE") + ": " + path);
			if (parts.Count == 0)
			{
				target.owner = target.gameObject;
				target.typeName = "GameObject";
				return target;
			}
			target.typeName = parts[0];
			target.owner = Part(target.gameObject, parts[0]);
			foreach (string part in parts.Skip(1)) target.steps.AddRange(Steps(part));
			return target;
		}

		static IEnumerable<Step> Steps(string part)
		{
			int bracket = part.IndexOf('[');
			string member = bracket < 0 ? part : part.Substring(0, bracket);
			if (member.Length == 0) throw new PlayerError("expected a member name in " + part);
			yield return new Step { member = member };
			while (bracket >= 0)
			{
				int close = part.IndexOf(']', bracket);
				if (close < 0 || !int.TryParse(part.Substring(bracket + 1, close - bracket - 1), out int index) || index < 0)
					throw new PlayerError("bad index in " + part);
				yield return new Step { index = index };
				if (close + 1 == part.Length) break;
				if (part[close + 1] != '[') throw new PlayerError("bad index in " + part);
				bracket = close + 1;
			}
		}

		// A field or property (public or not, instance) of the type or its bases.
		internal static MemberInfo Member(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Instance);
				if (f != null) return f;
				PropertyInfo p = t.GetProperties(Instance).FirstOrDefault(x => x.Name == name && x.GetIndexParameters().Length == 0);
				if (p != null) return p;
			}
			throw new PlayerError(type.Name + " has no member " + name);
		}

		static Type TypeOf(MemberInfo m)
		{
			return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
		}

		static object Get(MemberInfo m, object owner)
		{
			if (m is FieldInfo f) return f.GetValue(owner);
			var p = (PropertyInfo)m;
			if (p.GetMethod == null) throw new PlayerError(p.DeclaringType.Name + "." + p.Name + " cannot be read");
			return p.GetValue(owner);
		}

		static void Set(MemberInfo m, object owner, object value)
		{
			if (m is FieldInfo f)
			{
				f.SetValue(owner, value);
				return;
			}
			var p = (PropertyInfo)m;
			if (p.SetMethod == null) throw new PlayerError(p.DeclaringType.Name + "." + p.Name + " cannot be set");
			p.SetValue(owner, value);
		}

		internal static Type ElementType(Type listType)
		{
			if (listType.IsArray) return listType.GetElementType();
			Type ilist = listType.IsGenericType && listType.GetGenericTypeDefinition() == typeof(IList<>)
				? listType
				: listType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));
			return ilist != null ? ilist.GetGenericArguments()[0] : typeof(object);
		}

		// The value at the end of the path.
		internal static object Read(Target target)
		{
			object value = target.owner;
			string at = target.typeName;
			foreach (Step step in target.steps)
			{
				if (value == null || (value is Object o && o == null)) throw new PlayerError(at + " is null");
				if (step.member != null)
				{
					value = Get(Member(value.GetType(), step.member), value);
					at += "." + step.member;
				}
				else
				{
					if (!(value is IList list)) throw new PlayerError(at + " is not a list");
					if (step.index >= list.Count) throw new PlayerError(at + " has no element " + step.index);
					value = list[step.index];
					at += "[" + step.index + "]";
				}
			}
			return value;
		}

		// Sets the member at the end of the path to the value that `parse` makes for its type, creating missing
		// nested objects and list elements and writing struct values back along the way.
		internal static void Write(Target target, Func<Type, object> parse)
		{
			if (target.steps.Count == 0) throw new PlayerError("expected NAME.TYPE.MEMBER");
			Apply(target.owner, 0, target.steps, parse, target.typeName);
		}

		static object Apply(object current, int k, List<Step> steps, Func<Type, object> parse, string at)
		{
			Step step = steps[k];
			bool last = k == steps.Count - 1;
			if (step.member != null)
			{
				MemberInfo m = Member(current.GetType(), step.member);
				Type type = TypeOf(m);
				at += "." + step.member;
				if (last)
				{
					Set(m, current, parse(type));
					return current;
				}
				object child = Get(m, current);
				bool made = false;
				if (child == null)
				{
					child = Create(type, at);
					made = true;
				}
				object after = Apply(child, k + 1, steps, parse, at);
				if (made || type.IsValueType || !ReferenceEquals(after, child)) Set(m, current, after);
				return current;
			}
			if (!(current is IList list)) throw new PlayerError(at + " is not a list");
			Type element = ElementType(current.GetType());
			at += "[" + step.index + "]";
			if (current is Array array)
			{
				if (step.index >= array.Length)
				{
					Array grown = Array.CreateInstance(element, step.index + 1);
					Array.Copy(array, grown, array.Length);
					for (int i = array.Length; i <= step.index; i++) grown.SetValue(Blank(element), i);
					current = list = grown;
				}
			}
			else
			{
				if (list.IsFixedSize && step.index >= list.Count) throw new PlayerError(at + " is out of range");
				while (list.Count <= step.index) list.Add(Blank(element));
			}
			if (last)
			{
				list[step.index] = parse(element);
				return current;
			}
			object item = list[step.index];
			if (item == null) item = Create(element, at);
			list[step.index] = Apply(item, k + 1, steps, parse, at);
			return current;
		}

		// A missing nested object, as Unity's serializer would have made it.
		static object Create(Type type, string at)
		{
			if (type == typeof(string)) return "";
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsValueType) return Activator.CreateInstance(type);
			if (typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface) throw new PlayerError(at + " is null");
			object made = Serialization.Make(type);
			if (!(made is IList)) Serialization.FillDefaults(made, 1);
			return made;
		}

		// A new list element: made like a nested object where possible, else the type's default.
		static object Blank(Type type)
		{
			if (typeof(Object).IsAssignableFrom(type)) return null;
			try { return Create(type, ""); }
			catch (PlayerError) { return type.IsValueType ? Activator.CreateInstance(type) : null; }
		}
	}
}
