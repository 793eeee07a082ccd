/*
 * On start, picks a random trunk material and a random canopy material. It then picks the acanopy
 * material from one of four lists, chosen by the canopy index, and mirrors the tree horizontally
 * in about half of cases.
 */
using UnityEngine;
using System.Collections.Generic;

public class JoshuaTree : MonoBehaviour {

	public MeshRenderer trunk;
	public MeshRenderer canopy;
	public MeshRenderer acanopy;

	public List<Material> trunkList;
	public List<Material> canopyList;
	public List<Material> acanopyListA;
	public List<Material> acanopyListB;
	public List<Material> acanopyListC;
	public List<Material> acanopyListD;

	void Start () {
		//randomize trunk
		int randomTrunk = Random.Range(0, trunkList.Count);
		trunk.material = trunkList[randomTrunk];

		//randomize canopy
		int randCanopy = Random.Range(0, canopyList.Count);
		canopy.material = canopyList[randCanopy];
		
		//randmize acanopy
		int randAcanopy = -1;
		// The canopy index chooses the acanopy list, so lists A–D pair with canopy entries 0–3.
		// Index 4 or higher leaves the acanopy material as it was.
		switch (randCanopy) {
		case 0:
			randAcanopy = Random.Range (0, acanopyListA.Count);
			acanopy.material = acanopyListA[randAcanopy];
			break;
		case 1:
			randAcanopy = Random.Range (0, acanopyListB.Count);
			acanopy.material = acanopyListB[randAcanopy];
			break;
		case 2:
			randAcanopy = Random.Range (0, acanopyListC.Count);
			acanopy.material = acanopyListC[randAcanopy];
			break;
		case 3:
			randAcanopy = Random.Range (0, acanopyListD.Count);
			acanopy.material = acanopyListD[randAcanopy];
			break;
		}

		//random mirror
		if(Random.Range(0,99) > 49) {
			// Negating only x flips the tree horizontally and keeps its y and z scale.
			gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * -1, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
		}


	}
	
}
