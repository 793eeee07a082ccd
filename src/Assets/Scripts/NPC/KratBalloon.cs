/*
 * Drives a speech balloon made of particles. SetSize picks the balloon shape by setting the child
 * EmitterStateChanger's state and toggling the Pivot emitter. SetText either sends a keyword on as
 * a message or shows the text in the child GUIText. Tought entries load their lines from text
 * assets at Start. showTought takes a random line, grows the balloon, waits balloonFormationTime,
 * shows the text and waits its duration, then stopText clears the balloon and releases busy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KratBalloon : MonoBehaviour {

	[System.Serializable]
	public class SingularTought{
		public string texto;
		public int balloonSize;
		public int tempoDeFala;

		public SingularTought(string txt, int qtoTempo, int sz){
			texto = txt;
			balloonSize = sz;
			tempoDeFala = qtoTempo;
		}
		public SingularTought(){}
	}

	[System.Serializable]
	public class Tought{
		public string name;
		public TextAsset txt;
		public bool enable;

		private List<SingularTought> singularTought;

		/// <summary>
		/// Each '@' line sets the duration and size for the plain lines after it, and each '#' line
		/// appends a new line to the latest thought. For example, '@ 3000 2' followed by 'Hello'
		/// gives a 3-second thought at size 2.
		/// </summary>
		public void ExtractTought(){

			string[] fileinfo =txt.ToString().Split("\n"[0]);
			string[] tab;
			SingularTought singTought = new SingularTought();


			int sz = 0, qtt = 0;

			singularTought = new List<SingularTought>(); 

			foreach(string line in fileinfo){

				if (line.Length == 0)
					continue;

				// Control
				if (line [0] == '@') {
					tab = line.Split (" "[0]);
					qtt = int.Parse (tab [1]);
					sz = int.Parse (tab [2]);

				}
				// Continuation
				else if (line [0] == '#') {
					singTought.texto += "\n" + line.Remove (0, 1);		
				}
				// New Line
				else {

					singTought = new SingularTought (line, qtt, sz);
					singularTought.Add (singTought);
				}
			
			}

		
		}

		public SingularTought GetRandomTought(){
			// ExtractTought must have run and produced at least one entry. Random.Range with ints
			// excludes the upper bound, so any index from 0 to Count-1 can come back.
			return singularTought [Random.Range (0, singularTought.Count)];
		}

	}

	EmitterStateChanger balloon;
	ParticleEmitter pivot;

	public float balloonFormationTime=0.5f;

	GUIText textGUI;

	public bool busy;

	public List<Tought> toughList;

	public List<NPCBalloon.MessageUpwards> messageUpwardsList;

	void OnLevelWasLoaded(int level){
		stopText ();
	}

	// Use this for initialization
	void Start () {
		balloon = GetComponentInChildren<EmitterStateChanger>();
		pivot = transform.FindChild("Pivot").GetComponent<ParticleEmitter>();
		textGUI = GetComponentInChildren<GUIText>();

		ExtractToughts ();
	}

	// Update is called once per frame
	void Update () {

	}

	void ExtractToughts(){
		foreach (Tought t in toughList) {
			t.ExtractTought();
		}
	}

	public void SetSize(int size){
		if (size==0){
			pivot.emit=false;
		}else{
			pivot.emit=true;
		}
		balloon.currentState = size;
	}

	public void SetText(string text){

		if (checkMessage (text) == false) {		
			textGUI.text = text;
		}
	}


	public bool checkMessage(string msg){
		if(messageUpwardsList!=null)
			foreach(NPCBalloon.MessageUpwards i in messageUpwardsList){
				if(msg==i.name){
					i.target.SendMessage(i.message);
					return true;
				}
			}
		return false;
	}

	IEnumerator showTought(Tought tought){
		busy = true;
		SingularTought singTought = tought.GetRandomTought();
		SetSize (singTought.balloonSize);
		yield return new WaitForSeconds (balloonFormationTime);
		SetText (singTought.texto);
		// The duration is stored in milliseconds, so 3000 waits 3 seconds.
		yield return new WaitForSeconds (singTought.tempoDeFala* 0.001f);
		stopText ();
	}
	

	void stopText(){
		// Cancels a showTought that is still running, so a level load in mid-speech does not leave
		// it to resize the balloon later.
		StopAllCoroutines ();
		SetSize (0);
		SetText (" ");
		busy = false;
	}
	
}
