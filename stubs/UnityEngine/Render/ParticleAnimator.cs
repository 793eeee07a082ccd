// Stand-in for Unity's legacy ParticleAnimator: the colors its particles go through, as plain state.
namespace UnityEngine
{
	public sealed class ParticleAnimator : Component
	{
		Color[] colors = { Color.white, Color.white, Color.white, Color.white, Color.white };

		public Color[] colorAnimation
		{
			get { return (Color[])colors.Clone(); }
			set { colors = value == null ? new Color[0] : (Color[])value.Clone(); }
		}
	}
}
