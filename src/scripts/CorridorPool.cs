/*
 * Sets up a corridor pool from GameManager2 state. If the pool matching poolID is flagged dry,
 * Start shows the fountain and caustics and arms the full-pool interaction colliders; Update then
 * swaps to the devaneio interaction once the full-pool text has finished.
 */
using UnityEngine;

public class CorridorPool : MonoBehaviour {


	public int poolID = 0;
	public GameObject fountain;
	private GameManager2 overLordReference;
	public GameObject caustics;
	public GameObject invFullPool;
	public GameObject txtFullPool;
	public GameObject invDevaneio;
	public GameObject txtDevaneio;



	// Use this for initialization
	void Start () 
	{
		overLordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();

		// poolID 0, the default, matches no flag and leaves the scene's authored state untouched.
		if((poolID == 1 && overLordReference.isPoolOneDry) || (poolID == 2 && overLordReference.isPoolTwoDry) || (poolID == 3 && overLordReference.isPoolThreeDry))
		{
			caustics.SetActive(true);
			fountain.SetActive(true);
			invFullPool.collider.enabled = true;
			txtFullPool.collider.enabled = true;
			invDevaneio.collider.enabled = false;
			txtDevaneio.collider.enabled = false;			
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		if( txtFullPool.GetComponent<TextManager>() == null || txtFullPool.GetComponent<TextManager>().done)
		{
			// A disabled devaneio text collider marks the swap as still pending, so the swap runs
			// only once.
			if(!txtDevaneio.collider.enabled)
			{
				txtDevaneio.collider.enabled = true;
				invDevaneio.collider.enabled = true;
				txtFullPool.collider.enabled = false;
				invFullPool.SetActive(false);
			}

		}
	}
}
