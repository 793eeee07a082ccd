// Stand-in for Unity's immediate-mode GUI: nothing is drawn; what OnGUI draws in a frame is recorded as lines.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		// What OnGUI drew this frame: "label TEXT", "box TEXT", "texture NAME" (or "texture null").
		internal static List<string> drawn = new List<string>();
		static Color tint = Color.white;

		// Called by the engine before each frame's OnGUI pass.
		internal static void BeginFrame()
		{
			drawn.Clear();
			tint = Color.white;
			GUIUtility.BeginFrame();
		}

		public static Color color { get { return tint; } set { tint = value; } }

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			drawn.Add("label " + (content == null ? "" : content.text));
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			drawn.Add("box " + text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("texture " + (image == null ? "null" : image.name));
		}

		// A grid of buttons; with no clicks handled here, the selection stays the one given.
		public static int SelectionGrid(Rect position, int selected, GUIContent[] contents, int xCount, GUIStyle style)
		{
			return selected;
		}
	}
}
