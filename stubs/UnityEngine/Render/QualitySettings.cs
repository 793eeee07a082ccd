// Stand-in for Unity's QualitySettings: the project's quality levels (best first, as PerformanceManager and
// QualitySettingsSelector read them) and the one in use.
using System;

namespace UnityEngine
{
	public static class QualitySettings
	{
		static readonly string[] levels = { "Full", "Fair", "Fast" };
		static int level = 0;

		public static string[] names { get { return (string[])levels.Clone(); } }

		public static int GetQualityLevel() { return level; }

		/// <summary>
		/// Ignores applyExpensiveChanges; only the clamped index is stored.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			level = Math.Max(0, Math.Min(levels.Length - 1, index));
		}

		public static void IncreaseLevel(bool applyExpensiveChanges = false) { SetQualityLevel(level + 1); }

		public static void DecreaseLevel(bool applyExpensiveChanges = false) { SetQualityLevel(level - 1); }
	}
}
