// Stand-in for Unity's TextMesh: a text shown in the world, with its color and text as plain state.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		Color textColor = Color.white;
		string shown = "";

		public Color color { get { return textColor; } set { textColor = value; } }
		public string text { get { return shown; } set { shown = value; } }
	}
}
