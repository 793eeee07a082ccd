// Stand-in for Unity's Rect: a 2D rectangle given by its corner (x, y) and its size.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect
	{
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		internal float height { get { return m_Height; } set { m_Height = value; } }

		// True when the point's x and y lie inside (the far edges excluded).
		public bool Contains(Vector3 point)
		{
			return point.x >= m_XMin && point.x < m_XMin + m_Width
				&& point.y >= m_YMin && point.y < m_YMin + m_Height;
		}
	}
}
