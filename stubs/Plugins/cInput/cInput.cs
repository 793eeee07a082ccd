// Stand-in for the cInput asset (Roidz): named actions bound to keys, read through UnityEngine.Input.
// Written from its callers in src: InputController, ButtonSetup, InputReader, cContoller, KratSpriteManager, menus.
// Key names are Unity KeyCode names ("Space", "LeftArrow", "A"), pad names from Keys ("Xbox1A"), or "None".
// Names that are no key here (stick and trigger directions, "Joy1 Axis 1-") are never pressed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class cInput : MonoBehaviour
{
	class Binding
	{
		public string[] defaults = new string[2];
		public string[] keys = new string[2];
	}

	class AxisDef
	{
		public string negative, positive;
	}

	static readonly Dictionary<string, Binding> actions = new Dictionary<string, Binding>();
	static readonly Dictionary<string, AxisDef> axes = new Dictionary<string, AxisDef>();
	static readonly Dictionary<string, string[]> loaded = new Dictionary<string, string[]>();
	static readonly Dictionary<string, KeyCode[]> keyCache = new Dictionary<string, KeyCode[]>();
	static string filePath;

	// a ChangeKey that waits for the next key pressed
	static string waitAction;
	static int waitInput;
	static bool waitMouseBut, waitJoyBut, waitKeyb;
	static int waitSince;
	static cInput driver;
	static int lastPolled = -1;

	// When false, a ChangeKey that binds a key another action uses is refused (the binding stays).
	public static bool allowDuplicates;

	// Set by the game's rebinding screen (cContoller); kept for it.
	public static bool getKeyButton;

	// cInput's pad names: the first pad's buttons.
	static readonly Dictionary<string, int> padButtons = new Dictionary<string, int>
	{
		{ Keys.Xbox1A, 0 }, { Keys.Xbox1B, 1 }, { Keys.Xbox1X, 2 },
		{ Keys.Xbox1BumperLeft, 4 }, { Keys.Xbox1BumperRight, 5 },
		{ Keys.Xbox1Back, 6 }, { Keys.Xbox1Start, 7 },
	};

	// ---- defining and changing bindings ----

	public static void SetKey(string action, string primary, string secondary)
	{
		Binding b;
		if (!actions.TryGetValue(action, out b))
		{
			b = new Binding();
			actions[action] = b;
		}
		b.defaults[0] = Norm(primary);
		b.defaults[1] = Norm(secondary);
		string[] saved;
		if (loaded.TryGetValue(action, out saved))
		{
			b.keys[0] = saved[0];
			b.keys[1] = saved[1];
		}
		else
		{
			b.keys[0] = b.defaults[0];
			b.keys[1] = b.defaults[1];
		}
	}

	public static void SetAxis(string description, string negativeInput, string positiveInput, float sensitivity, float gravity, float deadzone)
	{
		axes[description] = new AxisDef { negative = negativeInput, positive = positiveInput };
	}

	public static void ChangeKey(string action, string primary, string secondary)
	{
		Binding b;
		if (!actions.TryGetValue(action, out b)) return;
		string p = Norm(primary), s = Norm(secondary);
		if (!allowDuplicates && (UsedElsewhere(action, p) || UsedElsewhere(action, s))) return;
		b.keys[0] = p;
		b.keys[1] = s;
	}

	// Binds the next key pressed (from the next frame on) to input 1 (primary) or 2 (secondary) of the action.
	public static void ChangeKey(string action, int input, bool mouseAx, bool mouseBut, bool joyAx, bool joyBut, bool keyb)
	{
		if (!actions.ContainsKey(action) || (input != 1 && input != 2)) return;
		waitAction = action;
		waitInput = input;
		waitMouseBut = mouseBut;
		waitJoyBut = joyBut;
		waitKeyb = keyb;
		waitSince = Engine.frameCount;
		if (driver == null)
		{
			GameObject go = new GameObject("cInput");
			DontDestroyOnLoad(go);
			driver = go.AddComponent<cInput>();
		}
	}

	public static void ResetInputs()
	{
		foreach (Binding b in actions.Values)
		{
			b.keys[0] = b.defaults[0];
			b.keys[1] = b.defaults[1];
		}
	}

	// ---- reading ----

	public static bool GetKey(string action) { return Any(action, Input.Held); }
	public static bool GetKeyDown(string action) { return Any(action, Input.Down); }
	public static bool GetButton(string action) { return Any(action, Input.Held); }
	public static bool GetButtonDown(string action) { return Any(action, Input.Down); }
	public static bool GetButtonUp(string action) { return Any(action, Input.Up); }

	public static float GetAxisRaw(string axis)
	{
		AxisDef a;
		if (!axes.TryGetValue(axis, out a)) return 0f;
		float v = 0f;
		if (GetKey(a.positive)) v += 1f;
		if (GetKey(a.negative)) v -= 1f;
		return v;
	}

	public static float GetAxis(string axis) { return GetAxisRaw(axis); }

	public static string GetText(string action, int input)
	{
		Binding b;
		if (!actions.TryGetValue(action, out b) || (input != 1 && input != 2)) return "";
		return b.keys[input - 1];
	}

	// ---- the bindings file: lines action=primary,secondary ----

	public static void setInputFilePath(string path)
	{
		filePath = path;
		if (!File.Exists(path)) return;
		foreach (string line in File.ReadAllLines(path))
		{
			int eq = line.IndexOf('=');
			if (eq <= 0) continue;
			string action = line.Substring(0, eq);
			string[] two = line.Substring(eq + 1).Split(',');
			string[] keys = { Norm(two[0]), Norm(two.Length > 1 ? two[1] : "") };
			loaded[action] = keys;
			Binding b;
			if (actions.TryGetValue(action, out b))
			{
				b.keys[0] = keys[0];
				b.keys[1] = keys[1];
			}
		}
	}

	public static void SaveConfig()
	{
		if (string.IsNullOrEmpty(filePath)) return;
		string dir = Path.GetDirectoryName(filePath);
		if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
		File.WriteAllLines(filePath, actions.Select(kv => kv.Key + "=" + kv.Value.keys[0] + "," + kv.Value.keys[1]));
	}

	// ---- the frame driver: the waiting ChangeKey ----

	void Update()
	{
		if (lastPolled == Engine.frameCount) return;
		lastPolled = Engine.frameCount;
		if (waitAction == null || Engine.frameCount == waitSince) return;
		foreach (KeyCode k in Input.DownNow)
		{
			string name = Accepts(k);
			if (name == null) continue;
			string action = waitAction;
			int input = waitInput;
			waitAction = null;
			Binding b;
			if (!actions.TryGetValue(action, out b)) return;
			if (!allowDuplicates && UsedElsewhere(action, name)) return;
			b.keys[input - 1] = name;
			return;
		}
	}

	// The name to bind for key k, or null when the waiting ChangeKey does not take that kind of key.
	static string Accepts(KeyCode k)
	{
		string n = k.ToString();
		if (n.StartsWith("Mouse")) return waitMouseBut ? n : null;
		if (n.StartsWith("Joystick"))
		{
			if (!waitJoyBut) return null;
			foreach (var pb in padButtons)
				if (k == KeyCode.JoystickButton0 + pb.Value || k == KeyCode.Joystick1Button0 + pb.Value) return pb.Key;
			return n;
		}
		return waitKeyb ? n : null;
	}

	// ---- helpers ----

	static string Norm(string name) { return string.IsNullOrEmpty(name) ? "None" : name; }

	static bool UsedElsewhere(string action, string name)
	{
		if (name == "None") return false;
		foreach (var kv in actions)
			if (kv.Key != action && (kv.Value.keys[0] == name || kv.Value.keys[1] == name)) return true;
		return false;
	}

	static bool Any(string action, Func<KeyCode, bool> test)
	{
		Binding b;
		if (action == null || !actions.TryGetValue(action, out b)) return false;
		for (int i = 0; i < 2; i++)
			foreach (KeyCode k in KeysOf(b.keys[i]))
				if (test(k)) return true;
		return false;
	}

	// The KeyCodes a key name stands for (none for names that are no key here).
	static KeyCode[] KeysOf(string name)
	{
		KeyCode[] ks;
		if (keyCache.TryGetValue(name, out ks)) return ks;
		int pad;
		KeyCode k;
		if (padButtons.TryGetValue(name, out pad))
			ks = new[] { KeyCode.JoystickButton0 + pad, KeyCode.Joystick1Button0 + pad };
		else if (name != "None" && !char.IsDigit(name[0]) && name[0] != '-' && Enum.TryParse(name, false, out k) && Enum.IsDefined(typeof(KeyCode), k))
			ks = new[] { k };
		else
			ks = new KeyCode[0];
		keyCache[name] = ks;
		return ks;
	}
}
