// Stand-in for Unity's ExecuteEvents: sends a uGUI event to the components of an object that handle it.
using System.Linq;

namespace UnityEngine.EventSystems
{
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		static readonly EventFunction<ISubmitHandler> submit = (handler, eventData) => handler.OnSubmit(eventData);

		public static EventFunction<ISubmitHandler> submitHandler { get { return submit; } }

		// Runs the function on each enabled component of the (active) object that implements T; true if any did.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
		{
			if (target == null || !target.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in target.components.ToList())
			{
				if (c.destroyed || !(c is T)) continue;
				if (c is Behaviour b && !b.enabled) continue;
				any = true;
				try { functor((T)(object)c, eventData); }
				catch (System.Exception e) { Engine.Report(e); }
			}
			return any;
		}
	}
}
