/*
 * Shows the sammy teleporter and marks each teleporter in otherTeleporters inactive, but only when
 * the overlord reports all three pools dry. Otherwise Awake changes nothing.
 */
using UnityEngine;

public class SammyTeleporter : MonoBehaviour
{
    private GameManager2 overlordReference;
    public GameObject sammyTeleporter;
    public GameObject[] otherTeleporters; //Donde no se puede

	// Use this for initialization
	void Awake () 
	{
        overlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
        if (overlordReference.isPoolOneDry && overlordReference.isPoolTwoDry && overlordReference.isPoolThreeDry)
        {
            sammyTeleporter.SetActive(true);
            foreach (GameObject go in otherTeleporters)
                go.GetComponentInChildren<Teleporter>().inactive = true;
        }
	}
}
