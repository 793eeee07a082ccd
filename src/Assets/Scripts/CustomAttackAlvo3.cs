/*
 * Turns the parent PackedSprite's attack animation into a timed hit window. Update measures the
 * time since the named animation started and sets attacking only between delay and duration
 * seconds into it. While that window is open, OnTriggerStay sends activateMessage with the current
 * time to any Player-tagged collider inside the trigger.
 */
using UnityEngine;

public class CustomAttackAlvo3 : MonoBehaviour 
{
	public bool attacking = false;
	public float delay;
	public float duration;
	private bool clockingTime = false;
	private float startTime;
	private float currentTime;
	private PackedSprite packedSpriteReference;
    public string attackAnimationName = "Attack Front";
	
	void Start () 
	{
		packedSpriteReference = transform.parent.GetComponent<PackedSprite>();
	}
	
	void Update () 
	{
		if (packedSpriteReference.IsAnimating())
		{
            if (packedSpriteReference.GetCurAnim().name == attackAnimationName)
			{
				// The clock restarts only after the animation stops or changes, so a looping
				// attack keeps counting from its first start and the window does not reopen.
				if(!clockingTime)
				{
					startTime = Time.time;
					clockingTime = true;
				}
				currentTime = Time.time - startTime;
                // Both bounds are exclusive and measured from the animation start: delay 0.2 and
                // duration 0.5 give a window from 0.2 to 0.5 s, and a duration at or below delay
                // gives none.
                if (currentTime > delay && currentTime < duration)
                {
					attacking = true;
				}
				else
				{
					attacking = false;
				}
			}
			else
			{
				attacking = false;
				clockingTime = false;
			}
		}
		else
		{
			attacking = false;
			clockingTime = false;
		}
	}
	
	void OnTriggerStay (Collider other)
	{
		if (attacking == true)
		{
			if (other.tag == "Player")
				other.SendMessage("activateMessage", Time.time);
		}
	}
	
	void OnDrawGizmos()
	{
		if (attacking == false)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawSphere(transform.position, 0.5f);
		}
		else
		{
			Gizmos.color = Color.green;
			Gizmos.DrawSphere(transform.position, 0.5f);
		}
	}
}
