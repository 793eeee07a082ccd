/*
 * Runs a lever that, when struck, arms or disarms a list of target objects. A hit arrives as
 * activateMessage. With deactivateTime at zero or below the lever toggles; otherwise it only turns
 * on, and CheckTime in Update plays a ticking clip and turns it off when the time runs out.
 * Activate and Deactivate play the lever sound, send the lever's ID to the object named OverLord,
 * and start a coroutine that messages the targets after secondsToWaitBeforeActivate. Update plays
 * the gate sound once after each activation and mirrors the switch sound into the child
 * EmittedSound.
 */
using UnityEngine;
using System.Collections;

public class Alavanca : MonoBehaviour  {

	/// <summary>
	/// script responsavel por iniciar o puzzle da parede
	/// tbm ativa e desativa automaticamente os piches caso esteja dentro do level 2
	/// </summary>
	
	//VARIAVEIS

	public GameObject[] targetList;
	public bool isActive;
	
	private PackedSprite alavancaSprite;

    private float startTime;

    public float deactivateTime = 2.0f;		//aumenta conforme o level vai progredindo, para poder passar pela porta dos macacos
    public float activateTransitionTime; //tempo entre ativação de 2 targets gerenciado dentro do alavanca
    /// <summary>
    /// Delay before ArmTargets or DesarmTargets sends its first message, used in both directions.
    /// </summary>
    public float secondsToWaitBeforeActivate = 0.5f;

    public AudioSource switchAudioSource;
    public AudioSource activationAudioSource;
    public AudioSource tictacAudioSource;

    /// <summary>
    /// Set by Activate and cleared by Update once the gate sound starts, so that sound plays once
    /// per activation.
    /// </summary>
    private bool is_gateOpen;
    private float gateTime;

    public AudioClip soundAlavanca;
    public AudioClip soundGateOpen;
    public AudioClip soundTimedDoor1;
    public AudioClip soundTimedDoor2;
    public AudioClip soundJammed;

    public bool cantDeactivate;		//impede a desativação do mecanismo

    /// <summary>
    /// Passed to OverLord with M_TurnOnLever and M_TurnOffLever.
    /// </summary>
    public int ID = -1;

    private VolumeManager volumeManager;

    private EmittedSound emittedSound;

	// Use this for initialization
	void Start () {

        emittedSound = transform.GetComponentInChildren<EmittedSound>();
        volumeManager = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>();
		alavancaSprite = GetComponent <PackedSprite> ();

        switchAudioSource = GetComponent<AudioSource>();
        switchAudioSource.clip = soundAlavanca;
        activationAudioSource.clip = soundGateOpen;
        is_gateOpen = false;

		// checks for the bool isActive to determine if the target is already set or not
		if(isActive == true){
			alavancaSprite.DoAnim("On");
		}
		else if( isActive == false){
			alavancaSprite.DoAnim("Off");
		}
	}
	
	// Update is called once per frame
	void Update () {

        if (deactivateTime > 0 && isActive)
            CheckTime();

        // Waits at least half a second after Activate and until any earlier gate clip has
        // finished; if the source is disabled, the flag stays set and the sound plays once the
        // source is enabled.
        if (is_gateOpen && Time.time - gateTime > 0.5f && !activationAudioSource.isPlaying && activationAudioSource.enabled)
        {
            activationAudioSource.volume = volumeManager.trapVolumes.gateOpen;
            activationAudioSource.Play();
            is_gateOpen = false;
        }

        if (switchAudioSource.isPlaying && isActive)
        {
            if(emittedSound != null){ emittedSound.isActive = true; }
        }
        else { if(emittedSound != null) emittedSound.isActive = false; }
	}

	void activateMessage()
	{
        // Zero or negative deactivateTime makes a plain toggle; a positive value makes a timed
        // lever that ignores hits while on, since no branch handles an active timed lever.
        if (deactivateTime <= 0)
        {
            if (!isActive)
            {
                Activate();
            }
            else
            {
                Deactivate();
            }

        }
        else if (!isActive)
        {
            Activate();

            tictacAudioSource.volume = volumeManager.trapVolumes.alavanca;
            tictacAudioSource.clip = soundTimedDoor1;
            tictacAudioSource.loop = true;

            tictacAudioSource.Play();
            
            // Restarts the countdown that CheckTime measures against deactivateTime.
            startTime = Time.time;
        }
	}

    void Activate()
    {
        isActive = true;
        alavancaSprite.DoAnim("TurnOn");
        // Cancels a DesarmTargets still waiting from a quick earlier hit, so its M_Deactivate
        // messages can't arrive after these targets are armed.
        StopAllCoroutines();
        //activates/deactivates targets
        StartCoroutine(ArmTargets());
    
        switchAudioSource.volume = volumeManager.trapVolumes.alavanca;

        if (!switchAudioSource.isPlaying && switchAudioSource.enabled) switchAudioSource.Play();

        is_gateOpen = true;
        gateTime = Time.time;

        //manda o overLord checar se o level 2 ta liberado
        GameObject.Find("OverLord").SendMessage("M_TurnOnLever", ID);
    }

    void Deactivate()
    {
        if(!cantDeactivate)
        {
            isActive = false;
            alavancaSprite.DoAnim("TurnOff");
            StopAllCoroutines();
            StartCoroutine(DesarmTargets());

            switchAudioSource.volume = volumeManager.trapVolumes.alavanca;
            if (!switchAudioSource.isPlaying) switchAudioSource.Play();

            GameObject.Find("OverLord").SendMessage("M_TurnOffLever", ID);
        }
        else
        {
            // Jammed lever: it stays on, swaps in the jammed clip at a higher pitch and makes the
            // balloon think LeverStuck; OverLord is not told.
            switchAudioSource.volume = volumeManager.trapVolumes.alavanca;
            switchAudioSource.clip = soundJammed;
            switchAudioSource.pitch = 1.25f;
            
            if (switchAudioSource.enabled) switchAudioSource.Play();
            GameObject.FindGameObjectWithTag("KratBalloon").SendMessage("M_Pense", "LeverStuck");
        }
    }

    void CheckTime()
    {
        // Switches the loop to the closing clip three seconds before the time runs out, and only
        // once, because the clip check fails afterwards. Example: deactivateTime 10 switches after
        // 7 s and deactivates after 10 s; with the default of 2 the threshold is -1, so the switch
        // happens on the first frame.
        if (Time.time - startTime > deactivateTime - 3 && tictacAudioSource.clip == soundTimedDoor1)
        {
            tictacAudioSource.volume = volumeManager.trapVolumes.alavanca;
            tictacAudioSource.clip = soundTimedDoor2;
            tictacAudioSource.loop = false;

            tictacAudioSource.Play();
        }
        if (Time.time - startTime > deactivateTime)
        {
            Deactivate();
            startTime = float.PositiveInfinity;	//jammed (cantDeactivate), the lever stays on and its time does not run out again
        }
    }
	
    IEnumerator ArmTargets()
    {
        yield return new WaitForSeconds(secondsToWaitBeforeActivate);
        foreach(GameObject target in targetList)
        {
            if(target.tag == "Door")
            {
                target.SendMessage("M_Commute");
            }
            else if (target.tag == "Spikes")
            {
                target.SendMessage("M_Activate", "Player");
            }
            else
            {
                target.SendMessage("M_Activate");
            }
            // The pause also follows the last target, which only delays the end of the coroutine.
            yield return new WaitForSeconds(activateTransitionTime);
        }
    }
    IEnumerator DesarmTargets()
    {
        yield return new WaitForSeconds(secondsToWaitBeforeActivate);
        // Sends M_Deactivate to every target in the same frame, whatever its tag, unlike the
        // staggered arming.
        foreach (GameObject target in targetList)
        {
            target.SendMessage("M_Deactivate");
        }
    }
}
