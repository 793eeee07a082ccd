// Stand-in for Unity's Texture2D: an image of width x height pixels that scripts may fill.
namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		internal Color[] pixels = new Color[0];
		internal bool applied;

		internal Texture2D() { }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixels(Color[] colors)
		{
			pixels = (Color[])colors.Clone();
			applied = false;
		}

		public void Apply() { applied = true; }
	}
}
