// Stands in for the Unity player: loads scenes written as Player lines, drives frames, input and level loads, and prints
// what the game shows (stubs/Player/README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	public static class PlayerHost
	{
		static string scenes = ".";

		// Runs the Player: START's scene as a level load, then each line of `input`, writing to `output`.
		public static void Run(string scenesDir, string start, TextReader input, TextWriter output)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			scenes = string.IsNullOrEmpty(scenesDir) ? "." : scenesDir;
			Engine.Out = output;
			Engine.DataDir = scenes;
			Engine.LevelLoader = LoadScene;
			// A fixed seed, so random values repeat from run to run, unlike the Unity player,
			// which seeds UnityEngine.Random with a different value at each start.
			UnityEngine.Random.InitState(0);
			_ = Types.Assemblies;

			if (!string.IsNullOrEmpty(start)) Guarded(() => Engine.LoadLevelNow(start));
			string line;
			while (!Engine.quitRequested && (line = input.ReadLine()) != null)
				RunLine(line, Directory.GetCurrentDirectory());
			output.Flush();
		}

		// What a level load runs after the old objects are gone: `level NAME`, then DIR/NAME.scene when it exists.
		static void LoadScene(string name)
		{
			Engine.Log("level " + name);
			string path = Path.Combine(scenes, name + ".scene");
			if (File.Exists(path)) RunScene(path);
		}

		// Runs the lines of a scene file; file: paths in it are relative to its folder.
		public static void RunScene(string path)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(path));
			foreach (string line in File.ReadAllLines(path))
			{
				if (Engine.quitRequested) break;
				RunLine(line, folder);
			}
		}

		// Runs one line; one that cannot be run prints `error: ...` and the Player goes on.
		public static void RunLine(string line, string baseDir)
		{
			string text = Lines.StripComment(line).Trim();
			if (text.Length == 0) return;
			Guarded(() => Execute(Lines.Words(text), baseDir));
		}

		static void Guarded(Action action)
		{
			try { action(); }
			catch (Exception e) { Engine.Log("error: " + Describe(e)); }
		}

		static string Describe(Exception e)
		{
			while ((e is TargetInvocationException || e is TypeInitializationException) && e.InnerException != null) e = e.InnerException;
			if (e is PlayerError) return OneLine(e.Message);
			return e.GetType().Name + ": " + OneLine(e.Message) + GameFrame(e);
		}

		static string OneLine(string s) { return s.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' '); }

		// " (at Type.Method)" for the first frame of the game's code (or of the stand-ins for third-party code).
		static string GameFrame(Exception e)
		{
			foreach (StackFrame frame in new StackTrace(e, true).GetFrames())
			{
				MethodBase m = frame.GetMethod();
				Type type = m?.DeclaringType;
				if (type == null) continue;
				string assembly = type.Assembly.GetName().Name;
				if (assembly != "Assembly-CSharp" && assembly != "Assembly-CSharp-firstpass") continue;
				string method = m.Name;
				if (type.IsNested && type.Name.StartsWith("<"))
				{
					int close = type.Name.IndexOf('>');
					if (close > 1) method = type.Name.Substring(1, close - 1);
					type = type.DeclaringType;
				}
				string file = frame.GetFileName();
				string where = file != null && frame.GetFileLineNumber() > 0 ? ", " + Path.GetFileName(file) + ":" + frame.GetFileLineNumber() : "";
				return " (at " + type.Name + "." + method + where + ")";
			}
			return "";
		}

		static void Need(List<string> words, int min, int max, string usage)
		{
			if (words.Count < min || words.Count > max) throw new PlayerError("usage: " + usage);
		}

		static void Execute(List<string> words, string baseDir)
		{
			switch (words[0])
			{
				case "object":
					Need(words, 2, 3, "object NAME [PARENT]");
					MakeObject(Paths.Name(words[1]), words.Count > 2 ? Paths.Name(words[2]) : null);
					break;
				case "add":
					Need(words, 3, int.MaxValue, "add NAME TYPE...");
					Add(Paths.Object(Paths.Name(words[1])), words.Skip(2).ToList());
					break;
				case "set":
					Need(words, 3, 3, "set NAME.TYPE.MEMBER VALUE");
					Paths.Write(Paths.Resolve(words[1], 2), type => Values.Parse(words[2], type, baseDir));
					break;
				case "call":
					Need(words, 2, int.MaxValue, "call NAME.TYPE.METHOD [VALUE...]");
					Call(words[1], words.Skip(2).ToList(), baseDir);
					break;
				case "click":
					Need(words, 2, 2, "click NAME");
					Click(Paths.Object(Paths.Name(words[1])));
					break;
				case "frames":
					Need(words, 2, 2, "frames N");
					if (!int.TryParse(words[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) || n < 0)
						throw new PlayerError("bad frame count " + words[1]);
					for (int i = 0; i < n && !Engine.quitRequested; i++) Engine.Frame();
					break;
				case "press":
				case "hold":
				case "release":
					Need(words, 2, int.MaxValue, words[0] + " KEY...");
					foreach (KeyCode key in words.Skip(1).Select(Key).ToList())
					{
						if (words[0] == "press") Input.Press(key);
						else if (words[0] == "hold") Input.Hold(key);
						else Input.Release(key);
					}
					break;
				case "mouse":
					Need(words, 3, 3, "mouse X Y");
					Input.mouse = new Vector3(Coordinate(words[1]), Coordinate(words[2]), 0f);
					break;
				case "print":
					Need(words, 2, 2, "print NAME.TYPE.MEMBER");
					Engine.Log(Values.Format(Paths.Read(Paths.Resolve(words[1], 1))));
					break;
				case "screen":
					Need(words, 1, 1, "screen");
					Screen();
					break;
				default:
					throw new PlayerError("unknown line: " + words[0]);
			}
		}

		static void MakeObject(string name, string parent)
		{
			GameObject above = parent == null ? null : Paths.Object(parent);
			var go = new GameObject(name);
			if (above != null) go.transform.SetParentRaw(above.transform); // a new child sits at its parent's origin, as in a scene
		}

		static void Add(GameObject go, List<string> typeNames)
		{
			var types = new List<Type>();
			foreach (string name in typeNames)
			{
				Type type = Types.Need(name);
				if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) throw new PlayerError(name + " is not a component");
				types.Add(type);
			}
			foreach (Type type in types) go.AddComponent(type);
		}

		static KeyCode Key(string name)
		{
			if (Enum.TryParse(name, true, out KeyCode key) && !char.IsDigit(name[0]) && name[0] != '-') return key;
			throw new PlayerError("unknown key " + name);
		}

		static float Coordinate(string text)
		{
			if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) return v;
			throw new PlayerError("bad coordinate " + text);
		}

		// call NAME.TYPE.METHOD [VALUE...]: the first method of that name and argument count whose arguments parse.
		static void Call(string path, List<string> args, string baseDir)
		{
			List<string> parts = Lines.Split(path, '.');
			if (parts.Count < 3) throw new PlayerError("expected NAME.TYPE.METHOD: " + path);
			string methodName = parts[parts.Count - 1];
			string ownerPath = path.Substring(0, path.Length - methodName.Length - 1);
			Target target = Paths.Resolve(ownerPath, 1);
			object owner = target.steps.Count == 0 ? target.owner : Paths.Read(target);
			if (owner == null || (owner is Object o && o == null)) throw new PlayerError(ownerPath + " is null");

			var candidates = new List<MethodInfo>();
			for (Type t = owner.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && !m.ContainsGenericParameters && Fits(m, args.Count)
						&& !candidates.Any(c => c.GetBaseDefinition() == m.GetBaseDefinition() || SameSignature(c, m)))
						candidates.Add(m);
			if (candidates.Count == 0) throw new PlayerError(owner.GetType().Name + " has no method " + methodName + " taking " + args.Count + " argument" + (args.Count == 1 ? "" : "s"));

			PlayerError failed = null;
			foreach (MethodInfo m in candidates)
			{
				object[] values;
				try { values = Arguments(m, args, baseDir); }
				catch (PlayerError e)
				{
					failed = failed ?? e;
					continue;
				}
				object result = m.Invoke(m.IsStatic ? null : owner, values);
				if (m.ReturnType == typeof(void)) return;
				if (result is IEnumerator routine && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
				{
					if (!(owner is MonoBehaviour behaviour)) throw new PlayerError(methodName + " is a coroutine of a non-MonoBehaviour");
					behaviour.StartCoroutine(routine);
					return;
				}
				Engine.Log(Values.Format(result));
				return;
			}
			throw failed;
		}

		static bool Fits(MethodInfo m, int count)
		{
			ParameterInfo[] ps = m.GetParameters();
			return count <= ps.Length && count >= ps.Count(p => !p.IsOptional);
		}

		static bool SameSignature(MethodInfo a, MethodInfo b)
		{
			return a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));
		}

		static object[] Arguments(MethodInfo m, List<string> args, string baseDir)
		{
			ParameterInfo[] ps = m.GetParameters();
			var values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				if (ps[i].ParameterType.IsByRef) throw new PlayerError(m.Name + " takes a ref or out argument");
				values[i] = i < args.Count ? Values.Parse(args[i], ps[i].ParameterType, baseDir) : ps[i].DefaultValue;
			}
			return values;
		}

		// click NAME: the internal Press of the UI Button on NAME (onClick when active and interactable).
		static void Click(GameObject go)
		{
			Type buttonType = Types.Find("UnityEngine.UI.Button");
			if (buttonType == null) throw new PlayerError("no UI Button type");
			Component button = go.GetComponent(buttonType);
			if (button == null) throw new PlayerError(go.name + " has no Button");
			MethodInfo press = null;
			for (Type t = buttonType; t != null && press == null; t = t.BaseType)
				press = t.GetMethod("Press", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (press == null) throw new PlayerError("Button has no Press");
			// Press is called directly here, unlike a click in Unity, which reaches the Button
			// through an EventSystem raycast and OnPointerClick, so there a UI element lying over
			// the button or a missing EventSystem keeps the click from arriving.
			press.Invoke(button, null);
		}

		static readonly string[] TextTypes = { "UnityEngine.UI.Text", "UnityEngine.GUIText", "UnityEngine.TextMesh", "UILabel" };

		// screen: each active and enabled text component as `NAME: TEXT`, then what OnGUI drew in the last frame.
		static void Screen()
		{
			Type[] kinds = TextTypes.Select(Types.Find).Where(t => t != null).ToArray();
			var lines = new List<string>();
			foreach (GameObject go in Engine.objects.ToList())
			{
				if (go == null || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToList())
				{
					if (c == null || !kinds.Any(k => k.IsInstanceOfType(c)) || !Enabled(c)) continue;
					lines.Add(go.name + ": " + Shown(Member(c, "text")));
				}
			}
			Type gui = Types.Find("UnityEngine.GUI");
			object drawn = gui == null ? null : Static(gui, "drawn");
			if (drawn is IEnumerable entries)
				foreach (object entry in entries) lines.Add(Shown(entry is string s ? s : Values.Format(entry)));
			foreach (string l in lines) Engine.Log(l);
		}

		static string Shown(object text)
		{
			string s = text as string ?? (text == null ? "" : Values.Format(text));
			return s.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
		}

		static bool Enabled(Component c)
		{
			if (c is Behaviour b) return b.enabled;
			object enabled = null;
			try { enabled = Member(c, "enabled"); }
			catch (PlayerError) { }
			return !(enabled is bool on) || on;
		}

		static object Member(object owner, string name)
		{
			for (Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				PropertyInfo p = t.GetProperties(flags).FirstOrDefault(x => x.Name == name && x.GetIndexParameters().Length == 0 && x.GetMethod != null);
				if (p != null) return p.GetValue(owner);
				FieldInfo f = t.GetField(name, flags);
				if (f != null) return f.GetValue(owner);
			}
			throw new PlayerError(owner.GetType().Name + " has no member " + name);
		}

		static object Static(Type type, string name)
		{
			const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			PropertyInfo p = type.GetProperty(name, flags);
			if (p != null) return p.GetValue(null);
			FieldInfo f = type.GetField(name, flags);
			return f?.GetValue(null);
		}
	}
}
