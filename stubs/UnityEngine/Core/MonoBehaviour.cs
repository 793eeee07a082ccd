// Stand-in for Unity's MonoBehaviour: the game's scripts, their lifecycle and their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public override bool enabled
		{
			get { return enabledField; }
			set
			{
				if (value == enabledField) return;
				enabledField = value;
				// as in Unity, a behaviour enabled again goes to the end of the update order
				if (value && Engine.behaviours.Remove(this)) Engine.behaviours.Add(this);
				if (awoken && !destroyed && gameObject.activeInHierarchy) Messages.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}

		// Awake once, then OnEnable when enabled: what Unity does when the object becomes active.
		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Messages.Call(this, "Awake");
			}
			if (enabledField && !destroyed && gameObject.activeInHierarchy) Messages.Call(this, "OnEnable");
		}

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }

		public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, value, true); }

		Coroutine StartCoroutine(string methodName, object value, bool hasArg)
		{
			MethodInfo method = Messages.Pick(GetType(), methodName, value, hasArg);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)Messages.Invoke(this, method, value);
			return routine == null ? null : Coroutine.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.method == methodName).ToList()) c.Stop();
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.routine == routine).ToList()) c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this).ToList()) c.Stop();
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A running coroutine: stepped by the engine after Update (null, WaitForSeconds in game time, a nested
	// coroutine) or at the end of the frame (WaitForEndOfFrame).
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal int readyFrame;
		internal float wakeTime = -1f;
		internal bool endOfFrame;
		internal Coroutine waitingOn;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		internal bool Ready
		{
			get { return !done && waitingOn == null && !endOfFrame && readyFrame <= Engine.frameCount && (wakeTime < 0f || Time.time >= wakeTime); }
		}

		internal void Step()
		{
			while (!done)
			{
				bool more;
				try { more = routine.MoveNext(); }
				catch (Exception e) { Engine.Report(e); more = false; }
				if (done) return;
				if (!more) { Finish(); return; }
				object current = routine.Current;
				wakeTime = -1f;
				endOfFrame = false;
				readyFrame = Engine.frameCount + 1;
				if (current is WaitForSeconds w) wakeTime = Time.time + w.seconds;
				else if (current is WaitForEndOfFrame) endOfFrame = true;
				else if (current is IEnumerator nested) current = Start(owner, nested, null);
				if (current is Coroutine child && !child.done) waitingOn = child;
				return;
			}
		}

		internal void Stop()
		{
			done = true;
			Engine.coroutines.Remove(this);
		}

		void Finish()
		{
			Stop();
			foreach (Coroutine waiter in Engine.coroutines.Where(c => c.waitingOn == this).ToList())
			{
				waiter.waitingOn = null;
				waiter.Step();
			}
		}
	}
}
