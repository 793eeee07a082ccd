/*
 * Handles the player's attack and investigate input. Each frame it keeps an attack-area cube on
 * the side the player faces. On Action it freezes movement, waits out the anticipation, then arms
 * the KratAttackArea for attackDuration. On Investigate it raises the area's text flag briefly.
 * isActive blocks new input until an attack ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KratAttackScript : MonoBehaviour 
{
	public Color activeColor;
	public Color innactiveColor;
	public bool isActive = false;
	public GameObject cubeAttackArea;
	public KeyCode attackKey;
	public KeyCode textKey;
	public float horizontalOffset = 2f;
	public float downOffset = 2f;
	public float upOffset = 2f;
	public float anticipationTime = .2f;
	public float attackDuration = 1f;
	public float txtDuration = .5f;

	KratSpriteManager kratSpriteManager;

	public bool paused = false; //This is to make sure the user doesn't use this script when the game is paused (and not the script in particular)

	// Use this for initialization
	void Start () 
	{
		kratSpriteManager = GetComponent<KratSpriteManager> ();
		// Keeps the attack area's collider from physically pushing against the player's own
		// collider.
		Physics.IgnoreCollision (cubeAttackArea.collider, collider);
	}

	/// <summary>
	/// Left and Right shift the area along X; Down and Top shift it along Z. Any other facing
	/// leaves the area where it was.
	/// </summary>
	void Update() 
	{
		//This is about the cubeAttackArea
		if (GetComponent<KratSpriteManager> ().facing == KratSpriteManager.Facing.Left)
			cubeAttackArea.transform.position = new Vector3 (transform.position.x - horizontalOffset, transform.position.y, transform.position.z);
		if (GetComponent<KratSpriteManager> ().facing == KratSpriteManager.Facing.Down)
			cubeAttackArea.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - downOffset);
		if (GetComponent<KratSpriteManager> ().facing == KratSpriteManager.Facing.Right)
			cubeAttackArea.transform.position = new Vector3 (transform.position.x + horizontalOffset, transform.position.y, transform.position.z);
		if (GetComponent<KratSpriteManager> ().facing == KratSpriteManager.Facing.Top)
			cubeAttackArea.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + upOffset);

		//This is about the script itself
		if (paused == false) //Checks if the game is unpaused
		{
			// Both actions are refused during an attack or after the sprite manager reports morto.
			if (cInput.GetKeyDown("Action") && !isActive && !kratSpriteManager.morto & !paused) 
				StartCoroutine ("ActivateAttack");
			else if (cInput.GetKeyDown("Investigate") && !isActive && !kratSpriteManager.morto & !paused) 
				StartCoroutine ("ActivateText");
		}
	}
 
	/// <summary>
	/// Writes to the shared material, so every renderer using that material changes tint.
	/// </summary>
	void OnDrawGizmos () 
	{
		if (isActive) 
			cubeAttackArea.renderer.sharedMaterial.SetColor ("_TintColor", activeColor);
		else
			cubeAttackArea.renderer.sharedMaterial.SetColor ("_TintColor", innactiveColor); 
	}

	/// <summary>
	/// With the defaults, control is off for 1.2 s: 0.2 s of wind-up, then 1 s with the area armed.
	/// </summary>
	IEnumerator ActivateAttack()
	{
		isActive = true;
		GetComponent<CharacterMotor> ().canControl = false;
		GetComponent<CharacterMotor> ().SetVelocity (Vector3.zero);
		yield return new WaitForSeconds(anticipationTime);
		cubeAttackArea.GetComponent<KratAttackArea> ().isActive = true;
		yield return new WaitForSeconds(attackDuration);
		GetComponent<CharacterMotor> ().canControl = true;
		isActive = false;
		cubeAttackArea.GetComponent<KratAttackArea> ().isActive = false;
	}

	/// <summary>
	/// This does not set isActive, so it does not block an attack that follows.
	/// </summary>
	IEnumerator ActivateText()
	{	
		cubeAttackArea.GetComponent<KratAttackArea> ().txtActive = true;
		yield return new WaitForSeconds(txtDuration);
		cubeAttackArea.GetComponent<KratAttackArea> ().txtActive = false;
	}

	void setListPriority()
	{
		// Forwards the call to the attack area's own method.
		cubeAttackArea.GetComponent<KratAttackArea>().setListPriority();
	}
}
