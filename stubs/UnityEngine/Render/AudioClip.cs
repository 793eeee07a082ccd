// Stand-in for Unity's AudioClip: a named sound asset and its length in seconds (set by the host).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float length;

		internal AudioClip() { }
	}
}
