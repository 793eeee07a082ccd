/*
 * Each frame, linecasts between obj1 and obj2 against the PathBlocking layer only and prints what
 * blocks the line; also draws the line as a gizmo, and Start stops the two colliders from
 * colliding.
 */
using UnityEngine;

public class LineOfSigth : MonoBehaviour {
	public Transform obj1;
	public Transform obj2;
	
	private RaycastHit hit;
	
	void Start()
	{
		Physics.IgnoreCollision(obj1.collider, obj2.collider);
	}
    void Update () {
		int mask = 1 << LayerMask.NameToLayer("PathBlocking");
        if (Physics.Linecast(obj1.position, obj2.position, out hit, mask))
            print("Blocked by: " + hit.collider.name);
        else
            print("Clear skies between " + obj1.name + " and " + obj2.name);
    }
	
	void OnDrawGizmos()
	{
		Gizmos.DrawLine(obj1.position, obj2.position);
	}
}
