// Stand-in for the ProCamera2D asset (Luis Pedro Fonseca): the 2D camera follower. Here it keeps the
// follow smoothness that the game reads and sets (PersistCamera); it moves nothing.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public class ProCamera2D : MonoBehaviour
	{
		public float HorizontalFollowSmoothness;
		public float VerticalFollowSmoothness;
	}
}
