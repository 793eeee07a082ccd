/*
 * Lowers the pillar if it is on its Hold animation, points the investigation text manager at
 * doneText, and restarts that manager once on the first Update.
 */
using UnityEngine;

public class SUR19SudoPillarControl : MonoBehaviour {
	public GameObject sudoPillarRef;
	public TextManager textManagerInvestigs;
	public TextAsset doneText;
	private bool refreshText = false;

	// Use this for initialization
	void Start () {
		if(sudoPillarRef.GetComponent<PackedSprite>().GetCurAnim().name == "Hold")
			sudoPillarRef.GetComponent<PackedSprite>().DoAnim("Down");
		textManagerInvestigs.dialogScript = doneText;
		refreshText = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Restarts the text manager once, after this object's Start has set its dialogScript.
		if(!refreshText) {
			textManagerInvestigs.Start();
			refreshText = true;
		}
	}
}
