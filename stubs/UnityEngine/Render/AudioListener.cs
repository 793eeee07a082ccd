// Stand-in for Unity's AudioListener: the ears of the scene, with the game's master volume.
namespace UnityEngine
{
	public sealed class AudioListener : Behaviour
	{
		static float masterVolume = 1f;

		public static float volume { get { return masterVolume; } set { masterVolume = value; } }
	}
}
