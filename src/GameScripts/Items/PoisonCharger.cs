/*
 * Refills the player's poison from a limited number of doses. Each frame, Update sets the graphic
 * texture and dialog script to the full or empty version, re-running the text manager only when
 * the script actually changes. activateMessage and M_Activate run the same checks: with room for
 * more poison and doses left, they tell the PoisonHud and the OverLord, use a dose and play a
 * sound; otherwise the balloon shows why nothing happened.
 */
using UnityEngine;

public class PoisonCharger : MonoBehaviour {

	private KratSpriteManager kratReference;
	public GameObject graphicPlane;
	public Texture2D poisonFull;
	public Texture2D poisonEmpty;
	public AudioSource audioSource;
	private VolumeManager volManReference;

	/// <summary>
	/// Update handles only 0 and 1; other values leave the texture and text as they were.
	/// </summary>
	public int poisonDoses = 1;

	public TextAsset unusedText;
	public TextAsset usedText;
	public TextManager textManagerReference;
	/// <summary>
	/// Set when the script switches, so TextManager.Start runs once per switch and not every frame.
	/// </summary>
	private bool textManFlip;

	// Use this for initialization
	void Start () {
		kratReference = GameObject.FindGameObjectWithTag("Player").GetComponent<KratSpriteManager>();
		volManReference = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>();
	}
	
	// Update is called once per frame
	void Update () {
		if(poisonDoses == 0)
		{
			graphicPlane.renderer.material.mainTexture = poisonEmpty;;
			if(textManagerReference.dialogScript == unusedText)
			{
				textManFlip = true;
			}
			textManagerReference.dialogScript = usedText;
			if(textManFlip) {
				textManagerReference.Start();
				textManFlip = false;
			}
		}
		if(poisonDoses == 1)
		{
			graphicPlane.renderer.material.mainTexture = poisonFull;
			if(textManagerReference.dialogScript == usedText)
			{
				textManFlip = true;
			}
			textManagerReference.dialogScript = unusedText;
			if(textManFlip) {
				textManagerReference.Start();
				textManFlip = false;
			}
		}
	}

	void activateMessage()
	{
		// A player at maximum poison gets "PoisonNoSpace" only while doses remain; with no doses
		// left, "PoisonChargerEmpty" is shown whatever the player's poison.
		if(kratReference.attack.poisonAttacks < kratReference.attack.maxPoisonAttacks && poisonDoses > 0)
		{
            GameObject.Find("PoisonHud").SendMessage("recoverPoison");
			
			poisonDoses--;
			
			// A sound that is still playing is not restarted.
			if(!audioSource.isPlaying)
			{
				audioSource.volume = volManReference.trapVolumes.poisonCharger;
				audioSource.Play();
			}
			GameObject.Find("OverLord").SendMessage("M_FillPoison", this.gameObject);
		}
		else if(poisonDoses > 0)
		{
			GameObject.FindGameObjectWithTag("KratBalloon").SendMessage("M_Pense", "PoisonNoSpace");
		}
		else
		{
			GameObject.FindGameObjectWithTag("KratBalloon").SendMessage("M_Pense", "PoisonChargerEmpty");
		}
	}
	
	/// <summary>
	/// Same checks and effects as activateMessage, reachable under the message name M_Activate.
	/// </summary>
	void M_Activate()
	{
		if(kratReference.attack.poisonAttacks < kratReference.attack.maxPoisonAttacks && poisonDoses > 0)
		{
			GameObject.Find("PoisonHud").SendMessage("recoverPoison");
			
			poisonDoses--;
			
			if(!audioSource.isPlaying)
			{
				audioSource.volume = volManReference.trapVolumes.poisonCharger;
				audioSource.Play();
			}
			GameObject.Find("OverLord").SendMessage("M_FillPoison", this.gameObject);
		}
		else if(poisonDoses > 0)
		{
			GameObject.FindGameObjectWithTag("KratBalloon").SendMessage("M_Pense", "PoisonNoSpace");
		}
		else
		{
			GameObject.FindGameObjectWithTag("KratBalloon").SendMessage("M_Pense", "PoisonChargerEmpty");
		}
	}
}
