using UnityEngine;
using System.Collections;

// Ponto que segue o Krat (objeto com tag Player) a offsetActive dele; a LetterBox muda o offset.
public class FollowTransformCamera : MonoBehaviour 
{
	public Vector3 offsetActive;
	Transform KratReference;
	
	void Start () 
	{
		KratReference = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	/// <summary>
	/// LateUpdate, so the offset is applied to the player's position after this frame's movement.
	/// </summary>
	void LateUpdate () 
	{
		transform.position = KratReference.position + offsetActive;
	}
}
