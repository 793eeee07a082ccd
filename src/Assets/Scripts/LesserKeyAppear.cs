/*
 * Swaps the oak investigation for the book. It moves the active collider and investigation from
 * oak to book, plays the particle effect, then fades the book in and removes the oak.
 */
using UnityEngine;
using System.Collections;

public class LesserKeyAppear : MonoBehaviour {
	//this sets up the oak - book event
	public GameObject investigationOak;
	public GameObject oakObject;
	public GameObject textManOak;

	public GameObject investigationBook;
	public GameObject bookObject;
	public GameObject textManBook;

	public ParticleSystem foomassa;

	IEnumerator M_Activate()
	{
		textManOak.collider.enabled = false;
		textManBook.collider.enabled = true;
		investigationOak.SetActive(false);
		investigationBook.SetActive(true);

		foomassa.Play();
		// Because of this half-second delay, the book fade-in and the oak's removal come after the
		// particles start.
		yield return new WaitForSeconds(0.5f);
		bookObject.SendMessage("M_FadeIn");
		oakObject.SetActive(false);

	}
}
