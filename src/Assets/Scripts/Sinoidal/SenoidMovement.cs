/*
 * Oscillates the object around its starting position with a sine wave along whichever of the x, y
 * and z axes are enabled.
 */
using UnityEngine;

public class SenoidMovement : MonoBehaviour
{
    private float angle = 0f;
	public float movementRadius = 1f;
	private float step = 0.01f;
	public float period = 0.5f;
    public float sine;
    private float tempX, tempY, tempZ;
    private Vector3 origin;

    //for deciding which way it should move
    public bool xMovement;
    public bool yMovement;
    public bool zMovement;

	// Use this for initialization
	void Start ()
    {
        tempX = transform.position.x;
        tempY = transform.position.y;
        tempZ = transform.position.z;
        origin = transform.position;
    }
	
	// Update is called once per frame
	void Update ()
    {    
		// Phase advances by 2π·period per second, so period acts as cycles per second: 0.5 gives
		// one full swing every 2 seconds.
		step = (2f*Mathf.PI)*period*Time.deltaTime;
		angle += step;
		
		// Keeps angle within one turn; a single subtraction is enough unless one frame's step
		// exceeds 2π.
		if(angle > (2f*Mathf.PI)) angle -= 2f*Mathf.PI;


        sine = Mathf.Sin(angle);


        // Disabled axes keep the coordinates captured in Start, so they stay fixed.
        if (xMovement)
        {
            tempX = origin.x + sine*movementRadius;
        }
        if (yMovement)
        {
            tempY = origin.y + sine * movementRadius;
        }
        if (zMovement)
        {
            tempZ = origin.z + sine * movementRadius;
        }

        transform.position = new Vector3(tempX, tempY, tempZ);
    }
}
