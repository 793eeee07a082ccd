/*
 * Drives a player character each frame. It reads axis input through cInput to pick a facing and
 * mirrors the sprite with a negative x scale. It plays matching walk, run, idle or action clips on
 * the body sprite and on the dirt and key child feedback objects, sets motor speed limits from the
 * Stealth button, and derives a visibility value from dirt. A particle collision or the debug flag
 * calls activateMessage, which locks control and runs a coroutine chain: a fade clip, then the
 * nested DeathCutsceneConfigs blur, background and text fades, then a death count and a load of
 * GAME_OVER. The nested MakeSound and Attack get their back-reference in Start and are ticked from
 * Update. Suje and the M_ methods are private and not called here, so they can only be reached by
 * name, as with Unity's SendMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KratSpriteManager : MonoBehaviour {

    /// <summary>
    /// Suje and OnDrawGizmos clamp this to 0..100; SetCurrDirt assigns it without clamping.
    /// </summary>
    public int currDirt;
    /// <summary>
    /// Recomputed by SetDirtyLevel from currDirt, key carrying and fullyVisible, and capped at 100
    /// but not floored.
    /// </summary>
    public int currVisibility;
    /// <summary>
    /// When true, SetDirtyLevel adds 100 to dirt, so with dirt in 0..100 visibility sits at the
    /// cap. SetFullVisibility sets it.
    /// </summary>
    public bool fullyVisible;
    /// <summary>
    /// True while the Stealth button is held. It picks walk over run clips, poison over action
    /// feedback, the quieter water sound radius, and non-tear attack death types.
    /// </summary>
    public bool isStealth;
    public KeyCode stealthKey;
    /// <summary>
    /// Set only by activateMessage, and nothing in this class clears it. While it is true, Update
    /// does nothing but hold the motor still.
    /// </summary>
    public bool morto;
    /// <summary>
    /// While true, activateMessage ignores deaths. PauseControl sets it and UnpauseControl clears
    /// it.
    /// </summary>
    public bool IMORTAL;
	public float slashTime;
    /// <summary>
    /// Blocks facing changes from input, movement, attack animation and stealth toggling. Each of
    /// those methods checks it on its own.
    /// </summary>
    public bool pauseControl;
    public KratDirtFeedback nivelDeSujeira;
    public KratKeyCarrier keyCarrier;
    public GameObject kratAttackFeedback;
    /// <summary>
    /// Unlike pauseControl, this only skips the facing and animation step in Update. Dirt, stealth,
    /// sound and attack updates still run.
    /// </summary>
    public bool paused;
    /// <summary>
    /// Inspector toggle. Update clears it on the next frame and triggers one death through
    /// activateMessage.
    /// </summary>
    public bool DEBUG_SUICIDE;
    
    public enum Facing{Left, Right, Top, Down}
    public Facing facing = Facing.Down;
    /// <summary>
    /// Walk and run speeds are written into all three CharacterMotor maximums by SetStealthMode on
    /// every call.
    /// </summary>
    public float walkSpeed = 2.2f;
    public float runSpeed = 7.0f;
    /// <summary>
    /// Used for the x and z scale. Facing Right negates x to mirror the side clips, so Left and
    /// Right share one set of art.
    /// </summary>
    public float kratScale = 1.0f;
    
    public DeathCutsceneConfigs deathConfigs;

    private KratAttackScript attackArea;
    public MakeSound makeSound;
    public Attack attack;
    public ChoronEffect choronEffect;
    public MiniObjectHolder.MiniObject objectHolding;
    public float volume;
    /// <summary>
    /// 0 lets input decide. Any positive value animates even with no input. 1 forces walk clips, 2
    /// forces run clips, and other positive values pick walk or run from isStealth.
    /// </summary>
    public int animateCustom;

    void Start(){

        // Restarts the sound emitter after a short delay; see KratEmittedSoundChuncho.
        StartCoroutine(KratEmittedSoundChuncho());

        // Must run before any death coroutine, because it caches the audio listener and camera set
        // that the fades use and hides the GameOver camera.
        deathConfigs.Start();

        GameObject.Find ("OverLord").GetComponent<GameManager2>();
        nivelDeSujeira = GetComponentInChildren<KratDirtFeedback>();
        keyCarrier = GetComponentInChildren<KratKeyCarrier>();
        // mainClass is NonSerialized, so it is null after load until set here.
        // MakeSound.MakeMoreSound and Attack.Update both read it, and Attack.Update runs every
        // Update.
        makeSound.mainClass = this;
        attack.mainClass = this;
        // Gives the sound sphere its normal radius. Without this, soundRadius starts at 0 and
        // MakeSound.Update would shrink the collider to nothing.
        makeSound.MakeLessSound();
        // Cached for Update's isActive check; Unity runs Start before the first Update.
        attackArea = GetComponent<KratAttackScript>();
    }
    
    /// <summary>
    /// Turning the emitter off and on in one call makes Unity run its disable and enable handling
    /// again for the new level. SetStealthMode then reapplies speed limits from the current button
    /// state.
    /// </summary>
    void OnLevelWasLoaded(int level){
        gameObject.GetComponent<KratEmittedSound>().enabled = false;
        gameObject.GetComponent<KratEmittedSound>().enabled = true;
        SetStealthMode();
    }

	void Update () {
        
        // Clearing the flag first makes the debug death fire once per toggle.
        if(DEBUG_SUICIDE){
            DEBUG_SUICIDE = false;
            activateMessage(Time.time);
        }

        if(!morto)
        {
            if(!paused)
            {
                // While an attack is active, facing is frozen and the action clips replace
                // movement clips.
                if(!attackArea.isActive)
                {                    
                    SetFacingDirection();
                    SetMovementAnimation();
                }
                else
                {
                    SetAttackAnimation();
                }
            }
            
            // These run even while paused, so visibility, speed limits, the sound sphere and the
            // attack death type stay current.
            SetDirtyLevel();
            SetStealthMode();
            makeSound.Update();
			attack.Update();
		}
        else
        {
            // Re-applied every frame after death, so later calls such as UnpauseControl cannot
            // give movement back.
            GetComponent<CharacterMotor>().canControl = false;
            GetComponent<CharacterMotor>().SetVelocity(new Vector3(0,0,0));
        }
	}

    /// <summary>
    /// Runs in the editor whenever gizmos draw, so a dirt value typed into the inspector is clamped
    /// and visibility is refreshed without entering play mode.
    /// </summary>
    void OnDrawGizmos(){
        if(currDirt > 100) currDirt = 100;
        if(currDirt < 0) currDirt = 0;
        SetDirtyLevel();
    }

    /// <summary>
    /// Straight directions win only when the other axis is exactly 0. Diagonals always resolve to
    /// Left or Right by the sign of Horizontal. The facing != X guards skip a branch that is
    /// already in effect, letting control fall to the last two branches, which reassert the scale
    /// for side facings. Example: facing Top with Vertical 1 and Horizontal 1 fails every straight
    /// branch and both left diagonals, then matches up-right, giving Right and x scale -kratScale.
    /// Every input branch needs !pauseControl.
    /// </summary>
    void SetFacingDirection() {
        if(cInput.GetAxis("Vertical") > 0 && facing != Facing.Top && cInput.GetAxis("Horizontal") == 0 && !pauseControl)
        {
            transform.localScale = new Vector3(kratScale, 1, kratScale);
            facing = Facing.Top;
        }
        else if(cInput.GetAxis("Vertical") < 0 && facing != Facing.Down && cInput.GetAxis("Horizontal") == 0 && !pauseControl)
        {
            transform.localScale = new Vector3(kratScale, 1, kratScale);
            facing = Facing.Down;
        }
        else if(cInput.GetAxis("Horizontal") > 0 && facing != Facing.Right && cInput.GetAxis("Vertical") == 0 && !pauseControl)
        {
            transform.localScale = new Vector3(-kratScale, 1, kratScale);
            facing = Facing.Right;
        }
        else if(cInput.GetAxis("Horizontal") < 0 && facing != Facing.Left && cInput.GetAxis("Vertical") == 0 && !pauseControl)
        {
            transform.localScale = new Vector3(kratScale, 1, kratScale);
            facing = Facing.Left;
        }
        /* Diagonal */
        else if(cInput.GetAxis("Vertical") > 0 && facing != Facing.Left && cInput.GetAxis("Horizontal") < 0 && !pauseControl)
        {
            transform.localScale = new Vector3(kratScale, 1, kratScale);
            facing = Facing.Left;
        }
        else if(cInput.GetAxis("Vertical") < 0 && facing != Facing.Left && cInput.GetAxis("Horizontal") < 0 && !pauseControl)
        {
            transform.localScale = new Vector3(kratScale, 1, kratScale);
            facing = Facing.Left;
        }
        else if(cInput.GetAxis("Vertical") > 0 && facing != Facing.Right && cInput.GetAxis("Horizontal") > 0 && !pauseControl)
        {
            transform.localScale = new Vector3(-kratScale, 1, kratScale);
            facing = Facing.Right;
        }
        else if(cInput.GetAxis("Vertical") < 0 && facing != Facing.Right && cInput.GetAxis("Horizontal") > 0 && !pauseControl)
        {
            transform.localScale = new Vector3(-kratScale, 1, kratScale);
            facing = Facing.Right;
        }
        /* End of diagonal */
        else if(facing == Facing.Left)
        {
            transform.localScale = new Vector3(kratScale, 1, kratScale);
        }
        else if(facing == Facing.Right)
        {
            transform.localScale = new Vector3(-kratScale, 1, kratScale);
        }
    }
    
    /// <summary>
    /// SetFacingDirection has already run this frame, so each case only checks input along its own
    /// axis. With no input, or under pauseControl, the motor is disabled and zeroed first. A moving
    /// branch then turns canControl back on, so idle leaves it off. The dirt and key feedback get
    /// the same clip name as the body sprite so all three layers stay in step.
    /// </summary>
    void SetMovementAnimation(){
        if((cInput.GetAxis("Vertical") == 0 && cInput.GetAxis("Horizontal") == 0) || pauseControl)
        {
            GetComponent<CharacterMotor>().canControl = false;
            GetComponent<CharacterMotor>().inputMoveDirection = Vector3.zero;
            GetComponent<CharacterMotor>().SetVelocity(Vector3.zero);
        }
        switch(facing){
            case Facing.Down:
                if ((cInput.GetAxis("Vertical") < 0 && !pauseControl) || animateCustom > 0)
                {
                    // Walk when sneaking unless run is forced (2), or when walk is forced (1).
                    if ((isStealth && animateCustom != 2) || animateCustom == 1)
                    {
                        GetComponent<CharacterMotor>().canControl = true;
                        nivelDeSujeira.DoTheAnimation("Walk Front");
                        keyCarrier.DoTheAnimation("Walk Front");
                        GetComponent<PackedSprite>().DoAnim("Walk Front");
                    }
                    else if (!isStealth || animateCustom == 2)
                    {
                        GetComponent<CharacterMotor>().canControl = true;
                        nivelDeSujeira.DoTheAnimation("Run Front");
                        keyCarrier.DoTheAnimation("Run Front");
                        GetComponent<PackedSprite>().DoAnim("Run Front");
                    }
                }
                else
                {
                    nivelDeSujeira.DoTheAnimation("Idle Front");
                    keyCarrier.DoTheAnimation("Idle Front");
                    GetComponent<PackedSprite>().DoAnim("Idle Front");
                }
                break;
            
            case Facing.Left:
                // Left and Right both use the Side clips; mirroring comes from the x scale set in
                // SetFacingDirection.
                if ((cInput.GetAxis("Horizontal") < 0 && !pauseControl) || animateCustom > 0)
                {
                    if ((isStealth && animateCustom != 2) || animateCustom == 1)
                    {
                        GetComponent<CharacterMotor>().canControl = true;
                        nivelDeSujeira.DoTheAnimation("Walk Side");
                        keyCarrier.DoTheAnimation("Walk Side");
                        GetComponent<PackedSprite>().DoAnim("Walk Side");
                    }
                    else if (!isStealth || animateCustom == 2)
                    {
                        GetComponent<CharacterMotor>().canControl = true;
                        nivelDeSujeira.DoTheAnimation("Run Side");
                        keyCarrier.DoTheAnimation("Run Side");
                        GetComponent<PackedSprite>().DoAnim("Run Side");
                    }
                }
                else 
                {
                    nivelDeSujeira.DoTheAnimation("Idle Side");
                    keyCarrier.DoTheAnimation("Idle Side");
                    GetComponent<PackedSprite>().DoAnim("Idle Side");
                }
                break;

            case Facing.Right:
                if ((cInput.GetAxis("Horizontal") > 0 && !pauseControl) || animateCustom > 0)
                {
                    if ((isStealth && animateCustom != 2) || animateCustom == 1)
                    {
                        GetComponent<CharacterMotor>().canControl = true;
                        nivelDeSujeira.DoTheAnimation("Walk Side");
                        keyCarrier.DoTheAnimation("Walk Side");
                        GetComponent<PackedSprite>().DoAnim("Walk Side");
                    }
                    else if (!isStealth || animateCustom == 2)
                    {
                        GetComponent<CharacterMotor>().canControl = true;
                        nivelDeSujeira.DoTheAnimation("Run Side");
                        keyCarrier.DoTheAnimation("Run Side");
                        GetComponent<PackedSprite>().DoAnim("Run Side");
                    }
                }
                else
                {
                    nivelDeSujeira.DoTheAnimation("Idle Side");
                    keyCarrier.DoTheAnimation("Idle Side");
                    GetComponent<PackedSprite>().DoAnim("Idle Side");
                }
                break;

            case Facing.Top:
                if ((cInput.GetAxis("Vertical") > 0 && !pauseControl) || animateCustom > 0)
                {
                    if ((isStealth && animateCustom != 2) || animateCustom == 1)
                    {
                        GetComponent<CharacterMotor>().canControl = true;
                        nivelDeSujeira.DoTheAnimation("Walk Back");
                        keyCarrier.DoTheAnimation("Walk Back");
                        GetComponent<PackedSprite>().DoAnim("Walk Back");
                    }
                    else if (!isStealth || animateCustom == 2)
                    {
                        GetComponent<CharacterMotor>().canControl = true;
                        nivelDeSujeira.DoTheAnimation("Run Back");
                        keyCarrier.DoTheAnimation("Run Back");
                        GetComponent<PackedSprite>().DoAnim("Run Back");
                    }
                }
                else
                {
                    nivelDeSujeira.DoTheAnimation("Idle Back");
                    keyCarrier.DoTheAnimation("Idle Back");
                    GetComponent<PackedSprite>().DoAnim("Idle Back");
                }
                break;
        }
    }

    /// <summary>
    /// Plays the directional action clip on body, dirt and key layers. The separate feedback object
    /// plays its own clip, named action or poison depending on isStealth. Under pauseControl
    /// nothing is started, so the previous clips keep playing.
    /// </summary>
    void SetAttackAnimation(){
        if(!pauseControl)
        {
            switch(facing){
                case Facing.Down:
                    keyCarrier.DoTheAnimation("Action Front");
                    nivelDeSujeira.DoTheAnimation("Action Front");
                    GetComponent<PackedSprite>().DoAnim("Action Front");
                    if(!isStealth){
                        kratAttackFeedback.GetComponent<PackedSprite>().DoAnim("actionFront");
                    }
                    else{
                        kratAttackFeedback.GetComponent<PackedSprite>().DoAnim("poisonFront");
                    }
                    break;
                
                case Facing.Left:
                    keyCarrier.DoTheAnimation("Action Side");
                    nivelDeSujeira.DoTheAnimation("Action Side");
                    GetComponent<PackedSprite>().DoAnim("Action Side");	
                    if(!isStealth){
                        kratAttackFeedback.GetComponent<PackedSprite>().DoAnim("actionSide");
                    }
                    else{
                        kratAttackFeedback.GetComponent<PackedSprite>().DoAnim("poisonSide");
                    }
                    break;

                case Facing.Right:
                    keyCarrier.DoTheAnimation("Action Side");
                    nivelDeSujeira.DoTheAnimation("Action Side");
                    GetComponent<PackedSprite>().DoAnim("Action Side");
                    if(!isStealth){
                        kratAttackFeedback.GetComponent<PackedSprite>().DoAnim("actionSide");
                    }
                    else{
                        kratAttackFeedback.GetComponent<PackedSprite>().DoAnim("poisonSide");
                    }
                    break;

                case Facing.Top:
                    keyCarrier.DoTheAnimation("Action Back");
                    nivelDeSujeira.DoTheAnimation("Action Back");
                    GetComponent<PackedSprite>().DoAnim("Action Back");
                    if(!isStealth){
                        kratAttackFeedback.GetComponent<PackedSprite>().DoAnim("actionBack");
                    }
                    else{
                        kratAttackFeedback.GetComponent<PackedSprite>().DoAnim("poisonBack");
                    }
                    break;
            }
        }
        
    }

    /// <summary>
    /// Carrying a key takes precedence over fullyVisible. Example: dirt 30 with a key gives 80, and
    /// dirt 70 with a key gives 120, capped to 100. With neither, visibility equals dirt. The
    /// lookup goes through the first KratAttackArea in this object or its children.
    /// </summary>
    void SetDirtyLevel(){
        if(GetComponentInChildren<KratAttackArea>().isCarringKey){
            currVisibility = currDirt + 50;
        }
        else if (fullyVisible) {
            currVisibility = currDirt + 100;
        }
        else {
            currVisibility = currDirt;
        }
        
        if(currVisibility > 100){
            currVisibility = 100;
        }
    }
    
    /// <summary>
    /// Re-evaluated every frame from the held button, so releasing Stealth returns to run speed on
    /// the next frame. Under pauseControl the last speeds and isStealth stay as they were.
    /// </summary>
    void SetStealthMode(){
        if(!pauseControl)
        {
            if(cInput.GetButton("Stealth")){
                GetComponent<CharacterMotor>().movement.maxForwardSpeed = walkSpeed;
                GetComponent<CharacterMotor>().movement.maxSidewaysSpeed = walkSpeed;
                GetComponent<CharacterMotor>().movement.maxBackwardsSpeed = walkSpeed;
                isStealth = true;
                // Sent on every call while the branch holds, not only on a change, and only when a
                // GameLogger-tagged object exists.
                if(GameObject.FindGameObjectWithTag("GameLogger") != null){
                    GameObject.FindGameObjectWithTag("GameLogger").SendMessage("StartStealth");
                }
            }
            else{
                GetComponent<CharacterMotor>().movement.maxForwardSpeed = runSpeed;
                GetComponent<CharacterMotor>().movement.maxSidewaysSpeed = runSpeed;
                GetComponent<CharacterMotor>().movement.maxBackwardsSpeed = runSpeed;
                isStealth = false;
                if(GameObject.FindGameObjectWithTag("GameLogger") != null){
                    GameObject.FindGameObjectWithTag("GameLogger").SendMessage("StartRun");
                }
            }
        }
    }

    /// <summary>
    /// Any particle system collision with this object counts as a death, subject to
    /// activateMessage's guards.
    /// </summary>
    void OnParticleCollision(){
        activateMessage(Time.time);
    }

    /// <summary>
    /// The IMORTAL and morto checks make this run at most once per life and never during
    /// PauseControl. The map is closed and locked, any carried key is dropped, and control is
    /// frozen before the cutscene coroutine starts. The current scene name is stored in
    /// GameManager2.roomToLoad.
    /// </summary>
    void activateMessage(float horaDaMorte){
        if(!IMORTAL && !morto)
        {
            GameObject.Find("MapInGame").SendMessage("CloseMap");
            GameObject.Find("MapInGame").SendMessage("LockMap");
            GetComponent<KratAttackScript>().cubeAttackArea.GetComponent<KratAttackArea>().stopCarringKey();
            morto = true;
            GetComponent<CharacterMotor>().canControl = false;
            GetComponent<CharacterMotor>().SetVelocity(new Vector3(0,0,0));
            GameObject.Find("OverLord").GetComponent<GameManager2>().roomToLoad = Application.loadedLevelName;
            // A key that is still flagged as carried is told by message to stop following the
            // player.
            if(GetComponentInChildren<KratAttackArea>().isCarringKey){
                GetComponentInChildren<KratAttackArea>().currentKey.SendMessage("StopFollowingMe");
            }

            StartCoroutine(DoDeathAnimation());

            float MinhaHoraDaMorte = GameObject.Find("OverLord").GetComponent<GameManager2>().deathCount + 1;
        }
    }
    
    /// <summary>
    /// Logs the death if a logger exists, blocks pausing, shows the GameOver camera, makes the
    /// controller a trigger, lowers the listener target volume to 0.5 and plays the die sound. It
    /// then waits 0.3 s, plays a fade clip for the facing, and runs the cutscene stages strictly
    /// one after another.
    /// </summary>
    IEnumerator DoDeathAnimation()
    {
        if(GameObject.FindGameObjectWithTag("GameLogger") != null){
            GameObject.FindGameObjectWithTag("GameLogger").SendMessage("AddDeath", Application.loadedLevelName);
        }
        deathConfigs.pauseManager.canPause = false;
        deathConfigs.closeCameraSetReference.transform.FindChild("GameOver").GetComponent<Camera>().enabled = true;
        GetComponent<CharacterController>().isTrigger = true;
        deathConfigs.managaAudioListener.targetVolume = 0.5f;

        GetComponent<KratEmittedSound>().M_DieSound();
        
        // Also broadcasts SetVisible to every child. Update no longer calls SetDirtyLevel once
        // morto is set.
        SetFullVisibility(true);
        
        yield return new WaitForSeconds(0.3f);
        switch(facing){
            case Facing.Down:
                nivelDeSujeira.DoTheAnimation("Fade Front");
                GetComponent<PackedSprite>().DoAnim("Fade Front");
                break;
            case Facing.Left:
                nivelDeSujeira.DoTheAnimation("Fade Side");
                GetComponent<PackedSprite>().DoAnim("Fade Side");
                break;
            case Facing.Right:
                nivelDeSujeira.DoTheAnimation("Fade Side");
                GetComponent<PackedSprite>().DoAnim("Fade Side");
                break;
            case Facing.Top:
                nivelDeSujeira.DoTheAnimation("Fade Back");
                GetComponent<PackedSprite>().DoAnim("Fade Back");
                break;
        }
        
        yield return StartCoroutine(deathConfigs.DoBlurFade());
        yield return StartCoroutine(deathConfigs.WhiteCameraFade());
        yield return StartCoroutine(deathConfigs.Text1Fade());
        // skipDeathCutscene is set by a Cancel, Action or Investigate press during a text or wait
        // stage. Once it is set, the remaining stages are skipped and the game-over step follows
        // at once.
        if(!deathConfigs.skipDeathCutscene)
            yield return StartCoroutine(deathConfigs.Text2Fade());
        if(!deathConfigs.skipDeathCutscene)
            yield return StartCoroutine(deathConfigs.WaitUntilGameOver());

        morraSeya();
    }

    /// <summary>
    /// Shorter variant of the death sequence. The blur is awaited, but the white fade is only
    /// started, audio target goes to 0, and there is no death count, sound or level load.
    /// </summary>
    IEnumerator DoBanishAnimation()
    {
        deathConfigs.pauseManager.canPause = false;
        deathConfigs.closeCameraSetReference.transform.FindChild("GameOver").GetComponent<Camera>().enabled = true;
        GetComponent<CharacterController>().isTrigger = true;      
        yield return StartCoroutine(deathConfigs.DoBlurFade());
        StartCoroutine(deathConfigs.WhiteCameraFade());
        deathConfigs.managaAudioListener.targetVolume = 0f;
        SetFullVisibility(true);
        yield return new WaitForSeconds(0.3f);
    }
    
    /// <summary>
    /// Counts the death on GameManager2 before the game-over load begins, and clears the emitter's
    /// water state.
    /// </summary>
    void morraSeya()
    {
        GameObject.Find("OverLord").GetComponent<GameManager2>().deathCount++;
        StartCoroutine(WaitForGameOver());
        
        GetComponent<KratEmittedSound>().OnWater = false;
    }
    
    IEnumerator fadeGodDammit(){
        // A zero-second wait still defers the rest to a later frame.
        yield return new WaitForSeconds(0);
        GameObject.Find("Fader").SendMessage("DoTheFade", Color.black);
    }
    
    /// <summary>
    /// The name check keeps a death inside GAME_OVER from reloading it again.
    /// </summary>
    IEnumerator WaitForGameOver()
    {
        yield return new WaitForSeconds(0);
        if(Application.loadedLevelName != "GAME_OVER"){
            Application.LoadLevel("GAME_OVER");
        }
    }
    
    /// <summary>
    /// A positive amount plays the dirt sound on this object. Zero or negative sends
    /// M_KratWasCleaned to the parent, which must exist. The sum is clamped to 0..100: dirt 90 plus
    /// 25 gives 100, and dirt 30 minus 40 gives 0. The clamped value is then pushed to the dirt
    /// feedback.
    /// </summary>
    void Suje(int qtd){
        if(qtd > 0){
            gameObject.SendMessage("M_SujeSound");
        }
        else{
            transform.parent.SendMessage("M_KratWasCleaned");
        }
        
        currDirt += qtd;
        
        if(currDirt > 100){
            currDirt = 100;
        }
        if(currDirt < 0){
            currDirt = 0;
        }
        nivelDeSujeira.SetDirtLevel(currDirt);

    }
    
    /// <summary>
    /// Message entry points that forward to MakeSound, which picks the sphere radius.
    /// </summary>
    void M_MakeMoreSound(){
        makeSound.MakeMoreSound();
    }
    
    void M_MakeLessSound(){
        makeSound.MakeLessSound();
    }

    /// <summary>
    /// Inspector-serialized settings and progress state for the death cutscene. Its coroutines are
    /// started by the owning MonoBehaviour, since this plain class cannot run them itself.
    /// </summary>
    [System.Serializable]
    public class DeathCutsceneConfigs
    {
        public bool skipDeathCutscene;
        public ManagaAudioListener managaAudioListener;
        public PauseManager pauseManager;

        public GameObject textCamera;
        public GameObject capsCamera;
        public GameObject wallCamera;
        public GameObject wallInutilCamera;

        public List<AudioReverbZone> deathReverbs;

        public CameraController closeCameraSetReference;

        public AnimationCurve blurCurve;
        public float blurTotalTime;
        /// <summary>
        /// The blur start is taken from the camera set in Start. The alpha start values are read
        /// only by ResetValues.
        /// </summary>
        private float blurrStartValue;
        public float blurFinalValue;
        private float blurrCurrValue;

        public AnimationCurve bgFadeCurve;
        public float bgTotalTime;
        private float bgStartAlpha;
        public float bgFinalAlpha;
        private float bgCurrAlpha;
        public GameObject bgNormal;
        public GameObject bgSammy;

        public AnimationCurve txtFadeCurve;
        public float txtTotalTime;
        private float txtStartAlpha;
        public float txtFinalAlpha;
        private float txtCurrAlpha1;
        private float txtCurrAlpha2;
        public MeshRenderer txt1Normal;
        public MeshRenderer txt1Sammy;
        public MeshRenderer txt2Normal;
        public MeshRenderer txt2Sammy;

        public float waitUntilGameOver;

        /// <summary>
        /// Must be called by the owner before any fade runs. It finds the AudioListener and the
        /// Camera Set by tag, hides the GameOver camera, and records the idle vignette blur as the
        /// blur start.
        /// </summary>
        public void Start()
        {
            managaAudioListener = GameObject.Find("AudioListener").GetComponent<ManagaAudioListener>();

            closeCameraSetReference = GameObject.FindGameObjectWithTag("Camera Set").GetComponent<CameraController>();
            closeCameraSetReference.transform.FindChild("GameOver").GetComponent<Camera>().enabled = false;

            blurrStartValue = closeCameraSetReference.idleVignetteBlur;
            blurrCurrValue = blurrStartValue;
        }

        /// <summary>
        /// Puts every current progress value back to its start value. Each fade loop only runs
        /// while its value is below the final value, so without this a second run would find them
        /// finished and exit at once. It also hides the GameOver camera, turns reverbs off and
        /// zeroes alpha on all six background and text renderers, keeping their colour.
        /// </summary>
        public void ResetValues()
        {
            skipDeathCutscene = false;

            closeCameraSetReference.transform.FindChild("GameOver").GetComponent<Camera>().enabled = false;
            foreach(AudioReverbZone reverb in deathReverbs)
                reverb.enabled = false;

            bgCurrAlpha = bgStartAlpha;
            txtCurrAlpha1 = txtStartAlpha;
            txtCurrAlpha2 = txtStartAlpha;

            blurrCurrValue = blurrStartValue;
            closeCameraSetReference.idleVignetteBlur = blurrStartValue;

            bgSammy.renderer.material.color = new Color(bgSammy.renderer.material.color.r, bgSammy.renderer.material.color.g, bgSammy.renderer.material.color.b, 0);
            bgNormal.renderer.material.color = new Color(bgNormal.renderer.material.color.r, bgNormal.renderer.material.color.g, bgNormal.renderer.material.color.b, 0);
            txt1Normal.renderer.material.color = new Color(txt1Normal.renderer.material.color.r, txt1Normal.renderer.material.color.g, txt1Normal.renderer.material.color.b, 0);
            txt2Normal.renderer.material.color = new Color(txt2Normal.renderer.material.color.r, txt2Normal.renderer.material.color.g, txt2Normal.renderer.material.color.b, 0);
            txt1Sammy.renderer.material.color = new Color(txt1Sammy.renderer.material.color.r, txt1Sammy.renderer.material.color.g, txt1Sammy.renderer.material.color.b, 0);
            txt2Sammy.renderer.material.color = new Color(txt2Sammy.renderer.material.color.r, txt2Sammy.renderer.material.color.g, txt2Sammy.renderer.material.color.b, 0);
        }

        /// <summary>
        /// Swaps the camera setup for the death view and turns on the death reverbs. It then drives
        /// the vignette blur along blurCurve. Progress is elapsed time over blurTotalTime: with 2 s
        /// total and 1 s elapsed, the value is blurCurve(0.5) times blurFinalValue. The loop ends
        /// only when the curve output reaches 1 or more, for a positive final value. If the idle
        /// blur already meets the final value, it ends immediately.
        /// </summary>
        public IEnumerator DoBlurFade()
        {
            float blurStartTime = Time.time;
            textCamera.GetComponent<Camera>().enabled = false;
            wallCamera.GetComponent<Camera>().enabled = false;
            capsCamera.GetComponent<Camera>().enabled = false;
            wallInutilCamera.camera.enabled = true;

            foreach(AudioReverbZone reverb in deathReverbs)
                    reverb.enabled = true;

            while(blurrCurrValue < blurFinalValue)
            {
                float currPercentage = (Time.time - blurStartTime) / blurTotalTime;
                blurrCurrValue = blurCurve.Evaluate(currPercentage) * blurFinalValue;
                closeCameraSetReference.idleVignetteBlur = blurrCurrValue;
                yield return null;
            }
        }

        public IEnumerator WhiteCameraFade()
        {
            float bgStartTime = Time.time;
            // Read once, so the Sammy or normal background is fixed for the whole fade.
            bool sammyFlag = GameObject.Find("OverLord").GetComponent<GameManager2>().contractIsBroken;
            // Same curve-times-final scheme as DoBlurFade, applied to the chosen background's
            // alpha.
            while(bgCurrAlpha < bgFinalAlpha)
            {
                float currPercentage = (Time.time - bgStartTime) / bgTotalTime;
                bgCurrAlpha = bgFadeCurve.Evaluate(currPercentage) * bgFinalAlpha;
                if(sammyFlag)
                    bgSammy.renderer.material.color = new Color(bgSammy.renderer.material.color.r, bgSammy.renderer.material.color.g, bgSammy.renderer.material.color.b, bgCurrAlpha);
                else
                    bgNormal.renderer.material.color = new Color(bgNormal.renderer.material.color.r, bgNormal.renderer.material.color.g, bgNormal.renderer.material.color.b, bgCurrAlpha);
                yield return null;
            }
        }

        /// <summary>
        /// Fades the first text in like the background fade. A skip press stops it part-way and
        /// sets skipDeathCutscene, which DoDeathAnimation then checks. GetButtonDown is true only
        /// on the press frame, so a held button does not skip.
        /// </summary>
        public IEnumerator Text1Fade()
        {
            float txtStartTime = Time.time;
            bool sammyFlag = GameObject.Find("OverLord").GetComponent<GameManager2>().contractIsBroken;
            while(txtCurrAlpha1 < txtFinalAlpha)
            {
                if(cInput.GetButtonDown("Cancel") || cInput.GetButtonDown("Action") || cInput.GetButtonDown("Investigate"))
                {
                    skipDeathCutscene = true;
                    break;
                }
                float currPercentage = (Time.time - txtStartTime) / txtTotalTime;
                txtCurrAlpha1 = txtFadeCurve.Evaluate(currPercentage) * txtFinalAlpha;
                if(sammyFlag)
                    txt1Sammy.renderer.material.color = new Color(txt1Sammy.renderer.material.color.r, txt1Sammy.renderer.material.color.g, txt1Sammy.renderer.material.color.b, txtCurrAlpha1);
                else
                    txt1Normal.renderer.material.color = new Color(txt1Normal.renderer.material.color.r, txt1Normal.renderer.material.color.g, txt1Normal.renderer.material.color.b, txtCurrAlpha1);
                yield return null;
            }
        }

        /// <summary>
        /// Same as Text1Fade, but with its own alpha so the second text starts from its own start
        /// value.
        /// </summary>
        public IEnumerator Text2Fade()
        {
            float txtStartTime = Time.time;
            bool sammyFlag = GameObject.Find("OverLord").GetComponent<GameManager2>().contractIsBroken;
            while(txtCurrAlpha2 < txtFinalAlpha)
            {
                if(cInput.GetButtonDown("Cancel") || cInput.GetButtonDown("Action") || cInput.GetButtonDown("Investigate"))
                {
                    skipDeathCutscene = true;
                    break;
                }
                float currPercentage = (Time.time - txtStartTime) / txtTotalTime;
                txtCurrAlpha2 = txtFadeCurve.Evaluate(currPercentage) * txtFinalAlpha;
                if(sammyFlag)
                    txt2Sammy.renderer.material.color = new Color(txt2Sammy.renderer.material.color.r, txt2Sammy.renderer.material.color.g, txt2Sammy.renderer.material.color.b, txtCurrAlpha2);
                else
                    txt2Normal.renderer.material.color = new Color(txt2Normal.renderer.material.color.r, txt2Normal.renderer.material.color.g, txt2Normal.renderer.material.color.b, txtCurrAlpha2);
                yield return null;
            }
        }

        /// <summary>
        /// Waits waitUntilGameOver seconds, or less if a skip press sets skipDeathCutscene.
        /// </summary>
        public IEnumerator WaitUntilGameOver()
        {
            float startTime = Time.time;
            while(Time.time < startTime + waitUntilGameOver)
            {
                if(cInput.GetButtonDown("Cancel") || cInput.GetButtonDown("Action") || cInput.GetButtonDown("Investigate"))
                {
                    skipDeathCutscene = true;
                    break;
                }
                yield return null;
            }
        }
    }
    
    /// <summary>
    /// Keeps a sphere collider on the player, with a radius set by MakeMoreSound or MakeLessSound.
    /// </summary>
    [System.Serializable]
    public class MakeSound{
        [System.NonSerialized]
        public KratSpriteManager mainClass;
        private float soundRadius;
        public GameObject soundCollider;
        public float normalSoundRadius = 10;
        public float stealthWaterSoundRadius = 5;
        public float waterSoundRadius = 20;

        /// <summary>
        /// Runs from the owner's Update, so the collider follows the player every frame with the
        /// last chosen radius.
        /// </summary>
        public void Update(){
            soundCollider.transform.position = mainClass.transform.position;
            soundCollider.GetComponent<SphereCollider>().radius = soundRadius;
        }

        /// <summary>
        /// isStealth is read only at call time, so switching stealth afterwards does not change the
        /// radius until the next call.
        /// </summary>
        public void MakeMoreSound(){
            if(mainClass.isStealth){
                soundRadius = stealthWaterSoundRadius;
            }
            else{
                soundRadius = waterSoundRadius;
            }
        }
        
        public void MakeLessSound(){
            soundRadius = normalSoundRadius;
        }
    }
    
    /// <summary>
    /// Each tick writes the attack area's death type. Sneaking gives stun if stunPoison is set,
    /// else poison while poisonAttacks is above 0, else tear. Not sneaking always gives tear.
    /// poisonAttacks is not changed here.
    /// </summary>
    [System.Serializable]
    public class Attack{
        [System.NonSerialized]
        public KratSpriteManager mainClass;
        public GameObject splash;
        public bool stunPoison;
        public int poisonAttacks = 1;
        public int maxPoisonAttacks = 1;
        
		public void Update(){
			if(mainClass.isStealth){
                if(stunPoison){
                    mainClass.GetComponent<KratAttackScript>().cubeAttackArea.GetComponent<KratAttackArea>().deathType = "stun";
                }
                else if(poisonAttacks > 0){
					mainClass.GetComponent<KratAttackScript>().cubeAttackArea.GetComponent<KratAttackArea>().deathType = "poison";
				}
				else{
					mainClass.GetComponent<KratAttackScript>().cubeAttackArea.GetComponent<KratAttackArea>().deathType = "tear";
				}
			}
			else{
				mainClass.GetComponent<KratAttackScript>().cubeAttackArea.GetComponent<KratAttackArea>().deathType = "tear";
			}
        }
    }
    
    [System.Serializable]
    public class ChoronEffect{
        public GameObject choronSprite;
        public Light choronLight1;
        public Light choronLight2;
        public AudioSource choronSound1;
        public AudioSource choronSound2;
        public AudioSource choronSound3;
    }

    /// <summary>
    /// Shows the sprite with its tint kept but alpha set to 0.1, turns both lights on, and plays
    /// the three sounds at volumes from the VolumeManager-tagged object. residualVolumes needs at
    /// least three entries, indexes 0 to 2.
    /// </summary>
    private void SetChoronEffects(){        
        choronEffect.choronSprite.SetActive(true);
        choronEffect.choronSprite.renderer.material.SetColor("_TintColor", new Color(
            choronEffect.choronSprite.renderer.material.GetColor("_TintColor").r, 
            choronEffect.choronSprite.renderer.material.GetColor("_TintColor").g, 
            choronEffect.choronSprite.renderer.material.GetColor("_TintColor").b, 
            0.1f
        ));
        choronEffect.choronLight1.enabled = true;
        choronEffect.choronLight2.enabled = true;
        
        choronEffect.choronSound1.volume = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>().kratVolumes.choronSounds.residualVolumes[0];
        choronEffect.choronSound2.volume = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>().kratVolumes.choronSounds.residualVolumes[1];
        choronEffect.choronSound3.volume = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>().kratVolumes.choronSounds.residualVolumes[2];
        
        choronEffect.choronSound1.Play();
        choronEffect.choronSound2.Play();
        choronEffect.choronSound3.Play();
    }

    /// <summary>
    /// Started from Start. It waits 0.1 s, disables the emitter, waits another 0.1 s and enables it
    /// again, so its enable handling runs after the scene has settled.
    /// </summary>
    IEnumerator KratEmittedSoundChuncho(){
        yield return new WaitForSeconds(0.1f);
        GetComponent<KratEmittedSound>().enabled = false;
        yield return new WaitForSeconds(0.1f);
        GetComponent<KratEmittedSound>().enabled = true;
    }

    /// <summary>
    /// Freezes the motor, pauses the attack script, blocks input through pauseControl and sets
    /// IMORTAL so no death can start while paused.
    /// </summary>
    public void PauseControl() {
        GetComponent<CharacterMotor>().canControl = false;
        GetComponent<CharacterMotor>().SetVelocity(new Vector3(0,0,0));
        GetComponent<KratAttackScript>().paused = true;
        pauseControl = true;
        IMORTAL = true;
    }
    
    /// <summary>
    /// Restores control and mortality but no velocity. After death, Update's morto branch takes
    /// control away again on the next frame.
    /// </summary>
    public void UnpauseControl() {
        GetComponent<CharacterMotor>().canControl = true;
        GetComponent<KratAttackScript>().paused = false;
        pauseControl = false;
        IMORTAL = false;
    }
    
    /// <summary>
    /// Unlike Suje, this neither clamps nor updates the dirt feedback. Visibility follows on the
    /// next SetDirtyLevel.
    /// </summary>
    public void SetCurrDirt(int dirt) {
        currDirt = dirt;
    }

    /// <summary>
    /// The broadcast reaches this object and all its children. Visibility changes on the next
    /// SetDirtyLevel call.
    /// </summary>
    public void SetFullVisibility(bool visibile) {
        fullyVisible = visibile;

        transform.BroadcastMessage("SetVisible", visibile);
    }

    /// <summary>
    /// These change only facing. For Left and Right the scale follows on the next
    /// SetFacingDirection, unless input picks another facing first.
    /// </summary>
    public void faceRight(){ facing = Facing.Right; }
    public void faceLeft(){ facing = Facing.Left; }
    public void faceUp(){ facing = Facing.Top; }
    public void faceDown(){ facing = Facing.Down; }
}
