// Stand-in for Unity's Application: level loads (at the end of the frame), the level's name, URLs and quitting.
namespace UnityEngine
{
	public static class Application
	{
		internal static string level = "";
		internal static bool loading;

		public static string loadedLevelName { get { return level; } }
		public static bool isLoadingLevel { get { return loading; } }
		/// <summary>
		/// Always false here; Unity gives true when running inside the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }

		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
			loading = true;
		}

		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }

		public static void Quit() { Engine.Quit(); }
	}
}
