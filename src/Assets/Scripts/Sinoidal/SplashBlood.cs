/*
 * Short-lived splash that destroys itself timeToLive seconds after Awake. The first Player-tagged
 * collider to enter it causes one Suje message with dirtyAmmount, guarded by the suje flag.
 */
using UnityEngine;
using System.Collections;

public class SplashBlood : MonoBehaviour
{
	public float timeToLive = 1f;
	public int dirtyAmmount = 25;
	public bool done;
	private bool suje;

	void Awake()
	{ 
		StartCoroutine("Splash");
	}

	IEnumerator Splash()
	{
		yield return new WaitForSeconds(timeToLive);
		Destroy(gameObject);
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player")
		{
			done = true;
		}
	}

	void Update ()
	{
		if (done == true && suje == false)
		{
			// Sent to whatever FindGameObjectWithTag returns, not necessarily the collider that
			// entered.
			GameObject.FindGameObjectWithTag("Player").SendMessage("Suje", dirtyAmmount);
			suje = true;
		}
	}
}
