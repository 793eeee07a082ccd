// Stand-in for Unity's GUIUtility (and FocusType): control ids for the GUI controls and the one that is hot.
namespace UnityEngine
{
	public enum FocusType
	{
		Passive = 2
	}

	public static class GUIUtility
	{
		static int nextId = 1;
		static int hot;

		/// <summary>
		/// Ids depend only on call order; the hint and focus arguments are ignored, unlike Unity.
		/// </summary>
		internal static void BeginFrame() { nextId = 1; }

		// A new id for each control of the OnGUI pass, in the order they ask.
		public static int GetControlID(int hint, FocusType focus) { return nextId++; }

		public static int hotControl { get { return hot; } set { hot = value; } }
	}
}
