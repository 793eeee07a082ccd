// Stand-in for Unity's Keyframe: one key of an AnimationCurve, its time and value (set by the Player, as the Inspector does).
using System;

namespace UnityEngine
{
	/// <summary>
	/// A class here, so copies share one key; Unity's Keyframe is a struct.
	/// </summary>
	[Serializable]
	public class Keyframe
	{
		public float time;
		public float value;

		public Keyframe()
		{
		}

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}
}
