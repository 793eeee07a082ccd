// Stand-in for Unity's Event (and EventType): the GUI event being handled; the host sets its kind and position.
namespace UnityEngine
{
	public enum EventType
	{
		mouseDown = 0,
		mouseUp = 1
	}

	public sealed class Event
	{
		// What an OnGUI pass sees when no mouse event is set: Unity's Repaint.
		internal const EventType repaint = (EventType)7;
		internal static Event currentEvent = new Event();
		internal EventType type = repaint;
		Vector3 mouse;

		internal Event() { }

		public static Event current { get { return currentEvent; } }

		// GUI coordinates: pixels from the top-left corner.
		public Vector3 mousePosition { get { return mouse; } set { mouse = value; } }

		public EventType GetTypeForControl(int controlID) { return type; }
	}
}
