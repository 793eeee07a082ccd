/*
 * Reacts to activateMessage. If the player holds this object's vial and it is not yet activated,
 * ActivateLazarus consumes the vial, animates, and after 0.5 s dries the pool and activates the
 * camera point. After one more second it plays the activation sound, marks itself activated, shows
 * a thought and swaps the investigation texts. Holding a different vial only shows the
 * "LazarusNoWork" thought. M_Activate sets the activated look and texts directly, with no sound or
 * messages to other objects.
 */
using UnityEngine;
using System.Collections;

public class Lazarus : MonoBehaviour {
	public AudioClip activationSound;
	public AudioClip placingSound;
	public MiniObjectHolder.MiniObject miniObjectThatActivates;
	public GameObject investigationTextSolved;
	public GameObject investigationTextUnsolved;
	public GameObject investigationTextAfter;
	private bool activated = false;
	private string lazarusOrientation;
	private AudioSource audioSource;
	private VolumeManager volumeManager;
	private PackedSprite packedSprite;
	private GameManager2 overlordReference;
	private KratSpriteManager kratReference;	

	void Start () {
		overlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
		kratReference = GameObject.Find("Krat").GetComponent<KratSpriteManager>();
		packedSprite = gameObject.GetComponent<PackedSprite>();
		audioSource = gameObject.GetComponent<AudioSource>();
		// Each vial maps to an orientation string. That string names the sprite animation and is
		// also the argument sent to M_DryPool. Any other object leaves it null.
		if(miniObjectThatActivates == MiniObjectHolder.MiniObject.MilkVial)
			lazarusOrientation = "west";
		if (miniObjectThatActivates == MiniObjectHolder.MiniObject.WineVial)
			lazarusOrientation = "east";
		if (miniObjectThatActivates == MiniObjectHolder.MiniObject.WaterVial)
			lazarusOrientation = "north";

	}
	
	void Update () {
	
	}

	void activateMessage () {
		// The held object is cleared at the coroutine's first step, so a repeat message during the
		// 1.5 s before activated is set no longer matches.
		if(kratReference.objectHolding == miniObjectThatActivates && !activated) {
			// The string overload passes orientation as the coroutine's single argument.
			StartCoroutine("ActivateLazarus", lazarusOrientation);
		}
		else if(kratReference.objectHolding == MiniObjectHolder.MiniObject.MilkVial || kratReference.objectHolding == MiniObjectHolder.MiniObject.WaterVial || kratReference.objectHolding == MiniObjectHolder.MiniObject.WineVial)
			GameObject.FindGameObjectWithTag("KratBalloon").SendMessage ("M_Pense", "LazarusNoWork");
	}
	
	IEnumerator ActivateLazarus (string orientation) {
		kratReference.objectHolding = MiniObjectHolder.MiniObject.empty;			
		audioSource.PlayOneShot(placingSound);
		packedSprite.DoAnim(orientation);
		yield return new WaitForSeconds(0.5f);

		// The overlord and the camera point are only notified after the placing animation has had
		// half a second to play.
		overlordReference.SendMessage("M_DryPool", orientation);
		GameObject.Find("KratCameraPoint").SendMessage("M_Activate");
		yield return new WaitForSeconds(1);
		audioSource.clip = activationSound;
		audioSource.Play();		
		activated = true;
		GameObject.FindGameObjectWithTag("KratBalloon").SendMessage("M_Pense", "LazarusAfter");
		// The null checks let either investigation text be left unassigned in the inspector.
		if (investigationTextUnsolved != null) {
			investigationTextUnsolved.SetActive(false);
		}
		if (investigationTextSolved != null) {
			investigationTextSolved.SetActive(true);
		}
	}

	void M_Activate() {
		// The orientation animation plays and the solved text state is applied immediately. The
		// held object is left untouched.
		packedSprite.DoAnim(lazarusOrientation);
		activated = true;
		if (investigationTextUnsolved != null) {
			investigationTextUnsolved.SetActive(false);
		}
		if (investigationTextSolved != null) {
			investigationTextSolved.SetActive(true);
		}
	}
}
