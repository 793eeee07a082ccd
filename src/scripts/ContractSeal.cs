/*
 * Plays a named animation on the seal's PackedSprite together with a sound picked by fixed index,
 * one handler per symbol. The handlers index soundListYeah from 0 to 7, so the list needs eight
 * clips.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContractSeal : MonoBehaviour {

	private PackedSprite sprite;
	public List<AudioClip> soundListYeah;
	public AudioSource audioSource;

	// Use this for initialization
	void Start () 
	{
		sprite = gameObject.GetComponent<PackedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Krat()
	{
		sprite.DoAnim("krat");
		// Assigning the clip and calling Play restarts the single source, cutting off any clip
		// still playing.
		audioSource.clip = soundListYeah[0];
		audioSource.Play();
	}

	void Saahir()
	{
		sprite.DoAnim("saahir");
		audioSource.clip = soundListYeah[1];
		audioSource.Play();
	}

	void Targets()
	{
		sprite.DoAnim("targets");
		audioSource.clip = soundListYeah[2];
		audioSource.Play();
	}

	void Tri()
	{
		sprite.DoAnim("tri");
		audioSource.clip = soundListYeah[3];
		audioSource.Play();
	}

	void Square()
	{
		sprite.DoAnim("square");
		audioSource.clip = soundListYeah[4];
		audioSource.Play();
	}


	void Diamond()
	{
		sprite.DoAnim("diamond");
		audioSource.clip = soundListYeah[5];
		audioSource.Play();
	}


	void Circle()
	{
		sprite.DoAnim("circle");
		audioSource.clip = soundListYeah[6];
		audioSource.Play();
	}

	/// <summary>
	/// Void changes only the animation, and GetBig only the sound.
	/// </summary>
	void Void()
	{
		sprite.DoAnim("void");
	}

	void GetBig()
	{
		audioSource.clip = soundListYeah[7];
		audioSource.Play();
	}
}
