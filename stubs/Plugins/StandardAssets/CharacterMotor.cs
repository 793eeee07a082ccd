// Stand-in for Unity's Standard Assets CharacterMotor (and its CharacterMotorMovement): moves its object by
// inputMoveDirection at the movement speeds, through its CharacterController when it has one.
// Plain: no gravity, no jumping, no acceleration.
using System;
using UnityEngine;

[Serializable]
public class CharacterMotorMovement
{
	public float maxForwardSpeed = 10f;
	public float maxSidewaysSpeed = 10f;
	public float maxBackwardsSpeed = 10f;
}

public class CharacterMotor : MonoBehaviour
{
	public bool canControl = true;
	public Vector3 inputMoveDirection = Vector3.zero;
	public CharacterMotorMovement movement = new CharacterMotorMovement();

	Vector3 setVelocity;
	bool velocitySet;

	// The velocity of the next move (then the motor goes back to its input).
	public void SetVelocity(Vector3 velocity)
	{
		setVelocity = velocity;
		velocitySet = true;
	}

	void Update()
	{
		Vector3 v;
		if (velocitySet)
		{
			v = setVelocity;
			velocitySet = false;
		}
		else if (canControl)
			v = DesiredVelocity();
		else
			return;
		if (v == Vector3.zero) return;
		Vector3 step = v * Time.deltaTime;
		CharacterController cc = GetComponent<CharacterController>();
		if (cc != null) cc.Move(step);
		else transform.position = transform.position + step;
	}

	// inputMoveDirection at the forward speed along the object's forward (backwards speed against it),
	// and at the sideways speed across it.
	Vector3 DesiredVelocity()
	{
		Vector3 d = inputMoveDirection;
		Vector3 f = transform.rotation * Vector3.forward;
		float along = d.x * f.x + d.y * f.y + d.z * f.z;
		Vector3 across = d - f * along;
		float speed = along >= 0f ? movement.maxForwardSpeed : movement.maxBackwardsSpeed;
		return f * (along * speed) + across * movement.maxSidewaysSpeed;
	}
}
