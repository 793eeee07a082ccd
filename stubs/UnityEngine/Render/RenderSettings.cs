// Stand-in for Unity's RenderSettings: the scene's ambient light.
namespace UnityEngine
{
	public static class RenderSettings
	{
		static Color ambient = new Color(0.2f, 0.2f, 0.2f, 1f);

		public static Color ambientLight { get { return ambient; } set { ambient = value; } }
	}
}
