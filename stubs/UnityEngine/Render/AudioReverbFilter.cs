// Stand-in for Unity's AudioReverbFilter: a reverb on an audio source; its dry level (mB) is plain state.
namespace UnityEngine
{
	public sealed class AudioReverbFilter : Behaviour
	{
		float dry;

		public float dryLevel { get { return dry; } set { dry = value; } }
	}
}
