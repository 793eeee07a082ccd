/*
 * On start, picks a random trunk sprite and a random canopy sprite. It then takes the acanopy
 * sprite from one of four lists selected by the canopy index, and mirrors the tree horizontally in
 * about half of cases.
 */
using UnityEngine;
using System.Collections.Generic;

public class JoshuaTreeSprite : MonoBehaviour {
	
	public SpriteRenderer trunk;
	public SpriteRenderer canopy;
	public SpriteRenderer acanopy;
	
	public List<Sprite> trunkList;
	public List<Sprite> canopyList;
	public List<Sprite> acanopyListA;
	public List<Sprite> acanopyListB;
	public List<Sprite> acanopyListC;
	public List<Sprite> acanopyListD;
	
	void Start () {
		//randomize trunk
		int randomTrunk = Random.Range(0, trunkList.Count);
		trunk.sprite = trunkList[randomTrunk];
		
		//randomize canopy
		int randCanopy = Random.Range(0, canopyList.Count);
		canopy.sprite = canopyList[randCanopy];
		
		//randmize acanopy
		int randAcanopy = -1;
		// Canopy entries 0–3 pair with acanopyListA–D. Any higher canopy index leaves the acanopy
		// sprite unchanged.
		switch (randCanopy) {
		case 0:
			randAcanopy = Random.Range (0, acanopyListA.Count);
			acanopy.sprite = acanopyListA[randAcanopy];
			break;
		case 1:
			randAcanopy = Random.Range (0, acanopyListB.Count);
			acanopy.sprite = acanopyListB[randAcanopy];
			break;
		case 2:
			randAcanopy = Random.Range (0, acanopyListC.Count);
			acanopy.sprite = acanopyListC[randAcanopy];
			break;
		case 3:
			randAcanopy = Random.Range (0, acanopyListD.Count);
			acanopy.sprite = acanopyListD[randAcanopy];
			break;
		}
		
		//random mirror
		if(Random.Range(0,99) > 49) {
			// Flipping the sign of x mirrors the whole tree, including its children.
			gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * -1, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
		}
		
		
	}
	
}
