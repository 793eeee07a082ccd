/*
 * Pins the object's y to the field y every frame until Fly is called. Fly lifts the object to y
 * 100 and stops the pinning until Unfly resumes it.
 */
using UnityEngine;

public class fixYPosition : MonoBehaviour 
{
	public float y = 2f;
	private bool flying;
	
	void Update ()
	{
		if (!flying)
		{
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}
	}
	
	public void Fly ()
	{
		flying = true;
		transform.position = new Vector3(transform.position.x, 100f, transform.position.z);
	}
	
	public void Unfly ()
	{
		flying = false;
	}
}
