using UnityEngine;


public class SahirMagicWall : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Once the contract is broken, the wall removes itself at start.
		if( GameObject.Find("OverLord").GetComponent<GameManager2>().contractIsBroken == true)
			Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
