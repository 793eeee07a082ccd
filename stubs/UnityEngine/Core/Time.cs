// Stand-in for Unity's Time: game time scaled by timeScale, real time always running, 1/60 s a frame.
namespace UnityEngine
{
	public static class Time
	{
		static float gameTime, delta, scale = 1f, fixedDelta = 0.02f, realTime;

		public static float time { get { return gameTime; } }
		public static float deltaTime { get { return delta; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static float fixedDeltaTime { get { return fixedDelta; } set { fixedDelta = value; } }
		public static float realtimeSinceStartup { get { return realTime; } }

		internal static void Advance(float frame)
		{
			realTime += frame;
			delta = frame * scale;
			gameTime += delta;
		}
	}
}
