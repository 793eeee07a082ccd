// Stand-in for Unity's Navigation: how the selection moves from a Selectable (its mode and explicit neighbours).
using System;

namespace UnityEngine.UI
{
	[Serializable]
	public struct Navigation
	{
		public enum Mode
		{
			None = 0,
			Horizontal = 1,
			Vertical = 2,
			Automatic = 3,
			Explicit = 4
		}

		Mode navMode;
		Selectable up, down, left, right;

		public Mode mode { get { return navMode; } set { navMode = value; } }
		public Selectable selectOnUp { get { return up; } set { up = value; } }
		public Selectable selectOnDown { get { return down; } set { down = value; } }
		public Selectable selectOnLeft { get { return left; } set { left = value; } }
		public Selectable selectOnRight { get { return right; } set { right = value; } }
	}
}
