/*
 * Sends M_Activate to the assigned changer, latched by messageSent, as soon as the second alchemic
 * flag has its recipe or the player holds a Filter or Hematite. Both references are looked up by
 * object name at start.
 */
using UnityEngine;

public class A2R2AlchemicChanger : MonoBehaviour {
	public InvestigationManager investigationManagerReference;
	public KratSpriteManager kratReference;
	public bool messageSent = false;
	public GameObject changerToMessage;

	// Use this for initialization
	void Start () {
		investigationManagerReference = GameObject.Find("INVESTIGATION MANAGER").GetComponent<InvestigationManager>();
		kratReference = GameObject.Find("Krat").GetComponent<KratSpriteManager>();
	}
	
	// Update is called once per frame
	void Update () {
		// Once set, messageSent stops all further checks; it is public, so clearing it re-arms the
		// trigger.
		if (!messageSent) {
			if (investigationManagerReference.alchemicFlags[1].hasRecipe) {
				changerToMessage.SendMessage("M_Activate");
				messageSent = true;
			}

			if (kratReference.objectHolding == MiniObjectHolder.MiniObject.Filter) {
				changerToMessage.SendMessage("M_Activate");
				messageSent = true;
			}
			if (kratReference.objectHolding == MiniObjectHolder.MiniObject.Hematite) {
				changerToMessage.SendMessage("M_Activate");
				messageSent = true;
			}
		}
	}
}
