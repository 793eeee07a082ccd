// Stand-in for Unity's Sprite: a named 2D image asset.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		internal Sprite() { }
	}
}
