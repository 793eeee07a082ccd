/*
 * Drives a room-exit trigger. While the player is inside the collider, alive, and the component is
 * neither busy nor inactive, Update raises the loop volume, lowers the camera bloom threshold, and
 * moves the parent material's tint from startColor toward endColor one channel at a time. Once the
 * tint reaches endColor, changeScreenRoutine runs a single time: it pauses control, plays the
 * trigger sound, brightens the light, fades the screen, then hands the destination to GameManager2
 * and loads the room. Leaving the trigger reverses every ramp. isLock makes Start show the
 * finished state for a second before releasing.
 */
using UnityEngine;
using System.Collections;

public class Teleporter : MonoBehaviour {

    public int ID;

    /// <summary>
    /// Copied into GameManager2 just before the level named here is loaded, unless debugMode is
    /// set.
    /// </summary>
    public string destinationRoom;
    public int destinationID;
    /// <summary>
    /// In debug mode no level loads. The teleporter marks itself busy instead, restarts its loop
    /// sound on entry, and re-arms when the player exits.
    /// </summary>
    public bool debugMode;

    public bool inactive;
    /// <summary>
    /// Blocks the ramp-up while set. Only OnTriggerExit clears it, so the player must step out
    /// before the teleporter can fire again.
    /// </summary>
    public bool isBusy;

    /// <summary>
    /// While true, Update skips all tint, light and bloom work. Start clears it after one second.
    /// </summary>
    public bool isLock;
    /// <summary>
    /// Gates the bloom restore in the fade-back branch. It is cleared once the threshold reaches 1,
    /// so the restore stops there.
    /// </summary>
    public bool allowFadeOutBloom;

    public bool forceFacing;
    public KratSpriteManager.Facing facing;

    KratSpriteManager kratReference;
    public Color startColor;
    public Color endColor;
    bool isKratOver;
    public Color currColor;
    /// <summary>
    /// Working tint channels, rebuilt into currColor every unlocked frame.
    /// </summary>
    float r, g, b, a;
    float rStart, gStart, bStart, aStart, rEnd, gEnd, bEnd, aEnd;
    /// <summary>
    /// Up speeds move channels toward endColor and down speeds move them back toward startColor,
    /// both in units per second.
    /// </summary>
    public float upSpeedR = 0.5f;
    public float upSpeedG = 0.5f;
    public float upSpeedB = 0.5f;
    public float upSpeedA = 0.5f;
    public float downSpeedR = 2f;
    public float downSpeedG = 2f;
    public float downSpeedB = 2f;
    public float downSpeedA = 2f;
    public AudioSource teleportLoop;
    public AudioSource teleportTrigger;
    public float volumeMax = 1f;
    float volumeCurr;
    public float volumeSpeedUP = 0.5f;
    public float volumeSpeedDOWN = 0.5f;
    public float lightSpeed = 5f;

    /// <summary>
    /// Keeps changeScreenRoutine from starting more than once. It is reset only on exit in debug
    /// mode.
    /// </summary>
    bool hasChangeScreenStarted;
    GameManager2 overLord;

    Light pointLight;
    float maxIntensity;

    public float minBloomThreshhold = 0.35f;
    public float bloomSpeed = 5f;
    public BloomAndLensFlares bloomScript;
    
    VolumeManager volumeManager;

    void Awake(){

        teleportTrigger.volume = 0;

        volumeManager = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>();
        overLord = GameObject.Find("OverLord").GetComponent<GameManager2>();

        // Replaces the inspector value with the volume from VolumeManager.
        volumeMax = volumeManager.trapVolumes.teleportLoop;
        

        volumeCurr = 0;
        teleportTrigger.volume = 0;
    }

	/// <summary>
	/// Start is a coroutine so the locked case can wait before unlocking.
	/// </summary>
	IEnumerator Start () {
	  
        kratReference = GameObject.FindGameObjectWithTag("Player").GetComponent<KratSpriteManager>();
        
        SetColorVariables();

        r = rStart;
        g = gStart;
        b = bStart;
        a = aStart;

        pointLight = transform.parent.GetComponentInChildren<Light>();
        maxIntensity = 8;
        pointLight.intensity = 0;

        bloomScript = GameObject.Find("Close Camera Set").GetComponentInChildren<BloomAndLensFlares>();

        // A locked teleporter starts at full tint, light and bloom. After one second it plays the
        // trigger sound and unlocks, and allowFadeOutBloom lets the bloom relax once the player is
        // not over it.
        if(isLock)
        {
            SetFinalValues();
            yield return new WaitForSeconds(1);
            teleportTrigger.volume = volumeManager.trapVolumes.teleportTrigger;
            teleportTrigger.Play();
            isLock = false;
            allowFadeOutBloom = true;
        }

	}


    void Update()
    {

        if (bloomScript.bloomThreshhold >= 1)
        {
            allowFadeOutBloom = false;
        }

        if(!isLock)
        {
            // Refreshed every frame so changes to startColor or endColor take effect while
            // running.
            SetColorVariables();
            pointLight.enabled = true;

            if (isKratOver && !isBusy && !inactive && kratReference.morto == false)
            {

                if (volumeCurr < volumeMax)
                {
                    increaseFloat(ref volumeCurr, volumeMax, volumeSpeedUP);
                }

                if (bloomScript.bloomThreshhold > minBloomThreshhold)
                {
                    bloomScript.bloomThreshhold -= bloomSpeed * Time.deltaTime;
                }


                // The direction is chosen by comparing the endpoints. For example, with rStart 0.2
                // and rEnd 0.8, r is increased toward 0.8.
                if (rStart < rEnd)
                {
                    increaseFloat(ref r, rEnd, upSpeedR);
                }
				else
	                decreaseFloat(ref r, rEnd, upSpeedR);

                if (gStart < gEnd)
	                increaseFloat(ref g, gEnd, upSpeedG);
                else
	                decreaseFloat(ref g, gEnd, upSpeedG);

                if (bStart < bEnd)
				    increaseFloat(ref b, bEnd, upSpeedB);
                else
	                decreaseFloat(ref b, bEnd, upSpeedB);

                if (aStart < aEnd)
                    increaseFloat(ref a, aEnd, upSpeedA);
                else
	                decreaseFloat(ref a, aEnd, upSpeedA);

                // The helpers snap each channel exactly to its limit once it is reached or passed,
                // so this comparison eventually holds.
                if (currColor == endColor && !hasChangeScreenStarted)
                {
                    hasChangeScreenStarted = true;
                    StartCoroutine(changeScreenRoutine());
                }
            }
            else
            {

                // Fade-back branch: it runs when the player is absent, dead, or the teleporter is
                // busy or inactive.
                if (volumeCurr > 0)
                {
                        decreaseFloat(ref volumeCurr, 0, volumeSpeedDOWN);
                }

				if (pointLight.intensity > 0 )
				{
		            pointLight.intensity -= lightSpeed * Time.deltaTime;
				}

                if(pointLight.intensity == 0)
                {
                    pointLight.enabled = false;
                }

                if (allowFadeOutBloom && bloomScript.bloomThreshhold < 1)
                {
                    bloomScript.bloomThreshhold += bloomSpeed * Time.deltaTime;
                }

                // Returns the channels toward startColor, so the comparison here is the reverse of
                // the ramp-up one.
                if (rStart > rEnd)
                    increaseFloat(ref r, rStart, downSpeedR);
				else
	                decreaseFloat(ref r, rStart, downSpeedR);
                
                if (gStart > gEnd)
				    increaseFloat(ref g, gStart, downSpeedG);
                else
	                decreaseFloat(ref g, gStart, downSpeedG);
                
                if (bStart > bEnd)
				    increaseFloat(ref b, bStart, downSpeedB);
                else
	                decreaseFloat(ref b, bStart, downSpeedB);

                if (aStart > aEnd)
	                increaseFloat(ref a, aStart, downSpeedA);
                else
	                decreaseFloat(ref a, aStart, downSpeedA);
            }

        currColor = new Color(r, g, b, a);
        // The tint is written to the parent's material, not to this object's.
        transform.parent.renderer.material.SetColor("_TintColor", currColor);
        }

        // Applied every frame, including while locked.
        teleportLoop.volume = volumeCurr;
    }

    void SetColorVariables()
    {
        rStart = startColor.r;
        gStart = startColor.g;
        bStart = startColor.b;
        aStart = startColor.a;

        rEnd = endColor.r;
        gEnd = endColor.g;
        bEnd = endColor.b;
        aEnd = endColor.a;
    }

    /// <summary>
    /// Adds one step while below the limit, so a step can overshoot. For example, value 0.9, limit
    /// 1, speed 0.5 and deltaTime 0.4 give 1.1, which is clamped to 1 on the next call.
    /// </summary>
    void increaseFloat(ref float value, float limit, float speed)
    {
        if (value < limit)
            value += speed * Time.deltaTime;
        else
            value = limit;
    }

    /// <summary>
    /// Mirror of increaseFloat: one step down while above the limit, and the next call clamps any
    /// undershoot to the limit.
    /// </summary>
    void decreaseFloat(ref float value, float limit, float speed)
    {
        if (value > limit)
            value -= speed * Time.deltaTime;
        else
            value = limit;
    }

    IEnumerator changeScreenRoutine()
    {
        GameObject.FindGameObjectWithTag("Player").SendMessage("PauseControl");

        teleportLoop.Stop();
        teleportTrigger.volume = volumeManager.trapVolumes.teleportTrigger;
        teleportTrigger.Play();

        // The light rises in parallel with the fade, not before it.
        StartCoroutine(turnOnLight());

        // Waits the full one-second fade before loading or unpausing.
        yield return StartCoroutine(changeScreen());
        
        if (!debugMode)
        {
            GameObject.FindGameObjectWithTag("Player").SendMessage("UnpauseControl");

            // The player's collider and input controller are switched off before the level load.
            overLord.Krat.collider.enabled = false;
            overLord.Krat.GetComponent<PlatformInputController>().enabled = false;

            overLord.destinationDoorID = destinationID;
            overLord.destinationRoom = destinationRoom;
            Application.LoadLevel(destinationRoom);      

        }
        else
        {
            GameObject.FindGameObjectWithTag("Player").SendMessage("UnpauseControl");
            isBusy = true;
        }
    }

    /// <summary>
    /// Half a second passes before the Fader is told to fade to endColor, and half a second after,
    /// for one second in total.
    /// </summary>
    IEnumerator changeScreen()
    {
		
		yield return new WaitForSeconds(0.5f);
        GameObject.Find("Fader").SendMessage("DoTheFade", endColor);
		yield return new WaitForSeconds(0.5f);
        
    }

    /// <summary>
    /// Yields once per frame until the given source stops playing.
    /// </summary>
    IEnumerator isSoundStillPlaying(AudioSource audioSource)
    {
        while (true)
        {
            if (!audioSource.isPlaying)
                break;
            yield return null;
        }
    }

    /// <summary>
    /// Raises intensity by lightSpeed per second until it reaches maxIntensity (8). The last step
    /// can overshoot.
    /// </summary>
    IEnumerator turnOnLight()
    {
        while (true)
        {
            if (pointLight.intensity >= maxIntensity)
                break;

            pointLight.intensity += lightSpeed * Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// Entry only sets the flag. Update performs the ramps.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isKratOver = true;

            if (debugMode)
            {
                volumeMax = volumeManager.trapVolumes.teleportLoop;
                if (!teleportLoop.isPlaying)
                    teleportLoop.Play();
            }

        }
    }


    /// <summary>
    /// Exit clears isBusy and enables the bloom restore. In debug mode it also allows the screen
    /// change to run again.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isKratOver = false;
            isBusy = false;
            allowFadeOutBloom = true;

            if (debugMode)
            {
                hasChangeScreenStarted = false;
            }

        }
    }

    /// <summary>
    /// Jumps straight to the finished state. It reads rEnd and the other end values, so
    /// SetColorVariables must have run first, as Start ensures.
    /// </summary>
    public void SetFinalValues()
    {
        pointLight.intensity = maxIntensity;
        r = rEnd;
        g = gEnd;
        b = bEnd;
        a = aEnd;
        bloomScript.bloomThreshhold = minBloomThreshhold;
    }

}
