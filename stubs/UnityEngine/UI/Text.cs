// Stand-in for Unity's UI Text: a uGUI text, with its font, sizes and text as plain state.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		Font textFont;
		int size = 14;
		int maxSize = 40;
		string shown = "";

		public Font font { get { return textFont; } set { textFont = value; } }
		public int fontSize { get { return size; } set { size = value; } }
		public int resizeTextMaxSize { get { return maxSize; } set { maxSize = value; } }
		public string text { get { return shown; } set { shown = value ?? ""; } }
	}
}
