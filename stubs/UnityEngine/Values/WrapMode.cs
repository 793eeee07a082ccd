// Stand-in for Unity's WrapMode: what an animation curve does past its last key.
namespace UnityEngine
{
	public enum WrapMode
	{
		ClampForever = 8
	}
}
