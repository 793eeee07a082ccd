// Stand-in for the NGUI asset (Tasharen Entertainment): UICamera, the component that sends NGUI events from a camera.
// currentCamera is the Camera of the first live UICamera.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera
	{
		get
		{
			foreach (UICamera u in Engine.Live<UICamera>())
			{
				Camera c = u.GetComponent<Camera>();
				if (c != null) return c;
			}
			return null;
		}
	}
}
