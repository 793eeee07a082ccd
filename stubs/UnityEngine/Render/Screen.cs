// Stand-in for Unity's Screen: the window's size and mode, the resolutions offered, and the cursor.
namespace UnityEngine
{
	public static class Screen
	{
		static readonly Resolution[] offered =
		{
			Make(800, 600), Make(1024, 768), Make(1280, 720), Make(1366, 768), Make(1920, 1080)
		};
		static Resolution current = Make(1280, 720);
		static bool full;
		static bool cursor = true;

		static Resolution Make(int w, int h)
		{
			var r = new Resolution();
			r.width = w;
			r.height = h;
			return r;
		}

		public static int width { get { return current.width; } }
		public static int height { get { return current.height; } }
		public static Resolution currentResolution { get { return current; } }
		public static Resolution[] resolutions { get { return (Resolution[])offered.Clone(); } }
		public static bool fullScreen { get { return full; } set { full = value; } }
		public static bool showCursor { get { return cursor; } set { cursor = value; } }

		/// <summary>
		/// The refresh rate is ignored here, while Unity uses it in full-screen mode.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
		{
			current = Make(width, height);
			full = fullscreen;
		}
	}
}
