// Stand-in for Unity's ParticleSystem (Shuriken): whether it emits and plays, as plain state; no particles.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		bool emission = true;
		internal bool playing;
		internal float time;

		public bool enableEmission { get { return emission; } set { emission = value; } }

		public void Play(bool withChildren = true)
		{
			playing = true;
			if (withChildren)
				foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
					child.playing = true;
		}

		// Advances the system by t seconds and leaves it paused there.
		public void Simulate(float t, bool withChildren = true, bool restart = true)
		{
			ParticleSystem[] systems = withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
			foreach (ParticleSystem s in systems)
			{
				s.time = restart ? t : s.time + t;
				s.playing = false;
			}
		}
	}
}
