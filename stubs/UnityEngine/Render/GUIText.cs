// Stand-in for Unity's GUIText: a legacy screen-space text, with its color and text as plain state.
namespace UnityEngine
{
	public sealed class GUIText : GUIElement
	{
		Color textColor = Color.white;
		string shown = "";

		public Color color { get { return textColor; } set { textColor = value; } }
		public string text { get { return shown; } set { shown = value; } }
	}
}
