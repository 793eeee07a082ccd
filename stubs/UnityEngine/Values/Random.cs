// Stand-in for Unity's Random: random numbers from one shared generator.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		/// <summary>
		/// A seed gives other numbers here than the same seed gives in Unity.
		/// </summary>
		internal static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		// A float between min and max, both included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)rng.NextDouble();
		}

		// An int from min (included) to max (excluded); min when max is not above it.
		public static int Range(int min, int max)
		{
			return max > min ? rng.Next(min, max) : min;
		}
	}
}
