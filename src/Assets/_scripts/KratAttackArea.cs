using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Fica dentro do particle emiter do Krat. Ativa a animação do spell de acordo com as colisões.
/// </summary>

public class KratAttackArea : MonoBehaviour {

	public Color activeColor = Color.red;
	public Color innactiveColor = Color.blue;


	public bool isActive;
	public bool txtActive;
	public AudioSource audioSource;
	public bool isCarringKey;
	public GameObject currentKey;
	public bool isOverSomething;
    public EmittedSound emittedSoundReference;
	public List<Collider> listOfCollisions;
	public string priorityCollision;
	private List<string> priorityOrderList;
    public string deathType;
	private VolumeManager volumeManager;
    private KratBalloonSpriteThought kratBalloonReference;
	public bool imOverATextManager;
    private SteamStats steamWorksReference;
    /// <summary>
    /// Until a level load or DelaySingularThought resets it, the room thought is held back for the
    /// first 100 seconds.
    /// </summary>
    private float startDelay = 100;

    /// <summary>
    /// Colliders from the old scene are gone, so the list and priority start over, and the room
    /// thought waits 0.5 s.
    /// </summary>
    private void OnLevelWasLoaded()
    {
        startDelay = Time.time + 0.5f;
        imOverATextManager = false;
        listOfCollisions = new List<Collider>();
        priorityCollision = null;
    }

    void DelaySingularThought()
    {
        startDelay = Time.time + 0.5f;
    }

	// Use this for initialization
	void Start () {
		CreatePriorityOrderList ();
        kratBalloonReference = GameObject.FindGameObjectWithTag("KratBalloon").GetComponent<KratBalloonSpriteThought>();
        volumeManager = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>();
        listOfCollisions = new List<Collider>();
        audioSource = GetComponent<AudioSource>();
        emittedSoundReference = transform.parent.FindChild("KratPureSound").GetComponent<EmittedSound>();
        steamWorksReference = GameObject.Find("SteamStats").GetComponent<SteamStats>();
	}
	
	// Update is called once per frame
	void Update () {
	    //find the most important collision
		if(!isActive)
		{
			// The priority is rebuilt only while the attack is off, so the target stays fixed
			// while the spell is active.
			setListPriority();
		}
		if(!currentKey)
		{
			isCarringKey = false;
		}
		// change appearence color
		if(isActive)
		{
			// sharedMaterial changes the colour for every object using that material.
			renderer.sharedMaterial.SetColor("_TintColor", activeColor);
		}
		else
		{
			renderer.sharedMaterial.SetColor("_TintColor", innactiveColor);
		}
        //emit sound
        if (audioSource.isPlaying)
        {
            emittedSoundReference.isActive = true;
        }
        else
        {
            emittedSoundReference.isActive = false;
        }
        //see for txt managers
		if(!imOverATextManager && txtActive && !kratBalloonReference.busy && kratBalloonReference.DEBUG_PENSAMENTOSALAS)
		{
            if (Time.time > startDelay)
            {
                // The thought key is the level name. The intro level adds _SUL when a
                // SouthCollisions object exists, and _PALACE otherwise.
                if (Application.loadedLevelName != "0_INTRO_1")
                {
                    kratBalloonReference.SendMessage("M_Pense", Application.loadedLevelName);
                    imOverATextManager = false;
                }
                else
                    if (GameObject.Find("SouthCollisions") != null)
                    {
                        kratBalloonReference.SendMessage("M_Pense", Application.loadedLevelName + "_SUL");
                        imOverATextManager = false;
                    }
                    else
                    {
                        kratBalloonReference.SendMessage("M_Pense", Application.loadedLevelName + "_PALACE");
                        imOverATextManager = false;
                    }
            }
		}
	}
	
	// keep track of the objects inside my area
	void OnTriggerExit(Collider other)
	{		
			// I'm keeping track of the trigger colliders in my area
		// remove the valid ones
		if(isValidTag(other))
		{
			listOfCollisions.Remove(other);
			// Clearing the priority lets setListPriority rebuild it on the next inactive frame.
			priorityCollision = string.Empty;
		}
		// I'm over something
		isOverSomething = false;
		// text managers and illusion objects
		if(other.tag == "txtManager" || other.tag == "IllusionObject")
		{
			// txtManager and IllusionObject colliders must carry a TextManager.
			if(other.GetComponent<TextManager>().activationMethod == ActivationMethod.Attack)
			{
				imOverATextManager = false;
			}
		}
	}
	// keep track of the objects inside my area
	void OnTriggerEnter(Collider other)
	{
		
		// I'm keeping track of the trigger colliders in my area
		// ADD the valid ones
		if(isValidTag(other))
		{
			listOfCollisions.Add(other);
		}
		// I'm over something
		if(other.tag != "DoorKey")
		{
			// Keys do not count as being over something.
			isOverSomething = true;
		}
		// text managers and illusion objects
		if(other.tag == "txtManager" || other.tag == "IllusionObject")
		{
			if(other.GetComponent<TextManager>().activationMethod == ActivationMethod.Attack)
			{
				imOverATextManager = true;
			}
		}
	}


	void OnTriggerStay (Collider otherObject)
	{
		//activate a text object
		if(txtActive)
		{
			if(otherObject.tag == "txtManager" || otherObject.tag == "IllusionObject")
			{
				// txtActive is consumed by the first text activation.
				if(imOverATextManager && otherObject.GetComponent<TextManager>().activationMethod == ActivationMethod.Attack)
				{
					otherObject.SendMessage("M_Activate");
					txtActive = false;
				}
			}
		}
		// this attack is active
		if(isActive)
		{

			
			// this is the object with the priority attack
			if(otherObject.tag == priorityCollision)
			{
                // Each branch that hits sets isActive to false, so one spell affects one object
                // per activation.
                if (otherObject.tag == "Alvo")
                {
                    isActive = false;
                    otherObject.SendMessage("die", deathType);
                    if (deathType == "tear")
                    {

                        audioSource.volume = volumeManager.kratVolumes.tear;
                        if (!audioSource.isPlaying)
                        {
                            audioSource.Play();
                        }
                    }
                    else if (deathType == "poison")
                    {
                        // Each poison hit spends one poison charge.
                        transform.parent.GetComponent<KratSpriteManager>().attack.poisonAttacks -= 1;
                    }
                    //Send message
                    GameObject.Find("OverLord").SendMessage("M_AlvoIsDead", deathType);
                    otherObject.SendMessage("M_StartCutscene");
                }
                else if (otherObject.tag == "Alvo2")
                {
                    isActive = false;
                    otherObject.SendMessage("die", deathType);
                    if (deathType == "tear")
                    {

                        audioSource.volume = volumeManager.kratVolumes.tear;
                        if (!audioSource.isPlaying)
                        {
                            audioSource.Play();
                        }
                    }
                    else if (deathType == "poison")
                    {
                        transform.parent.GetComponent<KratSpriteManager>().attack.poisonAttacks -= 1;
                    }
                    //Send message
                    GameObject.Find("OverLord").SendMessage("M_Alvo2IsDead", deathType);
                    otherObject.SendMessage("M_StartCutscene");
                }
                else if (otherObject.tag == "Alvo3")
                {
                    isActive = false;
                    otherObject.SendMessage("die", deathType);
                    if (deathType == "tear")
                    {
                        audioSource.volume = volumeManager.kratVolumes.tear;
                        if (!audioSource.isPlaying)
                        {
                            audioSource.Play();
                        }
                    }
                    else if (deathType == "poison")
                    {
                        transform.parent.GetComponent<KratSpriteManager>().attack.poisonAttacks -= 1;
                    }
                    //Send message
                    GameObject.Find("OverLord").SendMessage("M_Alvo3IsDead", deathType);
                    otherObject.SendMessage("M_StartCutscene");
                }
                else if (otherObject.tag == "Guard")
                {
                    isActive = false;
                    otherObject.SendMessage("die", deathType);
                    if (deathType == "tear")
                    {
                        audioSource.volume = volumeManager.kratVolumes.tear;
                        if (!audioSource.isPlaying)
                        {
                            audioSource.Play();
                        }
                    }
                    else if (deathType == "poison")
                    {
                        transform.parent.GetComponent<KratSpriteManager>().attack.poisonAttacks -= 1;
                    }
                }else if (otherObject.tag == "GambitGuard")
                {
                    isActive = false;
                    if (deathType == "tear")
                    {
                        otherObject.SendMessage("die", "tear");
                        audioSource.volume = volumeManager.kratVolumes.tear;
                        if (!audioSource.isPlaying)
                        {
                            audioSource.Play();
                        }
                    }
                    else if (deathType == "poison")
                    {
                        //STEAM
                        if(!steamWorksReference.GetAchievementStatus("ACH_CLUELESS")) steamWorksReference.BestowAchievement("ACH_CLUELESS");
                        // Poison does not kill a GambitGuard. It grants the achievement once and
                        // plays the tear sound.
                        audioSource.volume = volumeManager.kratVolumes.tear;
                        if (!audioSource.isPlaying)
                        {
                            audioSource.Play();
                        }
                    }
                }
                else if (otherObject.tag == "Lever")
                {
                    isActive = false;
                    otherObject.SendMessage("activateMessage", deathType);
                }
                else if (otherObject.tag == "DoorKey")
                {
                    // Only one key is carried at a time.
                    if (!isCarringKey)
                    {
                        isActive = false;
                        otherObject.SendMessage("StartFollowingMe", transform.parent.transform);
                        isCarringKey = true;
                        currentKey = otherObject.gameObject;
                        // The retag puts the carried key last in priorityOrderList, so any other
                        // target in range outranks dropping it.
                        otherObject.tag = "KeyWithMe";
                        priorityCollision = "KeyWithMe";
                        otherObject.SendMessage("ResetSawList");
                    }
                }
                else if (otherObject.tag == "KeyWithMe")
                {
                    // The key's tag goes back to DoorKey inside stopCarringKey.
                    isCarringKey = false;
                    //thanks to this co-routine I can avoid the unwanted updates that would exist due to the change on the priority list imediately after letting a key
                    StartCoroutine(stopCarringKey());
                }
                else if (otherObject.tag == "AlchemicDoor")
                {
                    isActive = false;
                    otherObject.SendMessage("M_Activate", transform.parent.GetComponent<KratSpriteManager>().objectHolding);
                    // Untagging stops further M_Activate calls on this door.
                    otherObject.tag = "Untagged";
                    //remove my collider from the list, so they must be rebuilt (who knows what that object was before my spell was applied)
                    listOfCollisions.Remove(otherObject.collider);
                    priorityCollision = string.Empty;

                }
                else if (otherObject.tag == "Activable")
                {
                    isActive = false;
                    otherObject.SendMessage("activateMessage", deathType);
                }
                else if (otherObject.tag == "PoisonCharger")
                {
                    isActive = false;
                    otherObject.SendMessage("activateMessage", deathType);
                }
                else if (otherObject.tag == "MiniObjectHolder")
                {
                    isActive = false;
                    otherObject.SendMessage("activateMessage", deathType);
                }
                else if (otherObject.tag == "PuzzleTable")
                {
                    isActive = false;
                    otherObject.SendMessage("activateMessage", deathType);
                }else if(otherObject.tag == "CenserSoul")
                {
                    isActive = false;
                    otherObject.SendMessage("activateMessage", deathType);
                }
				// text managers
				else if(otherObject.tag == "txtManager" && !isCarringKey)
				{
					// Text objects ignore the spell while a key is carried.
					isActive = false;
					otherObject.SendMessage("M_Activate", deathType);
				}
				else if(otherObject.tag == "IllusionObject" && !isCarringKey)
				{
					isActive = false;
					otherObject.SendMessage("M_Activate", deathType);
				}
			}

		}
	}

	// checks if the collider is valid
	private bool isValidTag(Collider other)
	{
        // txtManager and IllusionObject are not in this list. They are tracked only through
        // imOverATextManager.
        if (other.tag == "Alvo" || other.tag == "Alvo2" || other.tag == "Alvo3" || other.tag == "Guard" || other.tag == "GambitGuard" || other.tag == "DoorKey" || other.tag == "Door" || other.tag == "Activable" || other.tag == "Lever" || other.tag == "KeyWithMe" || other.tag == "DeadGuard" || other.tag == "CenserSoul" || other.tag == "PoisonCharger" || other.tag == "MiniObjectHolder" || other.tag == "PuzzleTable" || other.tag == "AlchemicDoor")
		{
			return true;
		}
		else
		{
			return false;
		}

	}
	// set the priority collision
	public void setListPriority()
	{
		// The order of this chain does not decide the winner; changePriority does. An empty list
		// leaves priorityCollision unchanged.
		foreach (Collider collision in listOfCollisions)
		{
			// Removing an item inside foreach would break the enumeration, so one null goes per
			// call and the rest go on later frames.
			if(collision == null)
			{
				listOfCollisions.Remove(collision);
				break;
			}
			// bats are king
            if (collision.tag == "CenserSoul")
            {
                changePriority("CenserSoul");
            }
			// keys are queens
			else if(collision.tag == "DoorKey")
			{
				changePriority("DoorKey");
			}
            // ALVO 3
            else if (collision.tag == "Alvo3")
            {
                changePriority("Alvo3");
            }
            // ALVO 2
            else if (collision.tag == "Alvo2")
            {
                changePriority("Alvo2");
            }
			// ALVO
            else if (collision.tag == "Alvo")
            {
                changePriority("Alvo");
            }
			// GAMBIT GUARD
            else if (collision.tag == "GambitGuard")
            {
                changePriority("GambitGuard");
            }
			// KRAT KILLER GUARD
            else if (collision.tag == "Guard")
            {
                changePriority("Guard");
            }
            else if (collision.tag == "PuzzleTable")
            {
                changePriority("PuzzleTable");
            }
            else if (collision.tag == "MiniObjectHolder")
            {
                changePriority("MiniObjectHolder");
            }
            else if (collision.tag == "PoisonCharger")
            {
                changePriority("PoisonCharger");
            }
			// LEVER
			else if(collision.tag == "Lever")
			{
				changePriority("Lever");
			}
            else if (collision.tag == "AlchemicDoor")
            {
                changePriority("AlchemicDoor");
            }
            else if (collision.tag == "Activable")
            {
                changePriority("Activable");
            }
            // DOOR
            else if (collision.tag == "Door")
            {
                changePriority("Door");
            }
			else if(collision.tag == "KeyWithMe")
			{
				changePriority("KeyWithMe");
			}
            // NOTHING
            else 
            {
                changePriority("Nothing");
			}
		}
	}

	// Create the order of priority the spell should check the collisions
	void CreatePriorityOrderList()
	{
        // A lower index means higher priority. Guard ranks first and KeyWithMe ranks last, even
        // below Nothing.
        priorityOrderList = new List<string>();
        priorityOrderList.Add("Guard");
        priorityOrderList.Add("DoorKey");
        priorityOrderList.Add("Door");
        priorityOrderList.Add("AlchemicDoor");
        priorityOrderList.Add("Activable");
        priorityOrderList.Add("Lever");
        priorityOrderList.Add("PoisonCharger");
        priorityOrderList.Add("MiniObjectHolder");
        priorityOrderList.Add("PuzzleTable");
        priorityOrderList.Add("GambitGuard");
        priorityOrderList.Add("Alvo");
        priorityOrderList.Add("Alvo2");
        priorityOrderList.Add("Alvo3");
        priorityOrderList.Add("CenserSoul");
        priorityOrderList.Add("Nothing");
        priorityOrderList.Add("KeyWithMe");
	}
	// change the prioritycollision
	public void changePriority(string prior)
	{
		// find where in the list is the shit (with the position I can compare which one is more important)
		int index = 0;
		// this loop is 100% necessary o.O (awful coding style, I know)
		for(int i = 0; i < priorityOrderList.Count; i++)
		{
			// An unknown name stays at index 0 and is always accepted. Example: with "Lever" (5)
			// current, "Alvo" (10) is rejected and "Door" (2) replaces it. An empty or null
			// current value accepts anything.
			if(priorityOrderList[i] == prior)
			{
				index = i;
			}
		}
		// this bool will tell me if this new prior is realy more important or if its nonsense
		bool abort = false;
		// for every position with higher priority tag that I did before
		for(int i = 0; i < index; i++)
		{
			// if I find the priorityCollision in the list, abort this mission! please, OMG
			if(priorityOrderList[i] == priorityCollision)
			{
				abort = true;
			}
		}
		// I didnt abort the mission? change the prior! yei
		if(!abort)
		{
			priorityCollision = prior;
		}
	}

	// something that need to be done after one second is letting go a key
	public IEnumerator stopCarringKey()
	{
		// Retagging to DoorKey lets the key be picked up again. With no current key, this ends at
		// once.
		if(currentKey != null)
		{
		currentKey.SendMessage("StopFollowingMe");
		currentKey.tag = "DoorKey";
		// wait a second before changing the priority so we don't lock on the doorkeys
		yield return new WaitForSeconds (0.5f);
		}
		
	}




}// fim do mago
