/*
 * Tells the woods controller that the player entered this room by passing roomID, which the
 * ReplicatedRoom constructor sets to the room's grid position.
 */
using UnityEngine;

public class SU_WOODS_ChangeRoomsTrigger : MonoBehaviour 
{
    private GameObject SU_Woods_ControlerReference;
    public int roomID;

	// Use this for initialization
	void Start () 
    {
        SU_Woods_ControlerReference = GameObject.Find("#SU_WOODS_CONTROLLER");
	}
	
	// Update is called once per frame
    void Update()
    {

	}
    //----------------------------------------------------------------------
	void OnTriggerEnter (Collider other)
    {
        // Colliders without the Player tag are ignored.
        if (other!=null && other.tag == "Player")
        {
            SU_Woods_ControlerReference.SendMessage("KratGotInto", roomID);
        }
	}
}
