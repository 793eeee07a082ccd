// Stand-in for Unity's Canvas: the root area of the uGUI elements below it; nothing is laid out or drawn.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}
}
