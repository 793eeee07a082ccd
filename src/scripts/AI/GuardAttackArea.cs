using UnityEngine;
using System.Collections;

// A area do golpe do guarda: o Guard a liga durante o golpe; enquanto ligada, mata o Krat que estiver dentro.
public class GuardAttackArea : MonoBehaviour
{
	public bool isActive;

	/// <summary>
	/// Runs each physics step during the overlap, so the Player gets activateMessage repeatedly.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		if (isActive)
		{
			if (other.tag == "Player")
				other.SendMessage("activateMessage", Time.time);
		}
	}
}
