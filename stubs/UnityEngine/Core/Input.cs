// Stand-in for Unity's Input: keys and mouse come from the Player (press, hold, release, mouse).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		/// <summary>
		/// Key state comes only from Press, Hold and Release, applied at the next BeginFrame; Unity
		/// reads the devices.
		/// </summary>
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<KeyCode> toPress = new List<KeyCode>(), toHold = new List<KeyCode>(), toRelease = new List<KeyCode>(), pressed = new List<KeyCode>();
		internal static Vector3 mouse;
		internal static readonly List<string> joysticks = new List<string>();

		internal static void Press(KeyCode k) { toPress.Add(k); }
		internal static void Hold(KeyCode k) { toHold.Add(k); }
		internal static void Release(KeyCode k) { toRelease.Add(k); }

		internal static bool Held(KeyCode k) { return held.Contains(k); }
		internal static bool Down(KeyCode k) { return down.Contains(k); }
		internal static bool Up(KeyCode k) { return up.Contains(k); }
		internal static IEnumerable<KeyCode> DownNow { get { return down; } }

		// Keys pressed last frame go up, then the queued keys go down.
		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			// A key from Press is held one frame, then released here.
			toRelease.AddRange(pressed);
			pressed.Clear();
			foreach (KeyCode k in toRelease)
				if (held.Remove(k)) up.Add(k);
			foreach (KeyCode k in toPress)
			{
				if (held.Add(k)) down.Add(k);
				pressed.Add(k);
			}
			foreach (KeyCode k in toHold)
				if (held.Add(k)) down.Add(k);
			toPress.Clear();
			toHold.Clear();
			toRelease.Clear();
		}

		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static string[] GetJoystickNames() { return joysticks.ToArray(); }
	}
}
