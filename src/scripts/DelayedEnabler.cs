/*
 * Activates a collider's object 0.1 seconds after start and then removes itself. In levels A1_R16
 * and A2_R8 it instead destroys both at once when GameManager2's matching AlvoIsDead field differs
 * from "not".
 */
using UnityEngine;
using System.Collections;

public class DelayedEnabler : MonoBehaviour
{
	public Collider colliderToEnable;
	private GameManager2 overlordRef;

	// Use this for initialization
	void Awake ()
	{
		overlordRef = GameObject.Find ("OverLord").GetComponent<GameManager2>();

		// Any value other than the string "not" takes this branch.
		if(Application.loadedLevelName == "A1_R16" && overlordRef.firstAlvoIsDead != "not")
		{
			Destroy(colliderToEnable.gameObject);
			Destroy(gameObject);
		}
		else if(Application.loadedLevelName == "A2_R8" && overlordRef.secondAlvoIsDead != "not")
		{
			Destroy(colliderToEnable.gameObject);
			Destroy(gameObject);
		}
	}

	void Start()
	{
		StartCoroutine(DelayedEnable());
	}
	
	IEnumerator DelayedEnable()
	{
		yield return new WaitForSeconds(0.1f);
		colliderToEnable.gameObject.SetActive(true);
		Destroy(gameObject);
	}
}
