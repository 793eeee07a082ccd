// The engine loop of the Unity stand-in: the live objects, one frame of 1/60 s, destroys and level loads.
// Internal: the Player (stubs/Player) drives it; the game sees only Unity's API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	internal static class Engine
	{
		internal const float FrameTime = 1f / 60f;
		internal static TextWriter Out = Console.Out;
		internal static string DataDir = ".";
		internal static int frameCount;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
		internal static readonly List<string> levels = new List<string>();
		internal static Action<string> LevelLoader;
		internal static string pendingLevel;
		internal static bool quitRequested;

		internal static void Log(string line) { Out.WriteLine(line); Out.Flush(); }

		internal static void Report(Exception e)
		{
			var frame = new System.Diagnostics.StackTrace(e).GetFrames().FirstOrDefault(f => f.GetMethod() != null);
			string at = frame == null ? "" : " (at " + frame.GetMethod().DeclaringType?.Name + "." + frame.GetMethod().Name + ")";
			Log(e.GetType().Name + ": " + e.Message + at);
		}

		internal static bool PathMatches(GameObject g, string path)
		{
			bool anchored = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			Transform t = g.transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.gameObject.name != parts[i]) return false;
			return !anchored || t == null;
		}

		internal static GameObject FindAny(string path) { return objects.FirstOrDefault(g => !g.destroyed && PathMatches(g, path)); }

		internal static IEnumerable<T> Live<T>()
		{
			return objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).Where(c => !c.destroyed).OfType<T>();
		}

		static List<MonoBehaviour> Running()
		{
			return behaviours.Where(b => !b.destroyed && b.awoken && b.enabledField && b.gameObject.activeInHierarchy).ToList();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Running())
				if (b.started && b.enabledField && b.gameObject.activeInHierarchy) Messages.Call(b, message);
		}

		internal static void Frame()
		{
			frameCount++;
			Input.BeginFrame();
			Time.Advance(FrameTime);
			foreach (MonoBehaviour b in Running())
				if (!b.started && b.enabledField && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Messages.Call(b, "Start");
				}
			// Trigger messages come from here once a frame. Nothing in this loop sends
			// FixedUpdate, which Unity calls on its fixed timestep.
			Physics.Step();
			Each("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (c.Ready) c.Step();
			Each("LateUpdate");
			GUI.BeginFrame();
			Each("OnGUI");
			foreach (Coroutine c in coroutines.ToList())
				if (c.endOfFrame && !c.done && c.waitingOn == null)
				{
					c.endOfFrame = false;
					c.Step();
				}
			foreach (var timed in timedDestroys.Where(d => d.Key <= Time.time).ToList())
			{
				timedDestroys.Remove(timed);
				toDestroy.Add(timed.Value);
			}
			DestroyPending();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(level);
			}
		}

		internal static void DestroyPending()
		{
			while (toDestroy.Count > 0)
			{
				List<Object> doomed = toDestroy.ToList();
				toDestroy.Clear();
				foreach (Object o in doomed) DestroyNow(o);
			}
		}

		static void Farewell(MonoBehaviour m)
		{
			if (m.destroyed || !m.awoken) return;
			if (m.enabledField && m.gameObject.activeInHierarchy) Messages.Call(m, "OnDisable");
			Messages.Call(m, "OnDestroy");
			m.StopAllCoroutines();
		}

		/// <summary>
		/// Destroying a Transform destroys its whole object in this stub. Unity refuses with an
		/// error and keeps the Transform.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				List<GameObject> tree = g.transform.Tree().Select(t => t.gameObject).ToList();
				foreach (GameObject each in tree)
					foreach (Component c in each.components.ToList())
						if (c is MonoBehaviour m) Farewell(m);
				g.transform.SetParentRaw(null);
				foreach (GameObject each in tree)
				{
					each.destroyed = true;
					foreach (Component c in each.components)
					{
						c.destroyed = true;
						if (c is MonoBehaviour m) behaviours.Remove(m);
					}
					objects.Remove(each);
				}
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c)
			{
				if (c is MonoBehaviour m)
				{
					Farewell(m);
					behaviours.Remove(m);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		internal static void LoadLevelNow(string name)
		{
			Application.loading = true;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
			DestroyPending();
			foreach (Coroutine c in coroutines.Where(c => c.owner.destroyed).ToList()) c.Stop();
			Application.level = name;
			if (!levels.Contains(name)) levels.Add(name);
			if (LevelLoader != null) LevelLoader(name);
			foreach (MonoBehaviour b in behaviours.ToList())
				if (!b.destroyed && b.awoken && b.gameObject.activeInHierarchy) Messages.Deliver(b, "OnLevelWasLoaded", levels.IndexOf(name), true);
			Application.loading = false;
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				if (!b.destroyed && b.awoken) Messages.Call(b, "OnApplicationQuit");
			quitRequested = true;
		}
	}
}
