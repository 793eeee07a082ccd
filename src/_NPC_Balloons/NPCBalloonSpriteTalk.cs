/*
 * Runs one NPC's speech balloon. SetText maps the words SHOW, HIDE and NULL to balloon animations.
 * A name listed in messageUpwardsList is forwarded to a target as a message. Any other text is put
 * in the TextMesh and plays a random talk clip. Start decides once whether the balloon uses an
 * Animator or a PackedSprite, and ShowBalloon follows that choice. Start must run before SetText,
 * because it fetches the audio source, the VolumeManager and the balloon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NPCBalloonSpriteTalk : MonoBehaviour {

	public string referenceName; // GO name. Ex: Guard14
	private PackedSprite balloon;
	private Animator balloonNew;
	private bool usesAnimator;
	[SerializeField]
	private TextMesh text3D;
	public float balloonFormationTime = 0.5f;
	public string lastAnimation;
	public List<MessageUpwards> messageUpwardsList; //Array with text to signal
	private dotScript dotReference; //Reference to dot animator for talking-style text
	public AudioSource audioSource;
	public List<AudioClip> FalaNPCAudioclip;
	private VolumeManager volumeManager;
	private Transform volumeTargetTransform;
	/// <summary>
	/// Index of the clip played last; SetText compares against it so that, with more than two
	/// clips, the same clip does not play twice in a row.
	/// </summary>
	private int numNPCFala = 0;

	// Use this for initialization
	void Start () {
		// Only set when a FollowTransform is present; SetVolume's "Guard" branch reads the Guard
		// component from this transform.
		if(GetComponent<FollowTransform>() != null) {
			volumeTargetTransform = GetComponent<FollowTransform>().transformToFollow;
		}

		volumeManager = GameObject.FindGameObjectWithTag("VolumeManager").GetComponent<VolumeManager>();
		audioSource = GetComponent<AudioSource>();
		// An Animator takes precedence: when one is found, the PackedSprite is never fetched and
		// ShowBalloon sends triggers instead of DoAnim calls.
		if(GetComponentInChildren<Animator>() != null) {
			balloonNew = GetComponentInChildren<Animator>();
			usesAnimator = true;
		} else {
			balloon = GetComponentInChildren<PackedSprite>();
			usesAnimator = false;
		}
		dotReference = GetComponentInChildren<dotScript>();
		// The dot is optional, which is why ShowDot and HideDot also check for null.
		if(dotReference != null) {
			dotReference.renderer.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The three reserved words only change the animation; they leave the text unchanged and play
	/// no audio.
	/// </summary>
	public void SetText(string text) {
		if (text == "SHOW") {
			ShowBalloon("Speach In");
		} else if(text == "HIDE") {
			ShowBalloon("Speach Out");
		} else if(text == "NULL") {
			ShowBalloon("Null");
		} else {
			// A text that matches a message name is used up by the trigger and is never displayed.
			if (!checkMessage(text)) {
				text3D.text = text;
				int oldNumFala = numNPCFala;
				
				// With four clips and a previous index of 1, the loop draws again until it gets 0,
				// 2 or 3. With one or two clips, a repeat is allowed.
				if(FalaNPCAudioclip.Count > 2) {
					while(oldNumFala == numNPCFala) { //Prevents repeats
						numNPCFala = Random.Range(0,FalaNPCAudioclip.Count);
					}
				} else {
					numNPCFala = Random.Range(0,FalaNPCAudioclip.Count);
				}
				if (text != " ") { //Puts a space in Text3D to show dot anim when Ex: Laugher NPC makes a laugh, we don't wanna trigger talking audio.
					audioSource.clip = FalaNPCAudioclip[numNPCFala];
					SetVolume();
					audioSource.Play();
				}
			}
		}
	}
	
	IEnumerator chuchu() {
		int numNPCFala = Random.Range(0,FalaNPCAudioclip.Count);
		audioSource.clip = FalaNPCAudioclip[numNPCFala];
		SetVolume();
		audioSource.Play();
		yield return new WaitForSeconds(0.2f);
		numNPCFala = Random.Range(0,FalaNPCAudioclip.Count);
		audioSource.clip = FalaNPCAudioclip[numNPCFala];
		SetVolume();
		audioSource.Play();
		yield return new WaitForSeconds(0.2f);
		numNPCFala = Random.Range(0,FalaNPCAudioclip.Count);
		audioSource.clip = FalaNPCAudioclip[numNPCFala];
		SetVolume();
		audioSource.Play();
		yield return new WaitForSeconds(0.2f);
		numNPCFala = Random.Range(0,FalaNPCAudioclip.Count);
		audioSource.clip = FalaNPCAudioclip[numNPCFala];
		SetVolume();
		audioSource.Play();
		yield return new WaitForSeconds(0.2f);
		numNPCFala = Random.Range(0,FalaNPCAudioclip.Count);
		audioSource.clip = FalaNPCAudioclip[numNPCFala];
		SetVolume();
		audioSource.Play();
		yield return new WaitForSeconds(0.2f);
		numNPCFala = Random.Range(0,FalaNPCAudioclip.Count);
		audioSource.clip = FalaNPCAudioclip[numNPCFala];
		SetVolume();
		audioSource.Play();
		yield return new WaitForSeconds(0.2f);
		numNPCFala = Random.Range(0,FalaNPCAudioclip.Count);
		audioSource.clip = FalaNPCAudioclip[numNPCFala];
		SetVolume();
		audioSource.Play();
		yield return new WaitForSeconds(0.2f);
		numNPCFala = Random.Range(0,FalaNPCAudioclip.Count);
		audioSource.clip = FalaNPCAudioclip[numNPCFala];
		SetVolume();
		audioSource.Play();
		
		
	}
	
	/// <summary>
	/// The match is on the whole string, and only the first entry with that name sends its message.
	/// </summary>
	public bool checkMessage(string msg) { //Look for any message that is meant to trigger something.
		if (messageUpwardsList != null) {
			foreach(NPCBalloonSpriteTalk.MessageUpwards msgThing in messageUpwardsList) {
				if (msg == msgThing.name) {
					msgThing.target.SendMessage(msgThing.message);
					return true;
				}
			}
		}
		return false;
	}
	
	public void ShowBalloon(string ball)
	{
		// usesAnimator is fixed in Start, so exactly one branch runs; either way lastAnimation
		// keeps the requested name, such as "Speach In", for GetCurrAnim.
		if(!usesAnimator) {
			balloon.DoAnim(ball);
			lastAnimation = ball;

		}
		if(usesAnimator) {
			balloonNew.SetTrigger(ball);
			lastAnimation = ball;
		}
	}
	
	public string GetCurrAnim(){
		return lastAnimation;
	}

	public void ShowDot()
	{
		if(dotReference!=null){
		dotReference.renderer.enabled = true;
		}
	}
	
	
	public void HideDot()
	{
		if(dotReference!=null){
		dotReference.renderer.enabled = false;
		}
	}
	
	private IEnumerator WriteText(string txt)
	{
		
		text3D.text = " ";
		
		
		
		for (int i = 0; i <= txt.Length-1;i++)
		{
			text3D.text += txt.Substring(i,1);
			yield return new WaitForSeconds(0.02f);
			
		}
		

		
	}
	
	/// <summary>
	/// "Farid" must match exactly, names starting with "Ala" are compared ordinally and
	/// case-sensitively, and "Guard" picks the civilian or guard talk volume; any other name leaves
	/// the volume as it was.
	/// </summary>
	private void SetVolume(){
		if(referenceName == "Farid"){
			audioSource.volume = volumeManager.sahirVolumes.talk;
		} else 
			if(referenceName.StartsWith("Ala", System.StringComparison.Ordinal)){
				audioSource.volume = volumeManager.sahirVolumes.alahamTalk;
		} else 
			if(referenceName == "Guard"){
				if(volumeTargetTransform.GetComponent<Guard>().isCivilian == true){
					audioSource.volume = volumeManager.civilVolumes.talk;
				} else {
					audioSource.volume = volumeManager.guardVolumes.talk;
				}
		}

	}
	
    [System.Serializable]
    public class MessageUpwards {
        public string name; // Text used to trigger message
		public GameObject target; // Where the message is sent
		public string message; // Message to be sent
        
    }
}
