/*
 * Plays the bottle's PackedSprite animations on request, delays the djinn sound after ShakeUp, and
 * fades or cuts the child ruby light.
 */
using UnityEngine;
using System.Collections;

public class DjiinBottle : MonoBehaviour
{
	private PackedSprite packedSprite;
	private Light rubyLight;

	public float djinnAppearSoundDelay;

	// Use this for initialization
	void Start ()
	{
		packedSprite = gameObject.GetComponent<PackedSprite>();
		rubyLight = transform.FindChild ("Ruby light").GetComponent<Light>();
	}

	void Pulse()
	{
		packedSprite.DoAnim("Pulse");
	}

	void PulseFast()
	{
		packedSprite.DoAnim("PulseFast");
	}
	
	void ShakeUp()
	{
		packedSprite.DoAnim("ShakeUp");
		StartCoroutine(PlayDjinnSound());
	}

	void Open()
	{
		packedSprite.DoAnim("Open");		
		StartCoroutine(TurnOffLight());
	}

	void Fall()
	{
		packedSprite.DoAnim("Fall");
		rubyLight.intensity = 0;
	}

	IEnumerator TurnOffLight()
	{
		// Drops intensity by one unit per second, so intensity 2 lasts about two seconds; Fall's
		// zeroing also ends this loop.
		while(rubyLight.intensity > 0)
		{
			rubyLight.intensity -= Time.deltaTime * 1;
			yield return null;
		}
	}

	IEnumerator PlayDjinnSound()
	{
		// Plays this object's own AudioSource after djinnAppearSoundDelay seconds.
		yield return new WaitForSeconds(djinnAppearSoundDelay);
		audio.Play();
	}
}
