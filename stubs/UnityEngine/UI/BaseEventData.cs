// Stand-in for Unity's BaseEventData (and PointerEventData): the data sent with a uGUI event.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		internal EventSystem eventSystem;

		internal BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}
}
