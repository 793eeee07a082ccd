/*
 * Each frame, rotates the object to match the camera's orientation so it stays flat-on to the
 * view.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour {

	public Camera m_Camera;

	private void Update()
	{
		this.transform.LookAt(this.transform.position + m_Camera.transform.rotation * Vector3.back, 
		                      m_Camera.transform.rotation * Vector3.up);
	}
}
