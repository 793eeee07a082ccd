// Stand-in for Unity's RectOffset: the four edge widths of a padding or margin, in pixels.
using System;

namespace UnityEngine
{
	[Serializable]
	public class RectOffset
	{
		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }
	}
}
