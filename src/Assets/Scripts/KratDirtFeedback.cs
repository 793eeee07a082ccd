using UnityEngine;
using System.Collections;

public class KratDirtFeedback : MonoBehaviour 
{
	public GameObject One;
	public GameObject Two;
	public GameObject Three;
	public GameObject Four;
	public GameObject Visible;
	public GameObject Choron;

	//use to be called from the kratspritemanager script
	public void DoTheAnimation(string animName)
	{
		One.GetComponent<PackedSprite>().DoAnim(animName);
		Two.GetComponent<PackedSprite>().DoAnim(animName);
		Three.GetComponent<PackedSprite>().DoAnim(animName);
		Four.GetComponent<PackedSprite>().DoAnim(animName);
		Visible.GetComponent<PackedSprite>().DoAnim(animName);
	}

	//0 = limpo, 1-25 = One, 26-50 = Two, 51-75 = Three, 76-100 = Four
	public void SetDirtLevel(int dirtLevel)
	{
		One.renderer.enabled = dirtLevel > 0 && dirtLevel <= 25;
		Two.renderer.enabled = dirtLevel > 25 && dirtLevel <= 50;
		Three.renderer.enabled = dirtLevel > 50 && dirtLevel <= 75;
		Four.renderer.enabled = dirtLevel > 75;
	}

	//broadcast by the kratspritemanager (SetFullVisibility)
	void SetVisible(bool visible)
	{
		Visible.renderer.enabled = visible;
	}

	//called from the BrokenSeal when the contract breaks
	public void ActivateChoron()
	{
		Choron.SetActive(true);
	}
}
