// Stand-in for Unity's GUITexture: a legacy screen-space image, with its tint and pixel rectangle as plain state.
namespace UnityEngine
{
	public sealed class GUITexture : GUIElement
	{
		Color tint = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		Rect inset;
		internal Texture texture;

		public Color color { get { return tint; } set { tint = value; } }
		public Rect pixelInset { get { return inset; } set { inset = value; } }
	}
}
