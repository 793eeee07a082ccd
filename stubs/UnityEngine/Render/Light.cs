// Stand-in for Unity's Light (and LightType): a light's color, intensity, range and kind, as plain state.
namespace UnityEngine
{
	public enum LightType
	{
		Spot = 0,
		Directional = 1,
		Point = 2
	}

	public sealed class Light : Behaviour
	{
		Color lightColor = Color.white;
		float lightIntensity = 1f;
		float lightRange = 10f;
		LightType lightType = LightType.Point;

		public Color color { get { return lightColor; } set { lightColor = value; } }
		public float intensity { get { return lightIntensity; } set { lightIntensity = value; } }
		public float range { get { return lightRange; } set { lightRange = value; } }
		public LightType type { get { return lightType; } set { lightType = value; } }
	}
}
