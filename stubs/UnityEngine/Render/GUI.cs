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
			// the frame's GUI event: a click of the left button (Mouse0) going down or up, at the mouse in GUI coordinates
			Event.currentEvent.type = Input.Down(KeyCode.Mouse0) ? EventType.mouseDown : Input.Up(KeyCode.Mouse0) ? EventType.mouseUp : Event.repaint;
			Event.currentEvent.mousePosition = new Vector3(Input.mouse.x, Screen.height - Input.mouse.y, 0f);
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

		// A grid of buttons, xCount a row; the mouse button going up over one selects it.
		public static int SelectionGrid(Rect position, int selected, GUIContent[] contents, int xCount, GUIStyle style)
		{
			Vector3 m = Event.current.mousePosition;
			// Any mouse-up over the grid selects a cell; Unity also needs the press to have begun
			// there.
			if (Event.current.type != EventType.mouseUp || !position.Contains(m) || contents.Length == 0) return selected;
			int rows = (contents.Length + xCount - 1) / xCount;
			int cell = (int)((m.y - position.y) * rows / position.height) * xCount + (int)((m.x - position.x) * xCount / position.width);
			return cell < contents.Length ? cell : selected;
		}
	}
}
