/*
 * M_Activate plays the first child's In animation, then Down after 1 second. After 2 more seconds
 * it turns off that child's collider and this ZOffsetControl, and moves the child to layer 14.
 */
using UnityEngine;
using System.Collections;

public class SUDOPillard : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}


	IEnumerator M_Activate()
	{
		transform.GetChild(0).GetComponent<PackedSprite>().DoAnim("In");
		yield return new WaitForSeconds(1);
		transform.GetChild(0).GetComponent<PackedSprite>().DoAnim("Down");
		yield return new WaitForSeconds(2);
		transform.GetChild(0).collider.enabled = false;
		GetComponent<ZOffsetControl>().enabled= false;
		transform.GetChild(0).gameObject.layer = 14;
	}

}
