// Stand-in for Unity's Debug: each log is one line on standard output.
namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Engine.Log(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Log(Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Log(Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		/// <summary>
		/// Break does nothing in this stub, while Unity pauses the editor.
		/// </summary>
		public static void Break() { }
	}
}
