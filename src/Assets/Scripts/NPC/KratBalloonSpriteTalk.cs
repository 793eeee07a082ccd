/*
 * A speech balloon made from a sprite, with the same SetSize and SetText entry points as the
 * particle balloon. The keywords SHOW and HIDE play the in and out animations of the child
 * PackedSprite. Names listed in messageUpwardsList are sent to their target instead of being
 * displayed, and any other text goes into the child TextMesh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class KratBalloonSpriteTalk : MonoBehaviour {

	[System.Serializable]
	public class MessageUpwards{
		public string name;
		public GameObject target;
		public string message;
	}

	private PackedSprite balloon;

	private TextMesh text3D;

	private string lastAnimation;

	public string referenceName;

	public List<MessageUpwards> messageUpwardsList;
	private dotScript dotReference;
	public float balloonFormationTime=0.5f;

	// Use this for initialization
	void Start () {
		balloon = GetComponentInChildren<PackedSprite>();
		text3D = GetComponentInChildren<TextMesh>();
		dotReference = GetComponentInChildren<dotScript>();
		dotReference.renderer.enabled = false;
	}

	// Update is called once per frame
	void Update () {

	}
	public void  SetSize(int size){
		
	}

	public void SetText(string text){
		if(text=="SHOW"){
			ShowBalloon("Speach In");
		}else if(text=="HIDE"){
			ShowBalloon("Speach Out");
		}else if(checkMessage(text)==false){
			text3D.text = text;		
		}
	}
	public bool checkMessage(string msg){
		if(messageUpwardsList!=null)
			foreach(MessageUpwards i in messageUpwardsList){
				if(msg==i.name){
					i.target.SendMessage(i.message);
					return true;
				}
			}
		return false;
	}

	

	public void ShowBalloon(string ball){
			balloon.DoAnim(ball);
			// Remembered for GetCurrAnim, and null until the first ShowBalloon call.
			lastAnimation=ball;
	}

	public string GetCurrAnim(){
		return lastAnimation;
	}

	public void ShowDot(){
		dotReference.renderer.enabled = true;
	}

	public void HideDot(){
		dotReference.renderer.enabled = false;
	}

	/// <summary>
	/// Types txt one character every 0.02 seconds after a leading space, so a 50-character line
	/// takes about one second.
	/// </summary>
	IEnumerator WriteText(string txt){
		text3D.text=" ";
		int n=0;

		while(n<=txt.Length-1){
			text3D.text += txt.Substring(n,1);
			yield return new WaitForSeconds(0.02f);
			n+=1;
		}
	}

}
