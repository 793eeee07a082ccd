// Stand-in for Unity's Texture: the base of image assets; a named object with a size.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int width;
		internal int height;

		internal Texture() { }
	}
}
