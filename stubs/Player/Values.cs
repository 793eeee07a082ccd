// Stands in for the Unity player: reading VALUEs of the Player's lines by their target type, and printing values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	/// <summary>
	/// Turns the text of a VALUE into an object of the asked type, and turns values back into text
	/// for printing. Parse trims the text and unwraps Nullable. It then tries each kind in a fixed
	/// order: null, object, quoted strings and chars, true/false, enum names (exact case before any
	/// case), and invariant-culture numbers. After those come @ references resolved through Paths
	/// and Engine, quoted names for asset types, and file: paths relative to baseDir. Last are
	/// bracketed lists, whose items go back through Parse, then rgba colors and parenthesized
	/// vectors. An object target goes to Infer, which judges the kind from the text's shape and
	/// tries int before float. Any text that fits no branch becomes a PlayerError naming the text
	/// and the type.
	/// </summary>
	internal static class Values
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		static PlayerError Bad(string text, Type type)
		{
			return new PlayerError("bad value " + text + " for " + TypeName(type));
		}

		static string TypeName(Type type)
		{
			if (type == typeof(float)) return "float";
			if (type == typeof(int)) return "int";
			if (type == typeof(string)) return "string";
			if (type == typeof(bool)) return "bool";
			if (type == typeof(double)) return "double";
			if (type == typeof(long)) return "long";
			if (type.IsGenericType)
				return type.Name.Substring(0, type.Name.IndexOf('`')) + "<" + string.Join(", ", type.GetGenericArguments().Select(TypeName)) + ">";
			return type.Name;
		}

		// The value that `text` gives for `type`; files are read relative to `baseDir`.
		internal static object Parse(string text, Type type, string baseDir)
		{
			text = text.Trim();
			if (text.Length == 0) throw new PlayerError("missing value for " + TypeName(type));
			Type underlying = Nullable.GetUnderlyingType(type);
			if (underlying != null)
			{
				if (text == "null") return null;
				type = underlying;
			}
			if (text == "null")
			{
				if (!type.IsValueType) return null;
				throw Bad(text, type);
			}
			if (type == typeof(object)) return Infer(text, baseDir);
			if (type == typeof(string))
			{
				if (Lines.IsQuoted(text)) return Lines.Unquote(text);
				throw new PlayerError("expected \"text\" for string: " + text);
			}
			if (type == typeof(char))
			{
				string s = Lines.IsQuoted(text) ? Lines.Unquote(text) : null;
				if (s != null && s.Length == 1) return s[0];
				throw Bad(text, type);
			}
			if (type == typeof(bool))
			{
				if (text == "true") return true;
				if (text == "false") return false;
				throw Bad(text, type);
			}
			if (type.IsEnum) return Enumerated(text, type);
			if (type.IsPrimitive || type == typeof(decimal)) return Number(text, type);
			if (text.StartsWith("@")) return Reference(text.Substring(1), type);
			if (Lines.IsQuoted(text) && typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && !type.IsAbstract)
			{
				// an asset (material, sound, sprite...) named in the Inspector: missing art is a blank placeholder
				var asset = (Object)Activator.CreateInstance(type, true);
				asset.name = Lines.Unquote(text);
				return asset;
			}
			if (text.StartsWith("file:")) return Fit(File(text.Substring(5), baseDir), type, text);
			if (text.StartsWith("[") && text.EndsWith("]") && (type.IsArray || IsList(type))) return Sequence(text, type, baseDir);
			if (text.StartsWith("rgba(") && text.EndsWith(")") && type == typeof(Color))
			{
				float[] c = Floats(text.Substring(4), 4, 4, type);
				return new Color(c[0], c[1], c[2], c[3]);
			}
			if (text.StartsWith("(") && text.EndsWith(")"))
			{
				if (type == typeof(Vector3))
				{
					float[] v = Floats(text, 2, 3, type);
					return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
				}
				if (type.FullName == "UnityEngine.Vector2")
				{
					float[] v = Floats(text, 2, 2, type);
					return Activator.CreateInstance(type, v[0], v[1]);
				}
			}
			throw Bad(text, type);
		}

		static object Enumerated(string text, Type type)
		{
			if (Enum.TryParse(type, text, false, out object exact)) return exact;
			if (Enum.TryParse(type, text, true, out object loose)) return loose;
			throw new PlayerError("bad value " + text + " for " + type.Name + " (one of " + string.Join(", ", Enum.GetNames(type)) + ")");
		}

		static object Number(string text, Type type)
		{
			try
			{
				switch (Type.GetTypeCode(type))
				{
					case TypeCode.Single: return float.Parse(text, NumberStyles.Float, Inv);
					case TypeCode.Double: return double.Parse(text, NumberStyles.Float, Inv);
					case TypeCode.Decimal: return decimal.Parse(text, NumberStyles.Float, Inv);
					case TypeCode.UInt64: return ulong.Parse(text, NumberStyles.Integer, Inv);
					case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
					case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64:
						return Convert.ChangeType(long.Parse(text, NumberStyles.Integer, Inv), type, Inv);
				}
			}
			catch (FormatException) { }
			catch (OverflowException) { }
			throw Bad(text, type);
		}

		static float[] Floats(string text, int min, int max, Type type)
		{
			List<string> parts = Lines.Split(text.Substring(1, text.Length - 2), ',');
			if (parts.Count < min || parts.Count > max) throw Bad(text, type);
			var values = new float[parts.Count];
			for (int i = 0; i < parts.Count; i++)
				if (!float.TryParse(parts[i].Trim(), NumberStyles.Float, Inv, out values[i])) throw Bad(text, type);
			return values;
		}

		static bool IsList(Type type)
		{
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return true;
			return type.IsInterface && type.IsGenericType && type.IsAssignableFrom(typeof(List<>).MakeGenericType(type.GetGenericArguments()[0]));
		}

		static object Sequence(string text, Type type, string baseDir)
		{
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			string inner = text.Substring(1, text.Length - 2);
			List<string> parts = inner.Trim().Length == 0 ? new List<string>() : Lines.Split(inner, ',');
			var items = parts.Select(p => Parse(p, element, baseDir)).ToList();
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(element, items.Count);
				for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
				return array;
			}
			var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
			foreach (object item in items) list.Add(item);
			return list;
		}

		// @NAME (a GameObject) or @NAME.TYPE (its GameObject, Transform or component), fitted to the asked type.
		static object Reference(string text, Type type)
		{
			object found;
			GameObject whole = Engine.FindAny(Paths.Name(text));
			if (whole != null) found = whole;
			else
			{
				Target t = Paths.Resolve(text, 1);
				if (t.steps.Count > 0) throw new PlayerError("expected @NAME or @NAME.TYPE: @" + text);
				found = t.owner;
			}
			if (type.IsInstanceOfType(found)) return found;
			GameObject go = found as GameObject ?? (found as Component)?.gameObject;
			if (go != null)
			{
				if (type == typeof(GameObject)) return go;
				if (typeof(Component).IsAssignableFrom(type))
				{
					Component c = go.GetComponent(type);
					if (c != null) return c;
					throw new PlayerError(go.name + " has no " + type.Name);
				}
			}
			throw Bad("@" + text, type);
		}

		// file:PATH: a TextAsset named after the file, holding its text.
		static TextAsset File(string path, string baseDir)
		{
			if (Lines.IsQuoted(path)) path = Lines.Unquote(path);
			string full = Path.IsPathRooted(path) ? path : Path.Combine(baseDir ?? ".", path);
			if (!System.IO.File.Exists(full)) throw new PlayerError("no file " + path);
			return new TextAsset(Path.GetFileNameWithoutExtension(full), System.IO.File.ReadAllText(full));
		}

		static object Fit(object value, Type type, string text)
		{
			if (type.IsInstanceOfType(value)) return value;
			throw Bad(text, type);
		}

		// A value for a target of type object: its kind is read from its text.
		static object Infer(string text, string baseDir)
		{
			if (Lines.IsQuoted(text)) return Lines.Unquote(text);
			if (text == "true") return true;
			if (text == "false") return false;
			if (text.StartsWith("@")) return Reference(text.Substring(1), typeof(object));
			if (text.StartsWith("file:")) return File(text.Substring(5), baseDir);
			if (text.StartsWith("rgba(") && text.EndsWith(")")) return Parse(text, typeof(Color), baseDir);
			if (text.StartsWith("(") && text.EndsWith(")")) return Parse(text, typeof(Vector3), baseDir);
			if (text.StartsWith("[") && text.EndsWith("]")) return Parse(text, typeof(object[]), baseDir);
			if (int.TryParse(text, NumberStyles.Integer, Inv, out int i)) return i;
			if (float.TryParse(text, NumberStyles.Float, Inv, out float f)) return f;
			throw new PlayerError("bad value " + text);
		}

		// A value as `print` shows it.
		internal static string Format(object value)
		{
			if (value == null) return "null";
			if (value is Object o) return o == null ? "null" : o.name;
			if (value is string s) return s;
			if (value is bool b) return b ? "true" : "false";
			if (value is float f) return f.ToString("R", Inv);
			if (value is double d) return d.ToString("R", Inv);
			if (value is IFormattable n && (value.GetType().IsPrimitive || value is decimal)) return n.ToString(null, Inv);
			if (value is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
			return value.ToString();
		}
	}
}
