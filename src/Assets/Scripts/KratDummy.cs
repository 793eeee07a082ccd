/*
 * Starts hidden, and M_Activate and M_Deactivate then show or hide this object's renderer together
 * with its first child's renderer.
 */
using UnityEngine;

public class KratDummy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		M_Deactivate();
	}
	public void M_Activate()
	{
		renderer.enabled = true;
		transform.GetChild(0).renderer.enabled = true;
	}
	public void M_Deactivate()
	{
		renderer.enabled = false;
		transform.GetChild(0).renderer.enabled = false;
	}
}
