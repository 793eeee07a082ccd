// Stand-in for Unity's SpriteRenderer: a Renderer that shows a Sprite.
namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
		Sprite shown;

		public Sprite sprite
		{
			get { return shown; }
			set { shown = value; }
		}
	}
}
