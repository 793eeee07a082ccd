// Stand-in for Unity's Camera: its view settings, and rays from it through points of the screen.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		float fov = 60f;
		float orthoSize = 5f;
		internal bool orthographic;

		public float fieldOfView { get { return fov; } set { fov = value; } }
		public float orthographicSize { get { return orthoSize; } set { orthoSize = value; } }

		// The ray from the camera through a screen point (pixels, origin bottom-left). A perspective camera's ray
		// starts at its position; an orthographic one's starts on the camera plane and runs along its forward.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float w = Math.Max(1, Screen.width), h = Math.Max(1, Screen.height);
			float nx = position.x / w * 2f - 1f, ny = position.y / h * 2f - 1f;
			Quaternion rotation = transform.rotation;
			if (orthographic)
			{
				Vector3 offset = rotation * new Vector3(nx * orthoSize * w / h, ny * orthoSize, 0f);
				return new Ray(transform.position + offset, rotation * Vector3.forward);
			}
			float t = (float)Math.Tan(fov * Math.PI / 360.0);
			return new Ray(transform.position, rotation * new Vector3(nx * t * w / h, ny * t, 1f));
		}
	}
}
