// Stand-in for Unity's Ray: a half-line from origin along a unit direction.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		internal Vector3 origin;
		internal Vector3 direction;

		internal Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}
}
