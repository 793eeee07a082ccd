/*
 * When the player enters this trigger and the contract is not broken, asks the parent CenserSoul
 * to save, then disables its own BoxCollider so the save fires only once.
 */
using UnityEngine;

public class CenserChild : MonoBehaviour 
{
	private CenserSoul father;
	private GameManager2 overlord;

	// Use this for initialization
	void Start () 
	{
		overlord = GameObject.Find("OverLord").GetComponent<GameManager2>();
		// Requires the parent object to carry a CenserSoul.
		father = transform.parent.GetComponent<CenserSoul>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" && !overlord.contractIsBroken)
		{
			father.ActivateSave();
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
