// Stand-in for Unity's legacy ParticleEmitter: its emission settings as plain state; no particles.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		bool isEnabled = true;
		bool emitting = true;
		float emissionMax = 50f, emissionMin = 50f;
		float energyMax = 5f, energyMin = 3f;
		float sizeMax = 0.1f, sizeMin = 0.1f;
		Vector3 randomVelocity = Vector3.zero;
		internal int clears;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool emit { get { return emitting; } set { emitting = value; } }
		public float maxEmission { get { return emissionMax; } set { emissionMax = value; } }
		public float minEmission { get { return emissionMin; } set { emissionMin = value; } }
		public float maxEnergy { get { return energyMax; } set { energyMax = value; } }
		public float minEnergy { get { return energyMin; } set { energyMin = value; } }
		public float maxSize { get { return sizeMax; } set { sizeMax = value; } }
		public float minSize { get { return sizeMin; } set { sizeMin = value; } }
		public Vector3 rndVelocity { get { return randomVelocity; } set { randomVelocity = value; } }

		/// <summary>
		/// ClearParticles only counts its calls in clears, while Unity's removes every particle the
		/// emitter has.
		/// </summary>
		public void ClearParticles() { clears++; }
	}
}
