/*
 * Keeps one mini object in a scene slot and swaps it with the one the player's KratSpriteManager
 * carries. Start finds the player, the OverLord's GameManager2, the audio source and the volume
 * manager, then restores the slot's contents from the OverLord's MOHList before drawing the
 * graphic and loading the text. Each accepted activation swaps the two MiniObject values, plays a
 * sound, sends a thought to the balloon, writes the new contents back to MOHList and then
 * refreshes the graphic and text. Lock mode and alchemic mode narrow when a swap may happen.
 */
using UnityEngine;

public class MiniObjectHolder : MonoBehaviour {

	//Enums
	public enum MiniObject { empty, Alchemic1, Alchemic2, Alchemic3, Artefact, Filter, Hematite, Bismuth, AquaRegis, Ruby, WaterVial, MilkVial, WineVial, LesserKey};

	//Graphic setup
	public MiniObjectGraphic miniObjectGraphic;
	/// <summary>
	/// Second graphic set whose item is shown, hidden and given materials together with the first;
	/// its shadow is never touched, and its AlphaVariationDeluxe is restarted after changes.
	/// </summary>
	public MiniObjectGraphic miniObjectGraphic2;
	
	//Text setup
	public MiniObjectTexts miniObjectTexts;
	
	//Current object setting
	public MiniObject objectThatImHolding;
	/// <summary>
	/// The player's objectHolding is the other side of every swap.
	/// </summary>
	KratSpriteManager kratReference;
	GameManager2 overlordReference;

    //Sound Setup
    public AudioClip gotSound;
    public AudioClip dropSound;
    private AudioSource audioSource;
    private VolumeManager volumeManager;

	//Unique ID -- For saving purposes.
	public int ID;

	/// <summary>
	/// When true, a swap only happens if this holder has an object and the player is empty-handed,
	/// so the player can take from it but never place into it.
	/// </summary>
	public bool isAlchemicMiniObjectHolder;

	//The state where I require an object to be locked.
	public bool lockWithObject;
	public MiniObject miniObjectThatLock;
	public bool lockActivate;

	// Use this for initialization
	void Start () {
		// Start needs an object tagged Player, one named OverLord, one tagged VolumeManager and an
		// AudioSource on this object.
		kratReference = GameObject.FindGameObjectWithTag("Player").GetComponent<KratSpriteManager>();
		overlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
		audioSource = transform.GetComponent<AudioSource>();
		volumeManager = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>();

		// Must run before ChangeGraphic and ChangeText so they show the contents saved in MOHList
		// rather than the inspector value.
		InitMiniObjectHolder();
		ChangeGraphic();
		ChangeText();
	}
	
	// Update is called once per frame
	public void Update () {


	}

	/// <summary>
	/// With lock mode on and lock object Artefact: if the holder already has Artefact, the balloon
	/// thinks "SUDODone" and nothing swaps; if the player does not carry Artefact, it thinks
	/// "SUDONoArtefact"; only a player carrying Artefact reaches the swap.
	/// </summary>
	void activateMessage()
	{
		if(!lockActivate)
		{
			if(lockWithObject && objectThatImHolding == miniObjectThatLock)
			{
				GameObject.FindGameObjectWithTag("KratBalloon").SendMessage("M_Pense", "SUDODone");
			}
			else if(lockWithObject && kratReference.objectHolding != miniObjectThatLock)
			{
				GameObject.FindGameObjectWithTag("KratBalloon").SendMessage("M_Pense", "SUDONoArtefact");
			}
			else
			{
				// Non-alchemic holders always go on to the swap; alchemic ones only when full and
				// the player's hands are empty.
				if ((isAlchemicMiniObjectHolder && objectThatImHolding != MiniObject.empty && kratReference.objectHolding == MiniObject.empty) || !isAlchemicMiniObjectHolder)
				{
					// The drop sound plays when placing into an empty holder, the got sound
					// whenever the holder had something, even in a trade; if both sides are empty
					// no sound plays but the swap and messages still run.
					if(objectThatImHolding == MiniObject.empty && kratReference.objectHolding != MiniObject.empty)
					{
						audioSource.clip = dropSound;
						audioSource.volume = volumeManager.trapVolumes.kiwiDrop;
						audioSource.Play();
					}
					else if (objectThatImHolding != MiniObject.empty)
					{
						audioSource.clip = gotSound;
						audioSource.volume = volumeManager.trapVolumes.kiwiDrop;
						audioSource.Play();

                        GameObject.Find("PoisonHud").GetComponent<HUDPoison>().ShowOnScreen(1);
					}


					// The old contents are saved first because the next line overwrites them.
					MiniObject holderObjectHolding = objectThatImHolding;
					
					objectThatImHolding = kratReference.objectHolding;
					kratReference.objectHolding = holderObjectHolding;
					
					// The thought key is "MO" plus the enum name of what the player now holds,
					// e.g. "MOempty" after placing or "MORuby" after taking a Ruby.
					GameObject.FindGameObjectWithTag("KratBalloon").SendMessage("M_Pense", "MO" + kratReference.objectHolding);
					// An optional MiniObjectActivator on this object is told the holder's new
					// contents.
					if(GetComponent<MiniObjectActivator>() != null) {
						GetComponent<MiniObjectActivator>().ActivateMessages(objectThatImHolding);
					}

					// The saved entry is updated before the visuals so MOHList always matches what
					// the holder now has.
					ChangeOverlordRegister();
					ChangeGraphic();
					ChangeText();
				}
				else
				{
					
				}
			}
		}
	}

	/// <summary>
	/// Scans every entry for a match on level name and ID; the last match wins. If none is found, a
	/// new entry is added carrying the inspector value, so later room loads restore it.
	/// </summary>
	void InitMiniObjectHolder()
	{
		bool alreadyInList = false;
		foreach(GameManager2.MiniObjectHolderInOverlord eachMOH in overlordReference.MOHList)
		{
			if(eachMOH.MOHroomName == Application.loadedLevelName && eachMOH.MOHID == ID)
			{
				objectThatImHolding = eachMOH.miniObject;
				alreadyInList = true;
			}
		}
		
		if(!alreadyInList)
		{
			overlordReference.MOHList.Add(new GameManager2.MiniObjectHolderInOverlord(Application.loadedLevelName, objectThatImHolding, ID));
		}
	}

	/// <summary>
	/// Writes the contents into every matching entry; InitMiniObjectHolder ensures at least one
	/// exists.
	/// </summary>
	void ChangeOverlordRegister()
	{
		foreach(GameManager2.MiniObjectHolderInOverlord eachMOH in overlordReference.MOHList)
		{
			if(eachMOH.MOHroomName == Application.loadedLevelName && eachMOH.MOHID == ID)
			{
				eachMOH.miniObject = objectThatImHolding;
			}
		}
	}

	/// <summary>
	/// Visibility follows emptiness, then the switch picks the matching material for each graphic
	/// set; empty has no case, so an empty holder keeps its last materials but hides them.
	/// </summary>
	void ChangeGraphic()
	{
		//change material;
		if(objectThatImHolding == MiniObject.empty)
		{
			miniObjectGraphic.item.renderer.enabled = false;
			miniObjectGraphic2.item.renderer.enabled = false;

			miniObjectGraphic.shadow.renderer.enabled = false;
		}
		else
		{
			miniObjectGraphic.item.renderer.enabled = true;
			miniObjectGraphic2.item.renderer.enabled = true;

			miniObjectGraphic.shadow.renderer.enabled = true;

			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
		}
		switch(objectThatImHolding)
		{
		case MiniObject.Alchemic1:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.Alchemic1;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.Alchemic1;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.Alchemic2:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.Alchemic2;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.Alchemic2;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.Alchemic3:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.Alchemic3;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.Alchemic3;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.AquaRegis:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.AquaRegis;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.AquaRegis;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.Artefact:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.Artefact;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.Artefact;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.Bismuth:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.Bismuth;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.Bismuth;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.Filter:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.Filter;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.Filter;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.Hematite:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.Hematite;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.Hematite;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.Ruby:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.Ruby;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.Ruby;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.MilkVial:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.MilkVial;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.MilkVial;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.WaterVial:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.WaterVial;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.WaterVial;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.WineVial:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.WineVial;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.WineVial;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		case MiniObject.LesserKey:
			miniObjectGraphic.item.renderer.material = miniObjectGraphic.LesserKey;
			miniObjectGraphic2.item.renderer.material = miniObjectGraphic2.LesserKey;
			miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
			break;
		}

		miniObjectGraphic2.item.GetComponent<AlphaVariationDeluxe>().Start();
	}

	/// <summary>
	/// Empty disables the investigation area and the text manager; otherwise the matching dialog
	/// script is chosen. Start is re-run at the end so the text manager picks up the new script; an
	/// empty holder keeps its last script.
	/// </summary>
	void ChangeText() {
		if(objectThatImHolding == MiniObject.empty)
		{
			miniObjectTexts.investigationArea.alive = false;
			miniObjectTexts.textManager.allowedToRun = false;
		}
		else
		{
			miniObjectTexts.investigationArea.alive = true;
			miniObjectTexts.textManager.allowedToRun = true;
		}

		switch(objectThatImHolding)
		{
		case MiniObject.Alchemic1:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.Alchemic1;
			break;
		case MiniObject.Alchemic2:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.Alchemic2;
			break;
		case MiniObject.Alchemic3:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.Alchemic3;
			break;
		case MiniObject.AquaRegis:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.AquaRegis;
			break;
		case MiniObject.Artefact:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.Artefact;
			break;
		case MiniObject.Bismuth:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.Bismuth;
			break;
		case MiniObject.Filter:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.Filter;
			break;
		case MiniObject.Hematite:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.Hematite;
			break;
		case MiniObject.Ruby:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.Ruby;
			break;
		case MiniObject.WaterVial:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.WaterVial;
			break;
		case MiniObject.WineVial:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.WineVial;
			break;
		case MiniObject.MilkVial:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.MilkVial;
			break;
		case MiniObject.LesserKey:
			miniObjectTexts.textManager.dialogScript = miniObjectTexts.LesserKey;
			break;

		}
		miniObjectTexts.textManager.Start();
	}

	/// <summary>
	/// Unlike a swap, this refreshes only the graphic, while the dialog script and the MOHList
	/// entry keep their previous values.
	/// </summary>
	void M_AcquireItem(MiniObject obj) {
		objectThatImHolding = obj;
		ChangeGraphic(); //change graphic is made so as to call the necessary functions from the alpha thingy class.
	}

	/// <summary>
	/// Inspector-filled materials, one per non-empty MiniObject value, read by the matching case in
	/// ChangeGraphic.
	/// </summary>
	[System.Serializable]
	public class MiniObjectGraphic
	{
		public GameObject item;
		public GameObject shadow;
		
		//Objects' container
		public Material Alchemic1;
		public Material Alchemic2;
		public Material Alchemic3;
		public Material Artefact;
		public Material Filter;
		public Material Hematite;
		public Material Bismuth;
		public Material AquaRegis;
		public Material Ruby;
		public Material WaterVial;
		public Material MilkVial;
		public Material WineVial;
		public Material LesserKey;
	}
	
	/// <summary>
	/// Inspector-filled dialog scripts, one per non-empty MiniObject value, chosen by ChangeText.
	/// </summary>
	[System.Serializable]
	public class MiniObjectTexts
	{
		public TextManager textManager;
		public PopUpTrigger popupTrigger;
		public InvestigationArea investigationArea;

		//Objects' container
		public TextAsset Alchemic1;
		public TextAsset Alchemic2;
		public TextAsset Alchemic3;
		public TextAsset Artefact;
		public TextAsset Filter;
		public TextAsset Hematite;
		public TextAsset Bismuth;
		public TextAsset AquaRegis;
		public TextAsset Ruby;
		public TextAsset WaterVial;
		public TextAsset MilkVial;
		public TextAsset WineVial;
		public TextAsset LesserKey;
	}
}
