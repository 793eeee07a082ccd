// Stand-in for Unity's GUIStyle (and GUIStyleState): a GUI control's look as plain state; heights are lines x line height.
using System;

namespace UnityEngine
{
	[Serializable]
	public sealed class GUIStyle
	{
		internal const float lineHeight = 16f;
		internal string name = "";
		GUIStyleState normalState = new GUIStyleState();
		GUIStyleState hoverState = new GUIStyleState();
		GUIStyleState onHoverState = new GUIStyleState();
		RectOffset paddingOffset = new RectOffset();

		public GUIStyle() { }

		public GUIStyleState normal { get { return normalState; } set { normalState = value; } }
		public GUIStyleState hover { get { return hoverState; } set { hoverState = value; } }
		public GUIStyleState onHover { get { return onHoverState; } set { onHoverState = value; } }
		public RectOffset padding { get { return paddingOffset; } set { paddingOffset = value; } }

		public float CalcHeight(GUIContent content, float width)
		{
			string text = content == null ? "" : content.text ?? "";
			return lineHeight * text.Split('\n').Length;
		}

		// A style named in the GUI skin ("button", "box", ...).
		public static implicit operator GUIStyle(string str)
		{
			return new GUIStyle { name = str ?? "" };
		}
	}

	[Serializable]
	public sealed class GUIStyleState
	{
		Texture2D backgroundTexture;
		Color color = Color.black;

		public Texture2D background { get { return backgroundTexture; } set { backgroundTexture = value; } }
		public Color textColor { get { return color; } set { color = value; } }
	}
}
