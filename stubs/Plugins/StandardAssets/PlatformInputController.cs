// Stand-in for Unity's Standard Assets PlatformInputController: each frame it gives the CharacterMotor on its object
// the move direction from the input. The game reads its input through cInput (axes "Horizontal" and "Vertical",
// bound by InputController), so that is what it reads here; Krat walks on the ground plane: (h, 0, v).
using UnityEngine;

public class PlatformInputController : MonoBehaviour
{
	void Update()
	{
		CharacterMotor motor = GetComponent<CharacterMotor>();
		if (motor == null) return;
		Vector3 d = new Vector3(cInput.GetAxisRaw("Horizontal"), 0f, cInput.GetAxisRaw("Vertical"));
		if (d.x != 0f && d.z != 0f) d = d.normalized;
		motor.inputMoveDirection = d;
	}
}
