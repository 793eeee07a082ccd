/*
 * Once per second, finds guards in the Die state with no TextManager among their children, enables
 * the collider on their sixth child and parents a copy of investigationObject, named
 * zInvestigationDeath, to each.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
public class SUGuardInvestigation : MonoBehaviour {
	public List<Guard> guardList;
	public GameObject investigationObject;
	
	void Start () {
		StartCoroutine(CoUpdate());
	}
	
	IEnumerator CoUpdate () {
		while(true) {
			yield return new WaitForSeconds(1f);
			foreach(Guard guard in guardList) {
				// Because the copy becomes a child of the guard, the TextManager test stops a
				// second copy only if investigationObject carries a TextManager; GetChild(5) needs
				// at least six children.
				if(guard.currentState == Guard.States.Die && guard.transform.GetComponentInChildren<TextManager>() == null) {
					guard.transform.GetChild (5).collider.enabled = true;
					GameObject deathInvestigation = Instantiate(investigationObject,guard.transform.position,investigationObject.transform.rotation) as GameObject;
					deathInvestigation.name = "zInvestigationDeath";
					deathInvestigation.transform.parent = guard.transform;
				}
			}
		}
	}
}
