/*
 * Each frame gives this object an x scale of the opposite sign to its parent's. For example, a
 * parent x scale of -2 makes the child's x scale +|x|, and a parent x scale of 1 makes it -|x|. A
 * parent x scale of exactly zero counts as positive.
 */
using UnityEngine;

public class mirrorMyParent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.parent.localScale.x<0){
			transform.localScale = new Vector3 (Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
		}else{
			transform.localScale = new Vector3 (-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
		}

	}

	void OnTriggerEnter(Collider other){
		
	}
	
	void OnTriggerStay(Collider other){
		
	}
	
	void OnTriggerExit(Collider other){
		
	}
}
