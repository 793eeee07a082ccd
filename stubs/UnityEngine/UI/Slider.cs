// Stand-in for Unity's UI Slider: a value between its minimum and maximum, whole numbers when asked.
using System;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		// Set by the Inspector (the Player): the range, and the value as last set.
		internal float minValue = 0f;
		internal float maxValue = 1f;
		float raw;
		bool whole;

		public bool wholeNumbers { get { return whole; } set { whole = value; } }

		// Read back clamped to the range (and rounded for whole numbers), whatever order the range and value were set in.
		public float value
		{
			get
			{
				float lo = Math.Min(minValue, maxValue), hi = Math.Max(minValue, maxValue);
				float v = Math.Max(lo, Math.Min(hi, raw));
				return whole ? (float)Math.Round(v) : v;
			}
			set { raw = value; }
		}
	}
}
