// Stand-in for Unity's AudioReverbZone: a reverb area, which the game only enables and disables.
namespace UnityEngine
{
	public sealed class AudioReverbZone : Behaviour
	{
	}
}
