/*
 * Shows or hides a dialog by firing the show or hide trigger on the assigned Animator.
 */
using UnityEngine;

public class CutsceneSkipper : MonoBehaviour {

	[SerializeField] private Animator cutsceneAnimator;	

	public void ShowConfirmDialog() {
		cutsceneAnimator.SetTrigger("show");
	}
	
	public void HideConfirmDialog() {
		cutsceneAnimator.SetTrigger("hide");
	}
}
