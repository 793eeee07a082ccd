/*
 * Puts out a fire when the player uses the Alchemic2 object on it. activateMessage consumes the
 * held object, tells OverLord through M_ExtinguishAlchemicFire, plays the extinguish clip once,
 * stops the particles, turns the collider into a trigger and hides the investigation area and both
 * texts.
 */
using UnityEngine;

public class MagicFire : MonoBehaviour 
{
	GameManager2 overLordReference;
	AudioSource audioSource;
	
	public AudioClip putTheFireOutAudioClip;
	
	public GameObject investigationArea;
	public GameObject txtMan1;
	public GameObject txtMan2;
	
	void Start () 
	{
		overLordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();
		audioSource = gameObject.GetComponent<AudioSource>();
		
		// A fire already put out loads in that state, with its audio disabled instead of playing
		// the extinguish clip.
		if(overLordReference.alchemicFireExtinguished)
		{
			audioSource.Pause();
			audioSource.enabled = false;
			
			foreach(ParticleEmitter p in GetComponentsInChildren<ParticleEmitter>())
			{
				p.emit = false;
			}
			collider.isTrigger = true;
			
			investigationArea.SetActive(false);
			txtMan1.SetActive(false);
			txtMan2.SetActive(false);
		}
	}
	
	void activateMessage(string type)
	{
		// Any other held object leaves the fire unchanged.
		if(GameObject.FindGameObjectWithTag("Player").GetComponent<KratSpriteManager>().objectHolding == MiniObjectHolder.MiniObject.Alchemic2)
		{
			GameObject.FindGameObjectWithTag("Player").GetComponent<KratSpriteManager>().objectHolding = MiniObjectHolder.MiniObject.empty;
			GameObject.Find("OverLord").SendMessage("M_ExtinguishAlchemicFire");
			audioSource.clip = putTheFireOutAudioClip;
			audioSource.loop = false;
			audioSource.Play();
			
			foreach(ParticleEmitter p in GetComponentsInChildren<ParticleEmitter>())
			{
				p.emit = false;
			}
			collider.isTrigger = true;
			
			investigationArea.SetActive(false);
			txtMan1.SetActive(false);
			txtMan2.SetActive(false);
		}
	}
}
