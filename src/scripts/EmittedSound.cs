/*
 * A growing sound ripple. Its sphere trigger starts at radius zero and expands at 10 units per
 * second to its authored radius. While active, it sends Listen, or InstaListen if flagged, to
 * every Guard or GambitGuard inside, passing its own transform.
 */
using UnityEngine;

public class EmittedSound : MonoBehaviour {

	public bool isActive = false;
	public bool showBall = false;

	public float startRadius;

	public bool instaListen = false;

	// Use this for initialization
	void Awake () {
		// Awake stores the authored radius before zeroing it, so Update knows the limit; a radius
		// of 30 takes 3 s to reach.
		startRadius = GetComponent <SphereCollider>().radius;
		GetComponent <SphereCollider>().radius = 0.0f;
	}

	void Start()
	{
		// Assumes the object has a parent; the ripple ignores the parent's collider so that it
		// does not collide with its own emitter.
		if(transform.parent.collider != null)
		{
			Physics.IgnoreCollision(transform.parent.collider, collider);	
		}
	}

	// Update is called once per frame
	void Update () {
		// Growth may overshoot by one frame's step; the next frame clamps it back to startRadius.
		if(GetComponent<SphereCollider>().radius < startRadius)
			GetComponent<SphereCollider>().radius +=  10f * Time.deltaTime;
		else
			GetComponent<SphereCollider>().radius = startRadius;
	}

	public void OnDrawGizmos()
	{
		if (showBall)
		{
			if (isActive)
				Gizmos.color = new Color(1f, 0f, 0f, .4f);
			else
				Gizmos.color = new Color(1f, 1f, 1f, .4f);

			Gizmos.DrawSphere(transform.position, GetComponent <SphereCollider>().radius);
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (isActive)
		{
			if (other.tag == "Guard" || other.tag == "GambitGuard")
			{
				if (instaListen)
				{
					// DontRequireReceiver lets a guard without the handler take the message
					// without an error.
					other.SendMessage("InstaListen", transform, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					other.SendMessage("Listen", transform, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	/// <summary>
	/// isActive gates OnTriggerStay; M_becomeInactive clears it again.
	/// </summary>
	void M_becomeActive()
	{
		isActive = true;
	}

	void M_becomeInactive()
	{
		isActive = false;
	}
}
