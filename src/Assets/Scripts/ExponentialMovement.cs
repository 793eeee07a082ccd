/*
 * Moves the object along the selected axes at a speed that grows exponentially. Each frame adds
 * e^x × stepSpeed × deltaTime, and x itself grows by stepSpeed × deltaTime.
 */
using UnityEngine;

public class ExponentialMovement : MonoBehaviour {

	public const float e = 2.718281f;

	public bool xMovement;
	public bool yMovement;
	public bool zMovement;

	public float stepSpeed = 1f;
	
	private float tempX;
	private float tempY;
	private float tempZ;
	
	private float exponential;
	
	private float x = 0;
	
	// Use this for initialization
	void Start () {
		tempX = this.transform.position.x;
		tempY = this.transform.position.y;
		tempZ = this.transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {
		// Uses x from before this frame's increment. Example: with stepSpeed 1, after 2 s the
		// speed is about e² ≈ 7.4 units per second.
		exponential = Mathf.Pow(e,x);
		x = x + (stepSpeed * Time.deltaTime);

		if(xMovement) 
			tempX = this.transform.position.x + exponential * stepSpeed * Time.deltaTime;
		if(yMovement)
			tempY = this.transform.position.y + exponential * stepSpeed * Time.deltaTime;
		if(zMovement)
			tempZ = this.transform.position.z + exponential * stepSpeed * Time.deltaTime;
		
		// Unselected axes keep the values taken in Start, so any movement on them from elsewhere
		// is undone each frame.
		this.transform.position = new Vector3(tempX, tempY, tempZ);
	}
}
