// Stand-in for Unity's Gizmos: editor-only drawing; nothing is drawn here.
namespace UnityEngine
{
	public static class Gizmos
	{
		static Color drawColor = Color.white;

		public static Color color { get { return drawColor; } set { drawColor = value; } }

		public static void DrawLine(Vector3 from, Vector3 to) { }

		public static void DrawRay(Vector3 from, Vector3 direction) { }

		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
