/*
 * Drives the camera's look from the character's state. Each frame it reads the stealth flag from
 * the sprite manager and canControl from the motor, then moves vignette, fisheye strength and a
 * shared field and size toward the stealth, idle or run targets. The eased field and size are
 * copied to every camera in cameraList. Start must run first, because Update relies on the
 * components it caches. On scene loads other than the intro scenes, the listed intro objects are
 * switched off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraController : MonoBehaviour {

	public BloomAndLensFlares bloom;
	public Vignetting vignetting;
	public Fisheye fisheye;

	public bool stealthIsOn;
	public bool isMoving;

	public bool stealthCameraIsOn = false;

	bool firstPass = false;
	bool secondPass = false;

	public bool stealthIn = false;


	public GameObject AffectedCamera;
	public GameObject FisheyeCamera;

	public List<Camera> cameraList;

	/// <summary>
	/// Target values per mode: resolveStealth reads the vignette and fisheye targets, and the size
	/// and field targets become currCameraSize and currCameraField.
	/// </summary>
	public float stealthVignetteIntensity = 2.5f;
	public float stealthVignetteBlur = .1f;
	public float stealthVignetteSpread = .1f;

	public float stealthFisheyeStrength = .1f;

	public float stealthCameraSize = 40;
	public float stealthCameraField = 4.6f;



	public float idleVignetteIntensity = 4;
	public float idleVignetteBlur = .5f;
	public float idleVignetteSpread = .5f;

	public float idleFisheyeStrength=.05f;

	public float idleCameraSize=20;
	public float idleCameraField=2.3f;

	public float runVignetteIntensity=4;
	public float runVignetteBlur = 1f;
	public float runVignetteSpread = 1f;

	public float runFisheyeStrength = .05f;

	public float runCameraSize = 20;
	public float runCameraField = 2.3f;

    /// <summary>
    /// Current eased values, which start between the stealth and idle targets. currFisheye only
    /// mirrors fisheye.strengthX.
    /// </summary>
    public float currCameraField = 3.4f;
    public float currCameraSize = 30f;
    public float currFisheye = 4f;
    /// <summary>
    /// Easing gains: each frame a value moves by gain times remaining distance times
    /// Time.deltaTime. With gain 10 at 50 fps that closes a fifth of the gap per frame, so a size
    /// of 30 heading to 20 becomes 28.
    /// </summary>
    public float cameraFieldSpeedIn = 10f;
    public float cameraSizeSpeedIn = 10f;
    public float fisheyeSpeedIn = 10f;

    public float cameraFieldSpeedOut = 10f;
    public float cameraSizeSpeedOut = 10f;
    public float fisheyeSpeedOut = 10f;

    public List<GameObject> introShitToTurnOffAfterIntro1;


	public bool stealthOut = true;

	public KratSpriteManager kratSpriteManagerReference;
	public CharacterMotor characterMotorReference;


	// Use this for initialization
	void Start () {

		bloom = AffectedCamera.GetComponent<BloomAndLensFlares>();
		vignetting = AffectedCamera.GetComponent<Vignetting>();

		fisheye = FisheyeCamera.GetComponent<Fisheye>();


	}

    /// <summary>
    /// Any scene other than 0_INTRO_1 and 0_0 deactivates every listed object, and nothing here
    /// reactivates them.
    /// </summary>
    void OnLevelWasLoaded() {

        if (Application.loadedLevelName != "0_INTRO_1" && Application.loadedLevelName != "0_0") {
            foreach (GameObject g in introShitToTurnOffAfterIntro1)
                g.SetActive(false);
        }

    }
	
	// Update is called once per frame
	void Update () {

        currFisheye = fisheye.strengthX;

		// With the default stealth strength of 0.1, stealthIn is true from 0.0625 up and
		// stealthOut is true at 0.09 or below, so both hold between those values.
		if (fisheye.strengthX >= (stealthFisheyeStrength/1.6f))
			stealthIn = true;
		else
			stealthIn = false;
			
		if (fisheye.strengthX <= (stealthFisheyeStrength-.01f))
			stealthOut = true;
		else
			stealthOut = false;

		// State is refreshed before resolveStealth so that the branch matches this frame. The
		// coroutine is started every frame, and its body runs immediately up to the first yield,
		// so all its adjustments land in the same frame and the wait only delays its end.
		checkForStealth();
			
		StartCoroutine("resolveStealth");

		if (firstPass) {
			StartCoroutine("holdDat");
			StopCoroutine("twirlMotherFucker");
		}

		if (secondPass) {
			StopCoroutine("holdDat");
		}

        // Every camera gets the same eased pair in both orthographicSize and fieldOfView,
        // whichever projection it uses.
        foreach (Camera c in cameraList) {
            c.orthographicSize = currCameraSize;
            c.fieldOfView = currCameraField;
        }
	}
	void checkForStealth(){
		// isMoving is true exactly when the motor's canControl is true, and it selects between the
		// idle and run branches.
		stealthIsOn = kratSpriteManagerReference.isStealth;
		isMoving = characterMotorReference.canControl == true;
	}

	/// <summary>
	/// Exactly one branch runs, chosen by stealthIsOn and isMoving. Vignette changes happen per
	/// frame and are not scaled by Time.deltaTime; fisheye, field and size use the time-scaled
	/// easing.
	/// </summary>
	IEnumerator resolveStealth(){
		if ( stealthIsOn) {

			// Vignette values above the stealth target shrink by a fixed fraction each frame
			// (0.5%, 2.5%, 5%) and are then held at target plus 0.01. A value below target is
			// raised to that floor at once.
			if (vignetting.intensity > (stealthVignetteIntensity+.01f))
                    vignetting.intensity = (vignetting.intensity * .995f);
                else
                    vignetting.intensity = (stealthVignetteIntensity+.01f);

			if (vignetting.blur > (stealthVignetteBlur+.01f))
                    vignetting.blur = (vignetting.blur * .975f);
                else
                    vignetting.blur = (stealthVignetteBlur+.01f);

			if (vignetting.blurSpread > (stealthVignetteSpread+.01f))
                    vignetting.blurSpread = (vignetting.blurSpread * .95f);
                else
                    vignetting.blurSpread = (stealthVignetteSpread+.01f);

			// Fisheye only eases upward here; a strength already above the target is left
			// unchanged.
			if (fisheye.strengthX < (stealthFisheyeStrength-.001f)) {
                    fisheye.strengthX = (fisheye.strengthX + (fisheyeSpeedIn * (stealthFisheyeStrength - fisheye.strengthX) * Time.deltaTime) );
                    fisheye.strengthY = (fisheye.strengthY + (fisheyeSpeedIn * (stealthFisheyeStrength - fisheye.strengthY) * Time.deltaTime) );
                }

			// Field and size ease up and are pinned just under the target once within 0.001. A
			// value already above the target drops to that point at once.
			if (currCameraField < stealthCameraField-.001f) {
                    currCameraField = currCameraField + (cameraFieldSpeedIn * (stealthCameraField - currCameraField) * Time.deltaTime);
                }
                else
                    currCameraField = stealthCameraField-.001f;

			if (currCameraSize < stealthCameraSize-.001f) {
                    currCameraSize = currCameraSize + (cameraSizeSpeedIn *(stealthCameraSize - currCameraSize) * Time.deltaTime);
                }
                else
				currCameraSize = stealthCameraSize-.001f;

			if (stealthCameraIsOn == false) {
				stealthCameraIsOn = true;
			}

			yield return new WaitForSeconds (.1f);
		}
		else if (!stealthIsOn && !isMoving) {

			// Idle: values above the target decay geometrically and values below climb by fixed
			// steps per frame. Each ends up held slightly above or below the target rather than
			// exactly on it.
			if (vignetting.intensity > (idleVignetteIntensity+.01f))
                    vignetting.intensity = (vignetting.intensity * .995f);
                else if (vignetting.intensity > idleVignetteIntensity)
                    vignetting.intensity = (idleVignetteIntensity+.01f);

			if (vignetting.blur > (idleVignetteBlur+.01f))
                    vignetting.blur = (vignetting.blur * .975f);
                else if (vignetting.blur > idleVignetteBlur)
                    vignetting.blur = (idleVignetteBlur+.01f);

			if (vignetting.blurSpread > (idleVignetteSpread+.01f))
                    vignetting.blurSpread = (vignetting.blurSpread * .95f);
                else if (vignetting.blurSpread > idleVignetteSpread)
                    vignetting.blurSpread = (idleVignetteSpread+.01f);

			// Fisheye below the idle target rises by 0.02 per frame; fisheye above it eases down.
			if (fisheye.strengthX < (idleFisheyeStrength-.01f)) {
                    fisheye.strengthX = (fisheye.strengthX + .02f);
                    fisheye.strengthY = (fisheye.strengthY + .02f);
                }


			if (vignetting.intensity < (idleVignetteIntensity-.1f))
                    vignetting.intensity = (vignetting.intensity + .2f);
                else if (vignetting.intensity < idleVignetteIntensity)
                    vignetting.intensity = (idleVignetteIntensity-.1f);

			if (vignetting.blur < (idleVignetteBlur-.05f))
                    vignetting.blur = (vignetting.blur + .1f);
                else if (vignetting.blur < idleVignetteBlur)
                    vignetting.blur = (idleVignetteBlur-.05f);

			if (vignetting.blurSpread < (idleVignetteSpread-.05f))
                    vignetting.blurSpread = (vignetting.blurSpread + .1f);
                else if (vignetting.blurSpread < idleVignetteSpread)
                    vignetting.blurSpread = (idleVignetteSpread-.05f);


			if (fisheye.strengthX > (idleFisheyeStrength+.001f)) {
                    fisheye.strengthX = (fisheye.strengthX - (fisheyeSpeedOut * Mathf.Abs(idleFisheyeStrength-fisheye.strengthX) * Time.deltaTime));
                    fisheye.strengthY = (fisheye.strengthY - (fisheyeSpeedOut * Mathf.Abs(idleFisheyeStrength - fisheye.strengthY) * Time.deltaTime));
                }

			if (stealthCameraIsOn == true)
				stealthCameraIsOn = false;
			
			// Field and size ease down toward idle, and a value at or below idle is set to idle
			// plus 0.001 at once. With the defaults, idle and run share size 20 and field 2.3, so
			// the two modes differ mainly in vignette blur and spread.
			if (currCameraField > (idleCameraField+.001f)) {
                    currCameraField = currCameraField - (cameraFieldSpeedOut * Mathf.Abs(idleCameraField - currCameraField) * Time.deltaTime);
                }
                else
                    currCameraField = (idleCameraField+.001f);

			if (currCameraSize > (idleCameraSize+.001f)) {
                    currCameraSize = currCameraSize - ( cameraSizeSpeedOut *Mathf.Abs(idleCameraSize - currCameraSize) * Time.deltaTime);
                }
                else
				currCameraSize = (idleCameraSize+.001f);

			yield return new WaitForSeconds (.1f);
		}
		else if (!stealthIsOn && isMoving) {

			// Run: vignette values climb by fixed steps and otherwise are set just under the run
			// target, so a value above the target jumps down immediately.
			if (vignetting.intensity < (runVignetteIntensity-.1f))
                    vignetting.intensity = (vignetting.intensity + .2f);
                else
				vignetting.intensity = (runVignetteIntensity-.1f);

			if (vignetting.blur < (runVignetteBlur - .05f))
                    vignetting.blur = (vignetting.blur + .1f);
                else
                    vignetting.blur = (runVignetteBlur-.05f);

			if (vignetting.blurSpread < (runVignetteSpread-.05f))
                    vignetting.blurSpread = (vignetting.blurSpread + .1f);
                else
                    vignetting.blurSpread = (runVignetteSpread-.05f);


			if (fisheye.strengthX > (runFisheyeStrength+.001f)) {
                    fisheye.strengthX = (fisheye.strengthX - (fisheyeSpeedOut * Mathf.Abs(runFisheyeStrength-fisheye.strengthX) * Time.deltaTime));
                    fisheye.strengthY = (fisheye.strengthY - (fisheyeSpeedOut * Mathf.Abs(runFisheyeStrength - fisheye.strengthY) * Time.deltaTime));
                }

			// Field and size ease down and are snapped exactly to the run value once they are
			// close to it or below it.
			if (currCameraField > (runCameraField+.001f)) {
                    currCameraField = currCameraField - (cameraFieldSpeedOut * Mathf.Abs(runCameraField - currCameraField) * Time.deltaTime);
                }
                else
                    currCameraField = runCameraField;

			if (currCameraSize > (runCameraSize+.001f)) {
                    currCameraSize = currCameraSize - (cameraSizeSpeedOut * Mathf.Abs(runCameraSize - currCameraSize)  * Time.deltaTime);
                }
                else
                    currCameraSize = runCameraSize;

            yield return new WaitForSeconds (.1f);
		}
 
	}

    /// <summary>
    /// Clears chromatic aberration on the vignette; whichever branch the scene name picks, the
    /// value set is zero.
    /// </summary>
    void supernaturalEffects() {
        if (Application.loadedLevelName != "0_HUB" && Application.loadedLevelName != "SU_SAMMY" && Application.loadedLevelName != "0_INTRO_1") {
            vignetting.chromaticAberration = 0;
        }
        else {
            vignetting.chromaticAberration = 0;
        }
    }

    void naturalEffects() {
        vignetting.chromaticAberration = 0;
    }

}
