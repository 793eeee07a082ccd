/*
 * Runs an in-world dial combination puzzle. When activated it moves a dedicated camera onto the
 * puzzle, lets the player select one of three or four rotary dials with the direction inputs, and
 * turns that dial with Action or Stealth. Turning the selected dial moves every dial by unit
 * counts stored on the selected Dial: logical 1-based positions are updated first, then each
 * transform is animated in turn by coroutines, and only then is the combination checked. Update
 * drives everything from shared flags: isActive gates input, isRotating blocks new input until
 * animation and checking finish, and the balloon flags slide a text balloon in and out. On a
 * match, EndPuzzle plays the solved effects, fades the dial tints, notifies scene objects by
 * SendMessage and destroys this object; Cancel instead resets the dials through ClosePuzzle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Unity adds an AudioSource to the GameObject when this component is added, so one is always
/// present for the sound settings below to target.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class PuzzlePopUp: MonoBehaviour {
    /// <summary>
    /// Scene wiring and the on/off state of the puzzle view; isActive is the main gate Update
    /// checks before it reads any puzzle input.
    /// </summary>
    [System.Serializable]
    public class Configuration {					//CLASSE PARA GUARDAR INFORMAÇÕES BÁSICAS DE CONFIGURAÇÃO
        /// <summary>
        /// Set true by Activate or by the end of ShowInstruction, and false by ClosePuzzle and
        /// EndPuzzle; while true, Update keeps forcing the player's pauseControl on.
        /// </summary>
        public bool isActive;
        /// <summary>
        /// When true, Start paints the second material of every dial with unselectMat2, so the
        /// per-dial correctness colour begins from a known unselected state.
        /// </summary>
        public bool noHintMode;
		/// <summary>
		/// Overwritten in Start with the object tagged Player; ClosePuzzle and EndPuzzle send it
		/// UnpauseControl to hand control back.
		/// </summary>
		public GameObject kratReference;
		public PuzzleTable.PuzzleName puzzleName;
		/// <summary>
		/// Added to this object's world position to place puzzleCamera each time the puzzle opens.
		/// </summary>
		public Vector3 cameraOffset;
        public Camera puzzleCamera;
    }

	/// <summary>
	/// Holds the dials, their target and start combinations, the animation timing and the runtime
	/// flags that Update, the rotation coroutines and CheckSolution share.
	/// </summary>
	[System.Serializable]
	public class PuzzleSettings {					//CLASSE PARA GUARDAR INFORMAÇÕES SOBRE O FUNCIONAMENTO DO PUZZLE
		/// <summary>
		/// Only the values 3 and 4 are handled anywhere in this class; with any other value no dial
		/// is started, reset, rotated or checked.
		/// </summary>
		public int numberOfDials = 3;
		public Dial dial1;
		public Dial dial2;
		public Dial dial3;
        public Dial dial4;
     	/// <summary>
     	/// Each animation step in NeoRotateToCurrentPosition lasts this long, and InitDials and
     	/// RotateToCurrentPosition copy it into the RotaryDial timeInSeconds.
     	/// </summary>
     	public float graphicRotationTime = 1.0f;				//TEMPO DE ROTAÇÃO DO DISCO PARA GRAFICOS
		public float graphicTransitionTime = 0.5f;			//TEMPO EXTRA ENTRE ROTAÇÕES PARA GRAFICOS
        /// <summary>
        /// Evaluated at the elapsed fraction of graphicRotationTime to give the blend between start
        /// and target angle. Mathf.LerpAngle clamps that blend to 0..1, so curve values above 1 do
        /// not overshoot the target.
        /// </summary>
        public AnimationCurve graphicRotationCurve;
		/// <summary>
		/// Per-dial 1-based positions restored by ResetPosition and ResetByRotation; the fields
		/// keep their default of 9 unless set in the inspector.
		/// </summary>
		public Combination startCombination;
        /// <summary>
        /// Degrees rather than positions: ResetPosition writes these straight into each dial's
        /// local Y rotation.
        /// </summary>
        public Combination startAngles;
		/// <summary>
		/// CheckSolution compares each dial's targPosition with these values; the puzzle is solved
		/// only when all used dials match at once.
		/// </summary>
		public Combination finalCombination;
		/// <summary>
		/// Zero-based index of the selected dial (0 = dial1 … 3 = dial4), while dial numbers passed
		/// to the rotation coroutines are 1-based.
		/// </summary>
		public int currDial;
		/// <summary>
		/// Remembered when the selection changes; Puzzle1 to Puzzle4 use it so that Up from dial
		/// index 2 returns to whichever dial was selected before.
		/// </summary>
		public int lastDial;
		/// <summary>
		/// Set true before a rotation coroutine starts and false after its animation ends; while
		/// true Update takes no dial input, blocks Cancel and instead lights the arrow showing the
		/// turning direction.
		/// </summary>
		public bool isRotating;
		/// <summary>
		/// Update accepts dial input only while this is true, together with isActive, not rotating
		/// and not solved.
		/// </summary>
		public bool isUnlocked;
		/// <summary>
		/// Set by CheckSolution on a full match; it stops further input, stops Cancel and stops the
		/// Investigate key from reopening the help balloon.
		/// </summary>
		public bool isSolved;
        /// <summary>
        /// While true, Update calls DoAlpha or DoAlpha2 every frame to fade the first or second
        /// dial material; EndPuzzle sets them four seconds apart.
        /// </summary>
        public bool doAlpha;
        public bool doAlpha2;
        public float doAlphaSpeed = 1.0f;
        public float doAlphaSpeedDelay = 1.0f;
		/// <summary>
		/// Colour sets per dial, indexed the same way as dial1 to dial4.
		/// </summary>
		public PuzzleGraphics dial1Graphics;
		public PuzzleGraphics dial2Graphics;
		public PuzzleGraphics dial3Graphics;
		public PuzzleGraphics dial4Graphics;
		/// <summary>
		/// Hidden in Start and enabled by EndPuzzle four seconds after a solve.
		/// </summary>
		public MeshRenderer puzzleSolvedGraphic;

        /// <summary>
        /// Pushes each used dial's totalPositions into its RotaryDial; must run before any rotation
        /// so the dial object knows how many stops it has.
        /// </summary>
        public void Start() {
			if (numberOfDials == 3) {
				dial1.Start ();
				dial2.Start ();
				dial3.Start ();
			} else if (numberOfDials == 4) {
				dial1.Start ();
				dial2.Start ();
				dial3.Start ();
				dial4.Start ();
			}
		}
	}

	/// <summary>
	/// Audio references; every sound in this class goes through the single audioPlayer, so a new
	/// sound cuts off the one before it.
	/// </summary>
	[System.Serializable]
	public class PuzzleSounds {						//CLASSE PARA CONTROLAR AUDIO
		/// <summary>
		/// Found by name in Start; its trapVolumes fields give the volume for each kind of puzzle
		/// sound.
		/// </summary>
		public VolumeManager volManReference;
        public AudioSource audioPlayer;
        /// <summary>
        /// One clip is picked at random for each animated dial step; the list must hold at least
        /// one clip because the picked index is used directly.
        /// </summary>
        public List<AudioClip> dialRotation;
		public AudioClip dialSelect;
		public AudioClip dialInCorrectPositionSound;
		public AudioClip puzzleSolvedSound;
	}

	/// <summary>
	/// One dial's logical state plus its scene objects: lastPosition and targPosition are 1-based
	/// stops from 1 to totalPositions, and the four rotationUnits fields say how far every dial
	/// turns when this dial is the selected one.
	/// </summary>
	[System.Serializable]
	public class Dial {                             //CLASSE PARA GUARDAR OS ANGULOS DE CADA DISCO PARA O GRAFICO
		/// <summary>
		/// lastPosition is the stop before the latest Rotate call and targPosition the stop after
		/// it; NeoRotateToCurrentPosition animates from the first to the second.
		/// </summary>
		public int lastPosition = 1;
		public int targPosition = 1;
		public int totalPositions = 5;
        /// <summary>
        /// Coupling row for this dial as the selected one: D1..D4 are the signed stops added to
        /// dial1..dial4. For example, D1 = 1, D2 = 2, D3 = 0 turns dial1 one stop, dial2 two stops
        /// and leaves dial3 in place.
        /// </summary>
        public int rotationUnitsD1;
        public int rotationUnitsD2;
		public int rotationUnitsD3;
		public int rotationUnitsD4;
		/// <summary>
		/// Tracks whether the dial already sat on its final value at the last check, so the
		/// correct-position sound plays once on entering that value and again only after leaving
		/// and returning.
		/// </summary>
		public bool atCorrectPosition;
		public RotaryDial dialObject;
		public GameObject arrowLeft;
		public GameObject arrowRight;

		/// <summary>
		/// Copies the stop count into the RotaryDial; PuzzleSettings.Start calls this for each used
		/// dial.
		/// </summary>
		public void Start(){
			dialObject.numberOfPositions = totalPositions;
		}

		/// <summary>
		/// Records the current stop as lastPosition, then adds unit and wraps into
		/// 1..totalPositions with a single correction. With totalPositions = 5: from 5 adding 2
		/// gives 7, wrapped to 2; from 1 adding -1 gives 0, wrapped to 5. The result stays in range
		/// only while the magnitude of unit is at most totalPositions. A unit of 0 still updates
		/// lastPosition, which makes the animation treat the dial as already in place.
		/// </summary>
		public void Rotate(int unit) {
			lastPosition = targPosition;
			targPosition += unit;
			if (targPosition > totalPositions) { targPosition -= totalPositions; }
			if (targPosition < 1) { targPosition += totalPositions; }
		}

		/// <summary>
		/// Reads the dial's world Y angle back into a 1-based stop for three-stop dials (0, 120,
		/// 240 degrees) or four-stop dials (0, 90, 180, 270). Mathf.Approximately only accepts
		/// near-exact floats, so an angle caught mid-animation logs an error and returns -1.
		/// </summary>
		public int GetGraphPosition() {
                if (totalPositions == 3) {
                    if (Mathf.Approximately(dialObject.transform.eulerAngles.y, 0) || Mathf.Approximately(dialObject.transform.eulerAngles.y, 360)) {
                        return 1;
                    } else if (Mathf.Approximately(dialObject.transform.eulerAngles.y, 120)) {
                        return 2;
                    } else if (Mathf.Approximately(dialObject.transform.eulerAngles.y, 240)) {
                        return 3;
                    } else {
                        Debug.LogError("ANGULO BIZARRO: " + dialObject.transform.eulerAngles.y);
                        return -1;
                    }
                } else if (totalPositions == 4) {
                    if (Mathf.Approximately(dialObject.transform.eulerAngles.y, 0) || Mathf.Approximately(dialObject.transform.eulerAngles.y, 360)) {
                        return 1;
                    } else if (Mathf.Approximately(dialObject.transform.eulerAngles.y, 90)) {
                        return 2;
                    } else if (Mathf.Approximately(dialObject.transform.eulerAngles.y, 180)) {
                        return 3;
                    } else if (Mathf.Approximately(dialObject.transform.eulerAngles.y, 270)) {
                        return 4;
                    } else {
                        Debug.LogError("ANGULO BIZARRO: " + dialObject.transform.eulerAngles.y);
                        return -1;
                    }
                }
                // Any totalPositions other than 3 or 4 also yields -1, without logging.
                return -1;
        }
	}

    /// <summary>
    /// Holds one value per dial; used both for 1-based stop combinations and, in startAngles, for
    /// angles in degrees. Unset entries stay 9, which lies outside the stops of a dial with the
    /// default five positions.
    /// </summary>
    [System.Serializable]
	public class Combination {                      //CLASSE PARA GUARDAR PENTAMINACOES DE CADA PUZZLE
		public int dial1 = 9;
		public int dial2 = 9;
		public int dial3 = 9;
        public int dial4 = 9;
    }

	/// <summary>
	/// Mat1 colours tint the dial body (materials[0]) and its arrows to show selection; Mat2
	/// colours tint the second material (materials[1]) to show whether the dial sits on its final
	/// value.
	/// </summary>
	[System.Serializable]
	public class PuzzleGraphics {
		public Color selectMat1;
		public Color selectMat2;
		public Color unselectMat1;
		public Color unselectMat2;
	}

    public Configuration puzzleConfig;
	public PuzzleSettings puzzleSetting;
	public PuzzleSounds puzzleSounds;
	/// <summary>
	/// Lerp factor per second for the balloon slide; each frame moves the balloon speed × deltaTime
	/// of the remaining distance.
	/// </summary>
	public float speed = 10;
    public GameObject puzzleBalloon;
    /// <summary>
    /// Local Z the balloon slides to when shown.
    /// </summary>
    public float puzzleBalloonOffset;
    /// <summary>
    /// Local Z the balloon rests at when hidden, set in Start and restored on close and slide-out.
    /// </summary>
    public float puzzleBalloonInit;
    /// <summary>
    /// On-screen text shown while the balloon is fully out; its text switches between help,
    /// instruction and completion assets.
    /// </summary>
    public GUIText puzzleThough;
	public TextAsset puzzleInstruction;
	public TextAsset puzzleHelp;
	public TextAsset puzzleComplete;

	/// <summary>
	/// Static, so it is shared by every PuzzlePopUp in the running game: only the first activation
	/// of any puzzle shows the instruction sequence.
	/// </summary>
	private static bool firstTime = true;		//CONTROLE DE PRIMEIRA VEZ QUE PUZZLE E ACIONADO
    /// <summary>
    /// Balloon state machine: Appear and Disappear request a slide, Active records that the balloon
    /// is fully out. Each request flag is cleared when its slide finishes.
    /// </summary>
    public bool balloonAppear;
    public bool balloonDisappear;
    public bool balloonActive;
    private KratSpriteManager kratReference;
    private MenuInGame menuInGameReference;
    private DialHelp dialHelpReference;
	/// <summary>
	/// Index of the last rotation clip played; the picker re-rolls to avoid repeating it when more
	/// than one clip exists.
	/// </summary>
	private int lastRotationClipIndex = 1;

	/// <summary>
	/// Looks up scene managers by name or tag, so objects named RENDER MANAGER, MenuInGame,
	/// PuzzleInstructions and VOLUMEMANAGER and a Player-tagged object must exist. Then it
	/// localises texts, sets initial tints, hides the balloon and the solved graphic, and finally
	/// resets the dials to their start state.
	/// </summary>
	void Start () {
		//VERIFICA LINGUA
		TranslationManager tmReference = GameObject.Find ("RENDER MANAGER").GetComponent<TranslationManager>();
		kratReference = GameObject.FindGameObjectWithTag ("Player").GetComponent<KratSpriteManager> ();
        menuInGameReference = GameObject.Find("MenuInGame").GetComponent<MenuInGame>();
        dialHelpReference = GameObject.Find("PuzzleInstructions").GetComponent<DialHelp>();
		// Must run before puzzleThough.text is assigned below, because it replaces puzzleHelp with
		// the translated asset.
		SetUpTranslatedTexts (tmReference.currentLanguage);

        //COLOCA A COR CHAMADORA NO DIAL
        if (puzzleConfig.noHintMode)
        {
            // Hint mode skipped: the second material of each dial starts in its unselected colour,
            // and only CheckSolution changes it afterwards.
            puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat2);
            puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat2);
            puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat2);
            if (puzzleSetting.numberOfDials == 4)
            {
                puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial4Graphics.unselectMat2);
            }
        }

        puzzleSounds.volManReference = GameObject.Find ("VOLUMEMANAGER").GetComponent<VolumeManager> ();
        // The balloon starts hidden at puzzleBalloonInit with the text disabled until a slide-in
        // completes.
        puzzleBalloon.transform.localPosition = new Vector3 (0.0f, 1.0f, puzzleBalloonInit);
        puzzleThough.text = puzzleHelp.text;
		puzzleThough.enabled = false;
		// Every dial body starts unselected; SetDialFeedBack recolours the selected one once input
		// is enabled.
		puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat1);
		puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat1);
		puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat1);
		if(puzzleSetting.numberOfDials == 4){
			puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial4Graphics.unselectMat1);
		}

        puzzleSetting.puzzleSolvedGraphic.enabled = false;

		// Replaces any inspector value with the Player-tagged object, which later receives
		// UnpauseControl.
		puzzleConfig.kratReference = GameObject.FindGameObjectWithTag ("Player");
	    // Dial stop counts are synced first so ResetPosition and later rotations work with the
	    // configured totals.
	    puzzleSetting.Start();
	    ResetPosition();
	}

	/// <summary>
	/// Per-frame driver, skipped entirely while the in-game menu is open. In order it keeps the
	/// player paused, runs the fades, handles Investigate, slides the balloon, handles Cancel, and
	/// then either reads dial input or lights the turning arrow during a rotation.
	/// </summary>
	void Update () {

        if (!menuInGameReference.isActive)
        {
            // Re-asserted every frame while the puzzle is open, so player control stays paused
            // even if something else clears the flag.
            if (puzzleConfig.isActive && !kratReference.pauseControl)
            {
                kratReference.pauseControl = true;
            }

            // Each call fades a step; once set these flags are not cleared, so fading continues
            // until EndPuzzle destroys the object.
            if (puzzleSetting.doAlpha) { DoAlpha(); }
            if (puzzleSetting.doAlpha2) { DoAlpha2(); }

            // Investigate toggles the help balloon. Both branches test the same balloonActive
            // value, so a single press either hides a shown balloon or requests a new one, never
            // both.
            if (cInput.GetKeyDown("Investigate") && puzzleConfig.isActive)
            {
                // In debug dial mode solution checks run here on Investigate instead of after
                // every rotation.
                if (GameObject.Find("OverLord").GetComponent<GameManager2>().debugDialMode) { CheckSolution(); }
                if (balloonActive) { balloonDisappear = true; }
                // Opening the balloon hides and locks the separate help panel; the lock is
                // released when the slide-out completes.
                if (!balloonActive && !puzzleSetting.isSolved)
                {
                    balloonAppear = true;
                    dialHelpReference.ShowHelp(false);
                    dialHelpReference.LockHelp(true);
                }
            }
            // Slide-in: eases Z toward the shown offset until within 0.01, then snaps exactly,
            // marks the balloon active and shows the text.
            if (balloonAppear && !balloonActive)
            {
                // For example, with speed 10 and a 0.02 s frame the factor is 0.2, so a balloon at
                // Z 0 heading for 1 moves to 0.2, then 0.36, and so on until it passes 0.99 and
                // snaps.
                if (puzzleBalloon.transform.localPosition.z < puzzleBalloonOffset - 0.01f)
                {
                    puzzleBalloon.transform.localPosition = new Vector3(
                        puzzleBalloon.transform.localPosition.x,
                        puzzleBalloon.transform.localPosition.y,
                        Mathf.Lerp(puzzleBalloon.transform.localPosition.z, puzzleBalloonOffset, speed * Time.deltaTime)
                    );
                }
                else
                {
                    puzzleBalloon.transform.localPosition = new Vector3(0.0f, 1.0f, puzzleBalloonOffset);
                    balloonActive = true;
                    puzzleThough.enabled = true;
                    balloonAppear = false;
                }
            }
            // Slide-out: hides the text at once, eases Z back toward puzzleBalloonInit, then
            // snaps, clears both flags and unlocks the help panel.
            if (balloonDisappear && balloonActive)
            {
                puzzleThough.enabled = false;
                if (puzzleBalloon.transform.localPosition.z > (puzzleBalloonInit + 0.01f))
                {
                    puzzleBalloon.transform.localPosition = new Vector3(
                        puzzleBalloon.transform.localPosition.x,
                        puzzleBalloon.transform.localPosition.y,
                        Mathf.Lerp(puzzleBalloon.transform.localPosition.z, puzzleBalloonInit, speed * Time.deltaTime)
                    );
                }
                else
                {
                    puzzleBalloon.transform.localPosition = new Vector3(0.0f, 1.0f, puzzleBalloonInit);
                    balloonActive = false;
                    balloonDisappear = false;
                    dialHelpReference.LockHelp(false);
                }
            }

            // GetKey fires on every frame Cancel is held, not only the first. It closes the puzzle
            // only when it is open, unsolved, not mid-rotation and the game is not paused, so a
            // dial never stops partway through its animation.
            if ((puzzleConfig.isActive && cInput.GetKey("Cancel") && !puzzleSetting.isSolved && !puzzleSetting.isRotating && !GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().pause))
            {
                puzzleBalloon.transform.localPosition = new Vector3(0.0f, 1.0f, puzzleBalloonInit);
                balloonActive = false;
                puzzleThough.enabled = false;
                ClosePuzzle();
            }

            // Idle state: refresh selection visuals every frame before reading input, so a
            // selection change made by CheckInputs shows on the next frame.
            if (!puzzleSetting.isRotating && puzzleConfig.isActive && puzzleSetting.isUnlocked && !puzzleSetting.isSolved)
            {
                SetDialFeedBack(puzzleSetting.currDial);
                CheckInputs();
            }
            else if (puzzleSetting.isRotating)
            {
                // During a rotation the selected dial's right arrow lights when its RotaryDial
                // reports clockwise, otherwise the left arrow; NeoRotateToCurrentPosition sets
                // that direction before each animated step.
                if (puzzleSetting.currDial == 0)
                {
                    if (puzzleSetting.dial1.dialObject.isClockwise)
                    {
                        puzzleSetting.dial1.arrowRight.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial1Graphics.selectMat1);
                    }
                    else
                    {
                        puzzleSetting.dial1.arrowLeft.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial1Graphics.selectMat1);
                    }
                }
                else if (puzzleSetting.currDial == 1)
                {
                    if (puzzleSetting.dial2.dialObject.isClockwise)
                    {
                        puzzleSetting.dial2.arrowRight.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial2Graphics.selectMat1);
                    }
                    else
                    {
                        puzzleSetting.dial2.arrowLeft.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial2Graphics.selectMat1);
                    }
                }
                else if (puzzleSetting.currDial == 2)
                {
                    if (puzzleSetting.dial3.dialObject.isClockwise)
                    {
                        puzzleSetting.dial3.arrowRight.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial3Graphics.selectMat1);
                    }
                    else
                    {
                        puzzleSetting.dial3.arrowLeft.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial3Graphics.selectMat1);
                    }
                }
                else if (puzzleSetting.currDial == 3)
                {
                    if (puzzleSetting.dial4.dialObject.isClockwise)
                    {
                        puzzleSetting.dial4.arrowRight.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial4Graphics.selectMat1);
                    }
                    else
                    {
                        puzzleSetting.dial4.arrowLeft.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial4Graphics.selectMat1);
                    }
                }
            }
        }
	}

	/// <summary>
	/// Entry point for opening the puzzle. It resets the dials to their start state first, then
	/// either runs the one-time instruction sequence or shows the camera and enables input
	/// immediately.
	/// </summary>
	void Activate() {						//PARA ATIVAR VIA MENSAGEM OU BOTING
		ResetPosition ();
		// Cleared before the coroutine starts, so a second Activate during the instructions takes
		// the normal path.
		if (firstTime) {
			firstTime = false;
			StartCoroutine (ShowInstruction ());	
		} else {
			puzzleConfig.puzzleCamera.transform.position = this.transform.position + puzzleConfig.cameraOffset;
			puzzleConfig.puzzleCamera.enabled = true;
		    puzzleConfig.isActive = true;
		} 
	}

	/// <summary>
	/// First-time sequence: pausing is disabled and input stays off while the instruction text is
	/// shown in the balloon. The player presses Investigate to dismiss it, the help panel is then
	/// shown until one of four keys is pressed, and only after that are pausing and puzzle input
	/// enabled.
	/// </summary>
	IEnumerator ShowInstruction() {			//MOSTRA INSTRUCOES SOBRE O FUNCIONAMENTO DO PUZZLE NA PRIMEIRA VEZ
		dialHelpReference.LockHelp(true);
	    GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = false;
		puzzleConfig.isActive = true;
		puzzleConfig.isActive = false;
		// The balloon text now shows the instruction asset instead of the help text set in Start.
		puzzleThough.text = puzzleInstruction.text;
		puzzleConfig.puzzleCamera.transform.position = this.transform.position + puzzleConfig.cameraOffset;
		puzzleConfig.puzzleCamera.enabled = true;
		// The balloon animation runs in Update even while isActive is false, so setting
		// balloonAppear here is enough to slide it in.
		yield return new WaitForSeconds (0.4f);
		balloonAppear = true;
		yield return StartCoroutine(keyPress("Investigate"));
		balloonDisappear = true;
		yield return new WaitForSeconds (0.5f);
        dialHelpReference.ShowHelp(true);
        dialHelpReference.LockHelp(false);
        // The help panel stays up until keyPressExitInstructions sees Map, Cancel, Investigate or
        // Menu.
        yield return StartCoroutine(keyPressExitInstructions());
        dialHelpReference.ShowHelp(false);
        GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>().canPause = true;
		puzzleConfig.isActive = true;
	}

	/// <summary>
	/// Resets every arrow to its unselected tint, then shows only the selected dial's two arrows
	/// and gives only that dial's body the selectMat1 tint. The selection comes from
	/// puzzleSetting.currDial.
	/// </summary>
	void SetDialFeedBack(int dial){			//SELECIONA E DESELECIONA UM DISCO BASEADO NO DIAL ATIVO E ADICIONA FEEDBACK DE ATIVACAO
        if (puzzleSetting.numberOfDials == 3) {
            // Three-dial branch; dial4 is not touched, so a three-dial puzzle needs no fourth
            // dial's arrows here.
            puzzleSetting.dial1.arrowLeft.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat1);
            puzzleSetting.dial2.arrowLeft.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat1);
            puzzleSetting.dial3.arrowLeft.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat1);
            puzzleSetting.dial1.arrowRight.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat1);
            puzzleSetting.dial2.arrowRight.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat1);
            puzzleSetting.dial3.arrowRight.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat1);
            // The currDial branches are separate ifs that each set every dial explicitly, so the
            // visible arrows always match exactly one selected dial.
            if (puzzleSetting.currDial == 0) {
                puzzleSetting.dial1.arrowRight.SetActive(true);
                puzzleSetting.dial1.arrowLeft.SetActive(true);
                puzzleSetting.dial2.arrowRight.SetActive(false);
                puzzleSetting.dial2.arrowLeft.SetActive(false);
                puzzleSetting.dial3.arrowRight.SetActive(false);
                puzzleSetting.dial3.arrowLeft.SetActive(false);
                puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial1Graphics.selectMat1);
                puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat1);
                puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat1);
            }
            if (puzzleSetting.currDial == 1) {
                puzzleSetting.dial1.arrowRight.SetActive(false);
                puzzleSetting.dial1.arrowLeft.SetActive(false);
                puzzleSetting.dial2.arrowRight.SetActive(true);
                puzzleSetting.dial2.arrowLeft.SetActive(true);
                puzzleSetting.dial3.arrowRight.SetActive(false);
                puzzleSetting.dial3.arrowLeft.SetActive(false);
                puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat1);
                puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial2Graphics.selectMat1);
                puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat1);
            }
            if (puzzleSetting.currDial == 2) {
                puzzleSetting.dial1.arrowRight.SetActive(false);
                puzzleSetting.dial1.arrowLeft.SetActive(false);
                puzzleSetting.dial2.arrowRight.SetActive(false);
                puzzleSetting.dial2.arrowLeft.SetActive(false);
                puzzleSetting.dial3.arrowRight.SetActive(true);
                puzzleSetting.dial3.arrowLeft.SetActive(true);
                puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat1);
                puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat1);
                puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial3Graphics.selectMat1);
            }
        }else if(puzzleSetting.numberOfDials == 4){
			// Four-dial branch: same pattern with dial4 included in the reset and in every
			// selection case.
			puzzleSetting.dial1.arrowLeft.GetComponent<MeshRenderer> ().material.SetColor ("_TintColor", puzzleSetting.dial1Graphics.unselectMat1);
			puzzleSetting.dial2.arrowLeft.GetComponent<MeshRenderer> ().material.SetColor ("_TintColor", puzzleSetting.dial2Graphics.unselectMat1);
			puzzleSetting.dial3.arrowLeft.GetComponent<MeshRenderer> ().material.SetColor ("_TintColor", puzzleSetting.dial3Graphics.unselectMat1);
			puzzleSetting.dial4.arrowLeft.GetComponent<MeshRenderer> ().material.SetColor ("_TintColor", puzzleSetting.dial4Graphics.unselectMat1);
			puzzleSetting.dial1.arrowRight.GetComponent<MeshRenderer> ().material.SetColor ("_TintColor", puzzleSetting.dial1Graphics.unselectMat1);
			puzzleSetting.dial2.arrowRight.GetComponent<MeshRenderer> ().material.SetColor ("_TintColor", puzzleSetting.dial2Graphics.unselectMat1);
			puzzleSetting.dial3.arrowRight.GetComponent<MeshRenderer> ().material.SetColor ("_TintColor", puzzleSetting.dial3Graphics.unselectMat1);
			puzzleSetting.dial4.arrowRight.GetComponent<MeshRenderer> ().material.SetColor ("_TintColor", puzzleSetting.dial4Graphics.unselectMat1);
			if (puzzleSetting.currDial == 0) {
				puzzleSetting.dial1.arrowRight.SetActive (true);
				puzzleSetting.dial1.arrowLeft.SetActive (true);
				puzzleSetting.dial2.arrowRight.SetActive (false);
                puzzleSetting.dial2.arrowLeft.SetActive (false);
                puzzleSetting.dial3.arrowRight.SetActive (false);
                puzzleSetting.dial3.arrowLeft.SetActive (false);
                puzzleSetting.dial4.arrowRight.SetActive (false);
                puzzleSetting.dial4.arrowLeft.SetActive (false);
			    puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer> ().materials [0].SetColor ("_TintColor", puzzleSetting.dial1Graphics.selectMat1);
				puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat1);
				puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat1);
                puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial4Graphics.unselectMat1);
            }
			if (puzzleSetting.currDial == 1) {
				puzzleSetting.dial1.arrowRight.SetActive (false);
				puzzleSetting.dial1.arrowLeft.SetActive (false);
				puzzleSetting.dial2.arrowRight.SetActive (true);
				puzzleSetting.dial2.arrowLeft.SetActive (true);
				puzzleSetting.dial3.arrowRight.SetActive (false);
				puzzleSetting.dial3.arrowLeft.SetActive (false);
				puzzleSetting.dial4.arrowRight.SetActive (false);
				puzzleSetting.dial4.arrowLeft.SetActive (false);
				puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat1);
				puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial2Graphics.selectMat1);
				puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat1);
				puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial4Graphics.unselectMat1);
			}
			if(puzzleSetting.currDial == 2){
				puzzleSetting.dial1.arrowRight.SetActive (false);
                puzzleSetting.dial1.arrowLeft.SetActive (false);
                puzzleSetting.dial2.arrowRight.SetActive (false);
                puzzleSetting.dial2.arrowLeft.SetActive (false);
                puzzleSetting.dial3.arrowRight.SetActive (true);
                puzzleSetting.dial3.arrowLeft.SetActive (true);
                puzzleSetting.dial4.arrowRight.SetActive (false);
                puzzleSetting.dial4.arrowLeft.SetActive (false);
				puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat1);
				puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat1);
				puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial3Graphics.selectMat1);
				puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial4Graphics.unselectMat1);
			}
			if(puzzleSetting.currDial == 3){
				puzzleSetting.dial1.arrowRight.SetActive (false);
				puzzleSetting.dial1.arrowLeft.SetActive (false);
				puzzleSetting.dial2.arrowRight.SetActive (false);
				puzzleSetting.dial2.arrowLeft.SetActive (false);
				puzzleSetting.dial3.arrowRight.SetActive (false);
				puzzleSetting.dial3.arrowLeft.SetActive (false);
				puzzleSetting.dial4.arrowRight.SetActive (true);
				puzzleSetting.dial4.arrowLeft.SetActive (true);
				puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat1);
				puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat1);
				puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat1);
				puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor", puzzleSetting.dial4Graphics.selectMat1);
			}
		}	
	}

	/// <summary>
	/// Moves the selection according to the layout of the named puzzle, playing the select sound
	/// only when the selection actually changes, then starts a rotation on Action (+1) or Stealth
	/// (-1). The rotation keys are read for every puzzle name after the navigation block.
	/// </summary>
	void CheckInputs () {						//FAZ A ATIVACAO DE DISCOS E A ROTACAO DELES, VERIFICA SE ESTA NA POSICAO CERTA
		//USA O DIAL 3
		if (puzzleConfig.puzzleName == PuzzleTable.PuzzleName.Puzzle1) {
			// Puzzle1 map: Left selects index 0, Right index 1, Down index 2; each move first
			// stores the old selection in lastDial.
			if(cInput.GetButtonDown("Left")){
				if(puzzleSetting.currDial == 2 || puzzleSetting.currDial == 1){
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 0;
				}
			}else if(cInput.GetButtonDown("Right")){
				if(puzzleSetting.currDial == 2 || puzzleSetting.currDial == 0){
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 1;
				}
			}else if(cInput.GetButtonDown("Down")){
				if(puzzleSetting.currDial == 0 || puzzleSetting.currDial == 1){
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 2;
				}
			}else if(cInput.GetButtonDown("Up")){
				// Up from index 2 returns to the stored lastDial and records 2 as the new
				// lastDial. For example, at 1, Down gives current 2 and last 1; Up then gives
				// current 1 and last 2.
				if(puzzleSetting.currDial == 2){
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play();
					puzzleSetting.currDial = puzzleSetting.lastDial;
					puzzleSetting.lastDial = 2;
				}
			}
		}

		//USA O DIAL 2
		if (puzzleConfig.puzzleName == PuzzleTable.PuzzleName.Puzzle2) {
			// Puzzle2 uses the same navigation map as Puzzle1.
			if (cInput.GetButtonDown ("Left")) {
				if (puzzleSetting.currDial == 2 || puzzleSetting.currDial == 1) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 0;
				}
			} else if (cInput.GetButtonDown ("Right")) {
				if (puzzleSetting.currDial == 2 || puzzleSetting.currDial == 0) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 1;
				}
			} else if (cInput.GetButtonDown ("Down")) {
				if (puzzleSetting.currDial == 0 || puzzleSetting.currDial == 1) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 2;
				}
			} else if (cInput.GetButtonDown ("Up")) {
				if (puzzleSetting.currDial == 2) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.currDial = puzzleSetting.lastDial;
					puzzleSetting.lastDial = 2;
				}
			}
		}

		//USA O DIAL 1
		if (puzzleConfig.puzzleName == PuzzleTable.PuzzleName.Puzzle3) {
			// Puzzle3 uses the same navigation map as Puzzle1.
			if (cInput.GetButtonDown ("Left")) {
				if (puzzleSetting.currDial == 2 || puzzleSetting.currDial == 1) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 0;
				}
			} else if (cInput.GetButtonDown ("Right")) {
				if (puzzleSetting.currDial == 2 || puzzleSetting.currDial == 0) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 1;
				}
			} else if (cInput.GetButtonDown ("Down")) {
				if (puzzleSetting.currDial == 0 || puzzleSetting.currDial == 1) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 2;
				}
			} else if (cInput.GetButtonDown ("Up")) {
				if (puzzleSetting.currDial == 2) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.currDial = puzzleSetting.lastDial;
					puzzleSetting.lastDial = 2;
				}
			}
		}

		//USA O DIAL 4
		if (puzzleConfig.puzzleName == PuzzleTable.PuzzleName.Puzzle4) {
			// Puzzle4 uses the same navigation map as Puzzle1.
			if (cInput.GetButtonDown ("Left")) {
				if (puzzleSetting.currDial == 2 || puzzleSetting.currDial == 1) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 0;
				}
			} else if (cInput.GetButtonDown ("Right")) {
				if (puzzleSetting.currDial == 2 || puzzleSetting.currDial == 0) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 1;
				}
			} else if (cInput.GetButtonDown ("Down")) {
				if (puzzleSetting.currDial == 0 || puzzleSetting.currDial == 1) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 2;
				}
			} else if (cInput.GetButtonDown ("Up")) {
				if (puzzleSetting.currDial == 2) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.currDial = puzzleSetting.lastDial;
					puzzleSetting.lastDial = 2;
				}
			}
		}

		// Puzzle5 treats the four indices as a two-by-two grid with 0 and 1 on top and 2 and 3
		// below: Right and Left move by one within a row, Down and Up move by two between rows.
		// From 1, Down gives 3; from 3, Left gives 2.
		if (puzzleConfig.puzzleName == PuzzleTable.PuzzleName.Puzzle5) {
			if (cInput.GetButtonDown ("Right")) {
				if (puzzleSetting.currDial == 0 || puzzleSetting.currDial == 2) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = puzzleSetting.currDial + 1;
				}
			} else if (cInput.GetButtonDown ("Left")) {
				if (puzzleSetting.currDial == 1 || puzzleSetting.currDial == 3) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = puzzleSetting.currDial - 1;
				}
			} else if (cInput.GetButtonDown ("Down")) {
				if (puzzleSetting.currDial == 0 || puzzleSetting.currDial == 1) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = puzzleSetting.currDial + 2;
				}
			} else if (cInput.GetButtonDown ("Up")) {
				if (puzzleSetting.currDial == 2 || puzzleSetting.currDial == 3) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = puzzleSetting.currDial - 2;
				}
			}
		}

		// Puzzle6 maps each direction to one fixed index: Up 0, Right 1, Left 2, Down 3. Pressing
		// the direction of the dial already selected does nothing because it is excluded from each
		// condition.
		if (puzzleConfig.puzzleName == PuzzleTable.PuzzleName.Puzzle6) {
			if (cInput.GetButtonDown ("Right")) {
				if (puzzleSetting.currDial == 0 || puzzleSetting.currDial == 2 || puzzleSetting.currDial == 3) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 1;
				}
			} else if (cInput.GetButtonDown ("Left")) {
				if (puzzleSetting.currDial == 0 || puzzleSetting.currDial == 1 || puzzleSetting.currDial == 3) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 2;
				}
			} else if (cInput.GetButtonDown ("Down")) {
				if (puzzleSetting.currDial == 1 || puzzleSetting.currDial == 2 || puzzleSetting.currDial == 0) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 3;
				}
			} else if (cInput.GetButtonDown ("Up")) {
				if (puzzleSetting.currDial == 1 || puzzleSetting.currDial == 2 || puzzleSetting.currDial == 3) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSelect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialSelect;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.lastDial = puzzleSetting.currDial;
					puzzleSetting.currDial = 0;
				}
			}
		}

		// isRotating is set before the coroutine starts, so Update stops reading input on the next
		// frame even before the coroutine's own assignment.
		if(cInput.GetKeyDown("Action")){
			puzzleSetting.isRotating = true;
			StartCoroutine(RotateCurrentDial(1));
		}

		if(cInput.GetKeyDown("Stealth")){
			puzzleSetting.isRotating = true;
			StartCoroutine(RotateCurrentDial(-1));
		}
	}

	/// <summary>
	/// Compares every used dial's targPosition with finalCombination. It gives per-dial feedback
	/// (sound on entering the right value, selectMat2 or unselectMat2 on the second material), and
	/// on a full match while not rotating marks the puzzle solved and starts EndPuzzle.
	/// </summary>
	void CheckSolution () {	//VERIFICA SOLUCAO DO PUZZLE E SE DISCOS ESTAO CORRETOS
		if (puzzleSetting.numberOfDials == 3){
			// Three-dial puzzles run the per-dial feedback before the full check, so the final
			// move still plays the correct-position sound.
			if (puzzleSetting.dial1.targPosition == puzzleSetting.finalCombination.dial1) {
				// Guarded by atCorrectPosition so the sound plays once when the dial arrives, not
				// on every later check while it stays there.
				if (puzzleSetting.dial1.atCorrectPosition == false) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialCorrect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialInCorrectPositionSound;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.dial1.atCorrectPosition = true;
				}
				puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer> ().materials [1].SetColor ("_TintColor", puzzleSetting.dial1Graphics.selectMat2);
			} else {
				puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat2);
				puzzleSetting.dial1.atCorrectPosition = false;
			}
			if (puzzleSetting.dial2.targPosition == puzzleSetting.finalCombination.dial2) {
				if (puzzleSetting.dial2.atCorrectPosition == false) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialCorrect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialInCorrectPositionSound;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.dial2.atCorrectPosition = true;
				}
				puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer> ().materials [1].SetColor ("_TintColor", puzzleSetting.dial2Graphics.selectMat2);
			} else {
				puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat2);
				puzzleSetting.dial2.atCorrectPosition = false;
			}
			if (puzzleSetting.dial3.targPosition == puzzleSetting.finalCombination.dial3) {
				if (puzzleSetting.dial3.atCorrectPosition == false) {
					puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialCorrect;
					puzzleSounds.audioPlayer.pitch = 1.0f;
					puzzleSounds.audioPlayer.clip = puzzleSounds.dialInCorrectPositionSound;
					puzzleSounds.audioPlayer.Play ();
					puzzleSetting.dial3.atCorrectPosition = true;
				}
				puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer> ().materials [1].SetColor ("_TintColor", puzzleSetting.dial3Graphics.selectMat2);
			} else {
				puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat2);
				puzzleSetting.dial3.atCorrectPosition = false;
			}
			// The !isRotating condition holds after a rotation because RotateCurrentDial clears
			// the flag before calling here; in debug mode the call from Update happens only when
			// input is idle.
			if (puzzleSetting.dial1.targPosition == puzzleSetting.finalCombination.dial1 &&
				puzzleSetting.dial2.targPosition == puzzleSetting.finalCombination.dial2 &&
				puzzleSetting.dial3.targPosition == puzzleSetting.finalCombination.dial3 && !puzzleSetting.isRotating){
				puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial1Graphics.selectMat2);
				puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial2Graphics.selectMat2);
				puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial3Graphics.selectMat2);
				puzzleSetting.isSolved = true;
				StartCoroutine(EndPuzzle());
			}
		} else if (puzzleSetting.numberOfDials == 4) {
			// Four-dial puzzles check the full match first, so the per-dial sounds and colours
			// below run only while the combination is still incomplete.
			if (puzzleSetting.dial1.targPosition == puzzleSetting.finalCombination.dial1 &&
			    puzzleSetting.dial2.targPosition == puzzleSetting.finalCombination.dial2 &&
			    puzzleSetting.dial3.targPosition == puzzleSetting.finalCombination.dial3 &&
			    puzzleSetting.dial4.targPosition == puzzleSetting.finalCombination.dial4 && !puzzleSetting.isRotating) {
				puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial1Graphics.selectMat2);
				puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial2Graphics.selectMat2);
				puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial3Graphics.selectMat2);
				puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial4Graphics.selectMat2);
				puzzleSetting.isSolved = true;
				StartCoroutine (EndPuzzle ());
			}else{
				if (puzzleSetting.dial1.targPosition == puzzleSetting.finalCombination.dial1) {
					if (puzzleSetting.dial1.atCorrectPosition == false) {
						puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialCorrect;
						puzzleSounds.audioPlayer.pitch = 1.0f;
						puzzleSounds.audioPlayer.clip = puzzleSounds.dialInCorrectPositionSound;
						puzzleSounds.audioPlayer.Play ();
						puzzleSetting.dial1.atCorrectPosition = true;
					}
					puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer> ().materials [1].SetColor ("_TintColor", puzzleSetting.dial1Graphics.selectMat2);
				} else {
					puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat2);
					puzzleSetting.dial1.atCorrectPosition = false;
				}
				if (puzzleSetting.dial2.targPosition == puzzleSetting.finalCombination.dial2) {
					if (puzzleSetting.dial2.atCorrectPosition == false) {
						puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialCorrect;
						puzzleSounds.audioPlayer.pitch = 1.0f;
						puzzleSounds.audioPlayer.clip = puzzleSounds.dialInCorrectPositionSound;
						puzzleSounds.audioPlayer.Play ();
						puzzleSetting.dial2.atCorrectPosition = true;
					}
					puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer> ().materials [1].SetColor ("_TintColor", puzzleSetting.dial2Graphics.selectMat2);
				} else {
					puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat2);
					puzzleSetting.dial2.atCorrectPosition = false;
				}
				if (puzzleSetting.dial3.targPosition == puzzleSetting.finalCombination.dial3) {
					if (puzzleSetting.dial3.atCorrectPosition == false) {
						puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialCorrect;
						puzzleSounds.audioPlayer.pitch = 1.0f;
						puzzleSounds.audioPlayer.clip = puzzleSounds.dialInCorrectPositionSound;
						puzzleSounds.audioPlayer.Play ();
						puzzleSetting.dial3.atCorrectPosition = true;
					}
					puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer> ().materials [1].SetColor ("_TintColor", puzzleSetting.dial3Graphics.selectMat2);
				} else {
					puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat2);
					puzzleSetting.dial3.atCorrectPosition = false;
				}
				if (puzzleSetting.dial4.targPosition == puzzleSetting.finalCombination.dial4) {
					if (puzzleSetting.dial4.atCorrectPosition == false) {
						puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialCorrect;
						puzzleSounds.audioPlayer.pitch = 1.0f;
						puzzleSounds.audioPlayer.clip = puzzleSounds.dialInCorrectPositionSound;
						puzzleSounds.audioPlayer.Play ();
						puzzleSetting.dial4.atCorrectPosition = true;
					}
					puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer> ().materials [1].SetColor ("_TintColor", puzzleSetting.dial4Graphics.selectMat2);
				} else {
					puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial4Graphics.unselectMat2);
					puzzleSetting.dial4.atCorrectPosition = false;
				}
			}
		}
	}

	/// <summary>
	/// Applies the selected dial's coupling row to every dial's logical position, animates the
	/// change, then checks the result. For example, with dial index 1 selected, modifier -1 and
	/// dial2's rotationUnitsD1..D3 = 1, 0, 2, dial1 moves back one stop, dial3 back two, and dial2
	/// stays put.
	/// </summary>
	public IEnumerator RotateCurrentDial(int modifier){			//ROTACIONA O DIAL DE ACORDO COM O FEEDBACK VISUAL
		if (puzzleSetting.numberOfDials == 3) {
			if (puzzleSetting.currDial == 0) {
				// Rotate is called on every dial, even with zero units, so each dial's
				// lastPosition is refreshed and the animation knows which dials did not move.
				puzzleSetting.dial1.Rotate (puzzleSetting.dial1.rotationUnitsD1 * modifier);
				puzzleSetting.dial2.Rotate (puzzleSetting.dial1.rotationUnitsD2 * modifier);
				puzzleSetting.dial3.Rotate (puzzleSetting.dial1.rotationUnitsD3 * modifier);
			} else if (puzzleSetting.currDial == 1) {
				puzzleSetting.dial1.Rotate (puzzleSetting.dial2.rotationUnitsD1 * modifier);
				puzzleSetting.dial2.Rotate (puzzleSetting.dial2.rotationUnitsD2 * modifier);
				puzzleSetting.dial3.Rotate (puzzleSetting.dial2.rotationUnitsD3 * modifier);
			} else if (puzzleSetting.currDial == 2) {
				puzzleSetting.dial1.Rotate (puzzleSetting.dial3.rotationUnitsD1 * modifier);
				puzzleSetting.dial2.Rotate (puzzleSetting.dial3.rotationUnitsD2 * modifier);
				puzzleSetting.dial3.Rotate (puzzleSetting.dial3.rotationUnitsD3 * modifier);
			}
		} else if (puzzleSetting.numberOfDials == 4) {
			if (puzzleSetting.currDial == 0) {
				puzzleSetting.dial1.Rotate (puzzleSetting.dial1.rotationUnitsD1 * modifier);
				puzzleSetting.dial2.Rotate (puzzleSetting.dial1.rotationUnitsD2 * modifier);
				puzzleSetting.dial3.Rotate (puzzleSetting.dial1.rotationUnitsD3 * modifier);
				puzzleSetting.dial4.Rotate (puzzleSetting.dial1.rotationUnitsD4 * modifier);
			} else if (puzzleSetting.currDial == 1) {
				puzzleSetting.dial1.Rotate (puzzleSetting.dial2.rotationUnitsD1 * modifier);
				puzzleSetting.dial2.Rotate (puzzleSetting.dial2.rotationUnitsD2 * modifier);
				puzzleSetting.dial3.Rotate (puzzleSetting.dial2.rotationUnitsD3 * modifier);
				puzzleSetting.dial4.Rotate (puzzleSetting.dial2.rotationUnitsD4 * modifier);
			} else if (puzzleSetting.currDial == 2) {
				puzzleSetting.dial1.Rotate (puzzleSetting.dial3.rotationUnitsD1 * modifier);
				puzzleSetting.dial2.Rotate (puzzleSetting.dial3.rotationUnitsD2 * modifier);
				puzzleSetting.dial3.Rotate (puzzleSetting.dial3.rotationUnitsD3 * modifier);
				puzzleSetting.dial4.Rotate (puzzleSetting.dial3.rotationUnitsD4 * modifier);
			} else if (puzzleSetting.currDial == 3) {
				puzzleSetting.dial1.Rotate (puzzleSetting.dial4.rotationUnitsD1 * modifier);
				puzzleSetting.dial2.Rotate (puzzleSetting.dial4.rotationUnitsD2 * modifier);
				puzzleSetting.dial3.Rotate (puzzleSetting.dial4.rotationUnitsD3 * modifier);
				puzzleSetting.dial4.Rotate (puzzleSetting.dial4.rotationUnitsD4 * modifier);
			}
		}

	    // Held true for the whole animation so Update neither reads input nor allows Cancel until
	    // every dial has finished.
	    puzzleSetting.isRotating = true;
	    yield return StartCoroutine("NeoGraphicRotate");
	    puzzleSetting.isRotating = false;

	    // Cleared before this check so the full-match condition, which requires not rotating, can
	    // succeed; skipped in debug mode, where Investigate triggers the check instead.
	    if (!GameObject.Find("OverLord").GetComponent<GameManager2>().debugDialMode)
	    {
	        CheckSolution();
	    }
	}

	/// <summary>
	/// Animates each used dial to its new stop one after another: the selected dial first, then the
	/// others in ascending order. Each yield waits for one dial's coroutine to finish before the
	/// next starts.
	/// </summary>
	public IEnumerator NeoGraphicRotate() {
		if (puzzleSetting.numberOfDials == 3) {
			if (puzzleSetting.currDial == 0) {
				yield return StartCoroutine(NeoRotateToCurrentPosition(1));
				yield return StartCoroutine(NeoRotateToCurrentPosition(2));
				yield return StartCoroutine(NeoRotateToCurrentPosition(3));
			}
			if (puzzleSetting.currDial == 1) {
				yield return StartCoroutine(NeoRotateToCurrentPosition(2));
				yield return StartCoroutine(NeoRotateToCurrentPosition(1));
				yield return StartCoroutine(NeoRotateToCurrentPosition(3));
			}
			if (puzzleSetting.currDial == 2) {
				yield return StartCoroutine(NeoRotateToCurrentPosition(3));
				yield return StartCoroutine(NeoRotateToCurrentPosition(1));
				yield return StartCoroutine(NeoRotateToCurrentPosition(2));
			}
		} else if (puzzleSetting.numberOfDials == 4) {
			if (puzzleSetting.currDial == 0) {
				yield return StartCoroutine(NeoRotateToCurrentPosition(1));
				yield return StartCoroutine(NeoRotateToCurrentPosition(2));
				yield return StartCoroutine(NeoRotateToCurrentPosition(3));
				yield return StartCoroutine(NeoRotateToCurrentPosition(4));
			} else if (puzzleSetting.currDial == 1) {
				yield return StartCoroutine(NeoRotateToCurrentPosition(2));
				yield return StartCoroutine(NeoRotateToCurrentPosition(1));
				yield return StartCoroutine(NeoRotateToCurrentPosition(3));
				yield return StartCoroutine(NeoRotateToCurrentPosition(4));
			} else if (puzzleSetting.currDial == 2) {
				yield return StartCoroutine(NeoRotateToCurrentPosition(3));
				yield return StartCoroutine(NeoRotateToCurrentPosition(1));
				yield return StartCoroutine(NeoRotateToCurrentPosition(2));
				yield return StartCoroutine(NeoRotateToCurrentPosition(4));
			} else if (puzzleSetting.currDial == 3) {
				yield return StartCoroutine(NeoRotateToCurrentPosition(4));
				yield return StartCoroutine(NeoRotateToCurrentPosition(1));
				yield return StartCoroutine(NeoRotateToCurrentPosition(2));
				yield return StartCoroutine(NeoRotateToCurrentPosition(3));
			}
		}	
	}

	/// <summary>
	/// Animates one dial (1-based dNum; other values fall back to dial1) from lastPosition to
	/// targPosition by blending its world Y angle toward (360 / totalPositions) × targPosition with
	/// integer division. It also sets the RotaryDial direction flag that Update uses for the arrows
	/// and plays a rotation sound for each step that actually moves.
	/// </summary>
	public IEnumerator NeoRotateToCurrentPosition(int dNum) {
		PuzzlePopUp.Dial dialToRotate;
		switch(dNum){
			case 1:   dialToRotate = puzzleSetting.dial1;  break;
			case 2:   dialToRotate = puzzleSetting.dial2;  break;
			case 3:   dialToRotate = puzzleSetting.dial3;  break;
			case 4:   dialToRotate = puzzleSetting.dial4;  break;
			default:  dialToRotate = puzzleSetting.dial1;  break;
		}

		// Works on local copies; the dial's logical fields are not changed here, only its
		// transform and direction flag.
		int currPos = dialToRotate.lastPosition;
		int targPos = dialToRotate.targPosition;
		int totalPos = dialToRotate.totalPositions;
		int rotationUnits = 0;
		int numSteps = 1;
		float angle = -1;	
		float startAngle = dialToRotate.dialObject.transform.eulerAngles.y;
		// For example, five stops and target 3 give 72 × 3 = 216 degrees; four stops and target 4
		// give 360, which LerpAngle treats like 0.
		float targAngle = ((360 / totalPos) * targPos);

		// On a four-stop dial a jump to the opposite stop is a half turn, which LerpAngle could
		// take either way. It is done as two quarter turns through the neighbouring stop, so the
		// path and the direction flag agree.
		if ( totalPos == 4 ) {
			if (currPos == 1 && targPos == 3 || currPos == 3 && targPos == 1 || currPos == 2 && targPos == 4 || currPos == 4 && targPos == 2) {
				numSteps = 2;
			}
		}

		// Each pass re-reads the current angle so a second step starts where the first ended.
		while (numSteps >= 1) {
			startAngle = dialToRotate.dialObject.transform.eulerAngles.y;
			if ( totalPos == 4 ) {
				// Trace for 1 to 3: the first pass moves to stop 2 (target 180 degrees). On the
				// second pass currPos 2 matches none of these cases, so it blends to 270, the
				// angle for stop 3.
				if (currPos == 1 && targPos == 3 || currPos == 2 && targPos == 4) {
					currPos = currPos + 1;
					targAngle = ((360 / totalPos) * currPos);
				} else if (currPos == 3 && targPos == 1 || currPos == 4 && targPos == 2) {
					currPos = currPos - 1;
					targAngle = ((360 / totalPos) * currPos);
				} else {
					targAngle =  ((360 / totalPos) * targPos);
				}
			}

			// No sound or animation when the stop is unchanged, for example for a dial with zero
			// coupling units.
			if (currPos != targPos) {
				if (currPos < targPos) {
					if ((targPos - currPos) < ((currPos + totalPos) - targPos)) {
						dialToRotate.dialObject.isClockwise = true;
					}else{
						dialToRotate.dialObject.isClockwise = false;
					}
				}else if (currPos > targPos) {
					if ((currPos - targPos) < ((targPos + totalPos) - currPos)) {
						dialToRotate.dialObject.isClockwise = false;
					}else{
						dialToRotate.dialObject.isClockwise = true;
					}
				}

                // Picks a random clip index, re-rolling while it equals the previous one when more
                // than one clip exists, so the same rotation sound is not heard twice in a row.
                int rotationClipIndex = Random.Range(0, puzzleSounds.dialRotation.Count);
                if (lastRotationClipIndex == rotationClipIndex && puzzleSounds.dialRotation.Count > 1) { do { rotationClipIndex = Random.Range(0, puzzleSounds.dialRotation.Count); } while (lastRotationClipIndex == rotationClipIndex); }
                lastRotationClipIndex = rotationClipIndex;
                puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialRotate;
                puzzleSounds.audioPlayer.pitch = 1.0f;
                puzzleSounds.audioPlayer.clip = puzzleSounds.dialRotation[rotationClipIndex];
                puzzleSounds.audioPlayer.Play();

                // Time-based blend: with graphicRotationTime 1.0, half a second in gives a
                // fraction of 0.5, evaluated through the curve. The loop ends on the first frame
                // the fraction reaches 1, which places the dial at the curve's end value.
                float startTime = Time.time;
                float totalTime = puzzleSetting.graphicRotationTime;
                float currPercentage = 0;

                while (currPercentage < 1) {
                    currPercentage = (Time.time - startTime) / totalTime;
                    angle = Mathf.LerpAngle(startAngle, targAngle, puzzleSetting.graphicRotationCurve.Evaluate(currPercentage));
                    dialToRotate.dialObject.transform.eulerAngles = new Vector3(0, angle, 0);
                    yield return null;
                }
            }
			// Counts down the one or two steps set above; ordinary moves run the loop once.
			numSteps = numSteps - 1;
		}
    }

	/// <summary>
	/// Same ordering as NeoGraphicRotate, but each dial is turned by RotateToCurrentPosition
	/// through the RotaryDial component instead of by setting angles directly.
	/// </summary>
	public IEnumerator GraphicRotate() {
		if (puzzleSetting.numberOfDials == 3) {
			if (puzzleSetting.currDial == 0) {
				yield return StartCoroutine (RotateToCurrentPosition (1));
				yield return StartCoroutine (RotateToCurrentPosition (2));
				yield return StartCoroutine (RotateToCurrentPosition (3));
			} else if (puzzleSetting.currDial == 1) {
				yield return StartCoroutine (RotateToCurrentPosition (2));
				yield return StartCoroutine (RotateToCurrentPosition (1));
				yield return StartCoroutine (RotateToCurrentPosition (3));
			} else if (puzzleSetting.currDial == 2) {
				yield return StartCoroutine (RotateToCurrentPosition (3));
				yield return StartCoroutine (RotateToCurrentPosition (1));
				yield return StartCoroutine (RotateToCurrentPosition (2));
			}
		} else if (puzzleSetting.numberOfDials == 4) {
			if (puzzleSetting.currDial == 0) {
				yield return StartCoroutine (RotateToCurrentPosition (1));
				yield return StartCoroutine (RotateToCurrentPosition (2));
				yield return StartCoroutine (RotateToCurrentPosition (3));
				yield return StartCoroutine (RotateToCurrentPosition (4));
			} else if (puzzleSetting.currDial == 1) {
				yield return StartCoroutine (RotateToCurrentPosition (2));
				yield return StartCoroutine (RotateToCurrentPosition (1));
				yield return StartCoroutine (RotateToCurrentPosition (3));
				yield return StartCoroutine (RotateToCurrentPosition (4));
			} else if (puzzleSetting.currDial == 2) {
				yield return StartCoroutine (RotateToCurrentPosition (3));
				yield return StartCoroutine (RotateToCurrentPosition (1));
				yield return StartCoroutine (RotateToCurrentPosition (2));
				yield return StartCoroutine (RotateToCurrentPosition (4));
			} else if (puzzleSetting.currDial == 3) {
				yield return StartCoroutine (RotateToCurrentPosition (4));
				yield return StartCoroutine (RotateToCurrentPosition (1));
				yield return StartCoroutine (RotateToCurrentPosition (2));
				yield return StartCoroutine (RotateToCurrentPosition (3));
			}
		}	
	}

	/// <summary>
	/// Turns one dial by stepping its RotaryDial, starting from the dial object's own
	/// currentPosition. It computes the shorter direction and the number of stops, then triggers
	/// one stop at a time. For example, five stops from 1 to 4: going up costs 3, going down costs
	/// 1 + 5 - 4 = 2, so it goes counter-clockwise for two units; ties go counter-clockwise.
	/// </summary>
	public IEnumerator RotateToCurrentPosition(int dNum) {
		PuzzlePopUp.Dial dialToRotate;
		switch(dNum){
			case 1:   dialToRotate = puzzleSetting.dial1;  break;
			case 2:   dialToRotate = puzzleSetting.dial2;  break;
			case 3:   dialToRotate = puzzleSetting.dial3;  break;
			case 4:   dialToRotate = puzzleSetting.dial4;  break;
			default:  dialToRotate = puzzleSetting.dial1;  break;
		}

		int currPos = dialToRotate.dialObject.currentPosition;
		int targPos = dialToRotate.targPosition;
		int totalPos = dialToRotate.totalPositions;
		int rotationUnits = 0;
		// The RotaryDial's per-stop duration is synced with graphicRotationTime before stepping,
		// and the waits below use it.
		dialToRotate.dialObject.timeInSeconds = puzzleSetting.graphicRotationTime;

		if (currPos < targPos) {
			if ((targPos - currPos) < ((currPos + totalPos) - targPos)) {
				dialToRotate.dialObject.isClockwise = true;
				rotationUnits = (targPos - currPos);
			}else{
				dialToRotate.dialObject.isClockwise = false;
				rotationUnits = ((currPos + totalPos) - targPos);
			}	
		}else if(currPos > targPos) {
			if ((currPos - targPos) < ((targPos + totalPos) - currPos)) {
				dialToRotate.dialObject.isClockwise = false;
				rotationUnits = (currPos - targPos);
			}else{
				dialToRotate.dialObject.isClockwise = true;
				rotationUnits = ((targPos + totalPos) - currPos);
			}	
		}
		print (dialToRotate.dialObject.isClockwise);
		// A stop is triggered only when the RotaryDial reports isActivated false; otherwise it
		// yields a frame and checks again. After triggering it waits the step duration plus 0.1 s,
		// counts the unit down, then waits graphicTransitionTime.
		while (rotationUnits > 0) {
			if(dialToRotate.dialObject.isActivated == false){
				int rotationClipIndex = Random.Range(0, puzzleSounds.dialRotation.Count);
				if(lastRotationClipIndex == rotationClipIndex && puzzleSounds.dialRotation.Count > 1){ do{ rotationClipIndex = Random.Range(0, puzzleSounds.dialRotation.Count);}while(lastRotationClipIndex == rotationClipIndex); }
				lastRotationClipIndex = rotationClipIndex;
				puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialRotate;
				puzzleSounds.audioPlayer.pitch = 1.0f;
				puzzleSounds.audioPlayer.clip = puzzleSounds.dialRotation[rotationClipIndex];
				puzzleSounds.audioPlayer.Play ();
				dialToRotate.dialObject.isActivated = true;
				yield return new WaitForSeconds(dialToRotate.dialObject.timeInSeconds + 0.1f);
				rotationUnits = rotationUnits - 1;
				yield return new WaitForSeconds(puzzleSetting.graphicTransitionTime);
			}
			yield return null;
		}
	}

	/// <summary>
	/// Copies the shared rotation time and each dial's stop count into all four RotaryDial objects,
	/// so dial4 and its dialObject must be assigned even when a puzzle uses three dials.
	/// </summary>
	public void InitDials () {	//PASSA AS INFORMACOES DO PUZZLE PARA OS DISCOS, INICIALIZA INFORMACOES
		puzzleSetting.dial1.dialObject.timeInSeconds = puzzleSetting.graphicRotationTime;
		puzzleSetting.dial2.dialObject.timeInSeconds = puzzleSetting.graphicRotationTime;
		puzzleSetting.dial3.dialObject.timeInSeconds = puzzleSetting.graphicRotationTime;
		puzzleSetting.dial4.dialObject.timeInSeconds = puzzleSetting.graphicRotationTime;
		puzzleSetting.dial1.dialObject.numberOfPositions = puzzleSetting.dial1.totalPositions;
		puzzleSetting.dial2.dialObject.numberOfPositions = puzzleSetting.dial2.totalPositions;
		puzzleSetting.dial3.dialObject.numberOfPositions = puzzleSetting.dial3.totalPositions;
		puzzleSetting.dial4.dialObject.numberOfPositions = puzzleSetting.dial4.totalPositions;
	}

	/// <summary>
	/// Puts the used dials back at their start: targPosition, lastPosition and the RotaryDial
	/// currentPosition all take the start stop, and each transform snaps to its startAngles value.
	/// Matching lastPosition with targPosition means no animation is pending afterwards.
	/// </summary>
	public void ResetPosition () {				//RESETA OS DISCOS
		if (puzzleSetting.numberOfDials == 4) {
			puzzleSetting.dial1.targPosition = puzzleSetting.startCombination.dial1;
			puzzleSetting.dial2.targPosition = puzzleSetting.startCombination.dial2;
			puzzleSetting.dial3.targPosition = puzzleSetting.startCombination.dial3;
			puzzleSetting.dial4.targPosition = puzzleSetting.startCombination.dial4;
			puzzleSetting.dial1.lastPosition = puzzleSetting.startCombination.dial1;
			puzzleSetting.dial2.lastPosition = puzzleSetting.startCombination.dial2;
			puzzleSetting.dial3.lastPosition = puzzleSetting.startCombination.dial3;
			puzzleSetting.dial4.lastPosition = puzzleSetting.startCombination.dial4;
			puzzleSetting.dial1.dialObject.currentPosition = puzzleSetting.startCombination.dial1;
			puzzleSetting.dial2.dialObject.currentPosition = puzzleSetting.startCombination.dial2;
			puzzleSetting.dial3.dialObject.currentPosition = puzzleSetting.startCombination.dial3;
			puzzleSetting.dial4.dialObject.currentPosition = puzzleSetting.startCombination.dial4;
			// The angle is set in local space from startAngles, independently of the stop, so the
			// two start combinations must be kept consistent by hand.
			puzzleSetting.dial1.dialObject.transform.localEulerAngles = new Vector3(0,puzzleSetting.startAngles.dial1,0);
			puzzleSetting.dial2.dialObject.transform.localEulerAngles = new Vector3(0,puzzleSetting.startAngles.dial2,0);
			puzzleSetting.dial3.dialObject.transform.localEulerAngles = new Vector3(0,puzzleSetting.startAngles.dial3,0);
            puzzleSetting.dial4.dialObject.transform.localEulerAngles = new Vector3(0, puzzleSetting.startAngles.dial4, 0);
        } else if (puzzleSetting.numberOfDials == 3) {
			puzzleSetting.dial1.targPosition = puzzleSetting.startCombination.dial1;
			puzzleSetting.dial2.targPosition = puzzleSetting.startCombination.dial2;
			puzzleSetting.dial3.targPosition = puzzleSetting.startCombination.dial3;
			puzzleSetting.dial1.lastPosition = puzzleSetting.startCombination.dial1;
			puzzleSetting.dial2.lastPosition = puzzleSetting.startCombination.dial2;
			puzzleSetting.dial3.lastPosition = puzzleSetting.startCombination.dial3;
			puzzleSetting.dial1.dialObject.currentPosition = puzzleSetting.startCombination.dial1;
			puzzleSetting.dial2.dialObject.currentPosition = puzzleSetting.startCombination.dial2;
			puzzleSetting.dial3.dialObject.currentPosition = puzzleSetting.startCombination.dial3;
			puzzleSetting.dial1.dialObject.transform.localEulerAngles = new Vector3(0,puzzleSetting.startAngles.dial1,0);
			puzzleSetting.dial2.dialObject.transform.localEulerAngles = new Vector3(0,puzzleSetting.startAngles.dial2,0);
			puzzleSetting.dial3.dialObject.transform.localEulerAngles = new Vector3(0,puzzleSetting.startAngles.dial3,0);
		}
	}

	/// <summary>
	/// Solve sequence. At once: hide and lock the help panel, play the solved sound, start fading
	/// the dial bodies. After 1 s: show the completion text. After 4 s: show the solved graphic,
	/// fade the hint layer, and tell the investigation manager which puzzle was solved. Then it
	/// notifies the room changers and OverLord, closes the camera, unpauses the player and destroys
	/// this object.
	/// </summary>
	public IEnumerator EndPuzzle () {					//FINALIZA PUZZLE, MARCANDO PARA SEMPRE E ATIVANDO LCD DE SUCESSO
        dialHelpReference.ShowHelp(false);
        dialHelpReference.LockHelp(true);
        puzzleSounds.audioPlayer.volume = puzzleSounds.volManReference.trapVolumes.puzzleDialSolved;
		puzzleSounds.audioPlayer.pitch = 1.0f;
		puzzleSounds.audioPlayer.clip = puzzleSounds.puzzleSolvedSound;
		puzzleSounds.audioPlayer.Play ();
        puzzleSetting.doAlpha = true;

		// isSolved is already true, so Update ignores dial input and Cancel while these waits run.
		yield return new WaitForSeconds (1.0f);
		balloonAppear = true;
		// The balloon text switches to the completion asset; the balloon itself slides in through
		// Update because balloonAppear is set.
		puzzleThough.guiText.text = puzzleComplete.text;
		yield return new WaitForSeconds (3.0f);
		puzzleSetting.puzzleSolvedGraphic.enabled = true;
        puzzleSetting.doAlpha2 = true;
        // SendMessage passes the puzzle's enum value to the SolvePuzzle handler on the object
        // named INVESTIGATION MANAGER, which must exist or Find returns null.
        GameObject.Find ("INVESTIGATION MANAGER").SendMessage ("SolvePuzzle", puzzleConfig.puzzleName);
        // When a DialSameRoomChanger exists it is activated and the sequence waits 3.5 s before
        // activating its text manager, if present; when it is absent an error is logged and the
        // sequence continues.
        if (GameObject.Find("DialSameRoomChanger") != null)
        {
            GameObject.Find("DialSameRoomChanger").SendMessage("M_Activate");
            yield return new WaitForSeconds(3.5f);
            if (GameObject.Find("DialSameRoomChangerTextManager") != null)
            {
                GameObject.Find("DialSameRoomChangerTextManager").SendMessage("M_Activate");
            }
        } else {
            Debug.LogError("Ana/Rui, coloquem um DialSameRoomChanger nesta sala senão a parada não funciona!");
        }
        // The object named OverLord must exist; it is notified after the room-change step and its
        // wait.
        GameObject.Find("OverLord").SendMessage("M_DialSolved");
		puzzleThough.guiText.text = string.Empty;
		puzzleConfig.puzzleCamera.enabled = false;
		puzzleConfig.isActive = false;
		puzzleConfig.kratReference.SendMessage ("UnpauseControl");
		// Unity defers Destroy until the end of the frame, so the SetIsInPuzzle call below still
		// runs.
		Destroy (this.gameObject);
	    dialHelpReference.SetIsInPuzzle(false);
    }

	/// <summary>
	/// Cancels without solving: resets the dials to their start, paints every used dial's hint
	/// layer unselected, hides the camera, disables input and unpauses the player. firstTime is not
	/// touched, so reopening skips the instructions.
	/// </summary>
	public void ClosePuzzle () {				//FECHA PUZZLE RESETANDO AS INFORMACOES
		ResetPosition ();
		puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial1Graphics.unselectMat2);
		puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial2Graphics.unselectMat2);
		puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial3Graphics.unselectMat2);
		if (puzzleSetting.numberOfDials == 4) { puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor", puzzleSetting.dial4Graphics.unselectMat2); }
		puzzleConfig.puzzleCamera.enabled = false;
		puzzleConfig.isActive = false;
		puzzleConfig.kratReference.SendMessage ("UnpauseControl");
	    dialHelpReference.SetIsInPuzzle(false);
    }

	/// <summary>
	/// Snaps dials 1 to 3 to their start stop using a zero-based angle, (360 / totalPositions) ×
	/// (stop - 1) with integer division. For example, five stops and start stop 3 give 72 × 2 = 144
	/// degrees. Dial4 is not reset here.
	/// </summary>
	public void ResetByRotation () {
		puzzleSetting.dial1.targPosition = puzzleSetting.startCombination.dial1;
		puzzleSetting.dial1.dialObject.currentPosition = puzzleSetting.dial1.targPosition;
		puzzleSetting.dial1.dialObject.transform.eulerAngles = (Vector3.up * (360 / puzzleSetting.dial1.totalPositions)) * (puzzleSetting.dial1.targPosition - 1);
		// currentPosition was just set equal to targPosition, so the started coroutine finds zero
		// units to move; the snap above is what places the dial.
		StartCoroutine (RotateToCurrentPosition (1));

		puzzleSetting.dial2.targPosition = puzzleSetting.startCombination.dial2;
		puzzleSetting.dial2.dialObject.currentPosition = puzzleSetting.dial2.targPosition;
		puzzleSetting.dial2.dialObject.transform.eulerAngles = (Vector3.up * (360 / puzzleSetting.dial2.totalPositions)) * (puzzleSetting.dial2.targPosition - 1);
		StartCoroutine (RotateToCurrentPosition (2));

		puzzleSetting.dial3.targPosition = puzzleSetting.startCombination.dial3;
		puzzleSetting.dial3.dialObject.currentPosition = puzzleSetting.dial3.targPosition;
		puzzleSetting.dial3.dialObject.transform.eulerAngles = (Vector3.up * (360 / puzzleSetting.dial3.totalPositions)) * (puzzleSetting.dial3.targPosition - 1);
		StartCoroutine (RotateToCurrentPosition (3));
	}

	/// <summary>
	/// Yields a frame at a time until the named input goes down; ShowInstruction waits on it with
	/// yield return.
	/// </summary>
	IEnumerator keyPress(string key){
		while (true) {
			if(cInput.GetKeyDown(key)){break;}
			yield return null;
		}
	}

    /// <summary>
    /// Like keyPress but accepts any of four inputs. It waits 0.05 s after the press, so the caller
    /// re-enables puzzle input only after the frame in which that key went down and Update's
    /// GetKeyDown handlers do not also react to it.
    /// </summary>
    IEnumerator keyPressExitInstructions()
    {
        while (true)
        {
            if (cInput.GetKeyDown("Map") || cInput.GetKeyDown("Cancel") || cInput.GetKeyDown("Investigate") || cInput.GetKeyDown("Menu")){
                yield return new WaitForSeconds(0.05f);
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// One frame of the body fade: each used dial's first material alpha moves toward 0 by Lerp
    /// with factor deltaTime × doAlphaSpeed, and both arrows copy the resulting colour. With speed
    /// 1 and 0.02 s frames alpha is multiplied by 0.98 each frame, shrinking steadily without
    /// reaching exactly 0.
    /// </summary>
    void DoAlpha() {

        // Alphas are read before any write so each dial's new value comes from its own value in
        // the previous frame.
        float galpha1 = puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").a;
        float galpha2 = puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").a;
        float galpha3 = puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").a;

        //DOALPHA DE TODOS OS COMPONENTES
        puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor",
            new Color(puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").r,
                      puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").g,
                      puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").b,
                      Mathf.Lerp(galpha1, 0.0f, Time.deltaTime * puzzleSetting.doAlphaSpeed)));
        // Arrows take the body's full colour, not just its alpha, so they fade in step with the
        // dial body.
        puzzleSetting.dial1.arrowLeft.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor"));
        puzzleSetting.dial1.arrowRight.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor"));


        puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor",
            new Color(puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").r,
                      puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").g,
                      puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").b,
                      Mathf.Lerp(galpha2, 0.0f, Time.deltaTime * puzzleSetting.doAlphaSpeed)));
        puzzleSetting.dial2.arrowLeft.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor"));
        puzzleSetting.dial2.arrowRight.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor"));

        puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor",
            new Color(puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").r,
                      puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").g,
                      puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").b,
                      Mathf.Lerp(galpha3, 0.0f, Time.deltaTime * puzzleSetting.doAlphaSpeed)));
        puzzleSetting.dial3.arrowLeft.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor"));
        puzzleSetting.dial3.arrowRight.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor"));

        // The fourth dial is faded only in four-dial puzzles, so a three-dial puzzle needs no
        // dial4 materials here.
        if (puzzleSetting.numberOfDials == 4)
        {
            float galpha4 = puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").a;

            puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_TintColor",
                new Color(puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").r,
                          puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").g,
                          puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor").b,
                          Mathf.Lerp(galpha4, 0.0f, Time.deltaTime * puzzleSetting.doAlphaSpeed)));
            puzzleSetting.dial4.arrowLeft.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor"));
            puzzleSetting.dial4.arrowRight.GetComponent<MeshRenderer>().material.SetColor("_TintColor", puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_TintColor"));
        }
    }

    /// <summary>
    /// Same per-frame fade as DoAlpha but on each dial's second material (the correctness layer) at
    /// doAlphaSpeedDelay; arrows are not touched. EndPuzzle starts it four seconds after the body
    /// fade.
    /// </summary>
    void DoAlpha2()
    {
        float galpha1 = puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").a;
        float galpha2 = puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").a;
        float galpha3 = puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").a;

        //DOALPHA DE TODOS OS COMPONENTES
        puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor",
            new Color(puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").r,
                      puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").g,
                      puzzleSetting.dial1.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").b,
                      Mathf.Lerp(galpha1, 0.0f, Time.deltaTime * puzzleSetting.doAlphaSpeedDelay)));

        puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor",
            new Color(puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").r,
                      puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").g,
                      puzzleSetting.dial2.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").b,
                      Mathf.Lerp(galpha2, 0.0f, Time.deltaTime * puzzleSetting.doAlphaSpeedDelay)));

        puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor",
            new Color(puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").r,
                      puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").g,
                      puzzleSetting.dial3.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").b,
                      Mathf.Lerp(galpha3, 0.0f, Time.deltaTime * puzzleSetting.doAlphaSpeedDelay)));

        if (puzzleSetting.numberOfDials == 4)
        {
            float galpha4 = puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").a;

            puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].SetColor("_TintColor",
                new Color(puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").r,
                          puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").g,
                          puzzleSetting.dial4.dialObject.GetComponentInChildren<MeshRenderer>().materials[1].GetColor("_TintColor").b,
                          Mathf.Lerp(galpha4, 0.0f, Time.deltaTime * puzzleSetting.doAlphaSpeedDelay)));
        }
    }

	/// <summary>
	/// For any language other than en_us, replaces each text asset with the Resources asset named
	/// after it plus an underscore and the language enum's name, such as
	/// "&lt;asset&gt;_&lt;language&gt;". English keeps the assigned assets.
	/// </summary>
	void SetUpTranslatedTexts(TranslationManager.Languages currLang){
		if (currLang != TranslationManager.Languages.en_us) {
			// Resources.Load returns null when no asset has that name, and the as-cast keeps the
			// null, so every translated asset must exist under Resources.
			puzzleInstruction = Resources.Load(puzzleInstruction.name + "_" + currLang) as TextAsset;
			puzzleHelp = Resources.Load(puzzleHelp.name + "_" + currLang) as TextAsset;
			puzzleComplete = Resources.Load(puzzleComplete.name + "_" + currLang) as TextAsset;
		}
	}
}
