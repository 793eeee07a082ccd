/*
 * Plays the djinn's PackedSprite animations in response to messages and switches particle emitters
 * at set frames while an animation runs. Each named message method stops Idle, starts its
 * animation and calls MudaParticulas, and Update also calls MudaParticulas every frame.
 * triggerFrameList, particlePosition, particleSystems and debugBools are parallel lists matched by
 * index. When GetOut reaches frameToDeleteHugeSword, the sword is hidden and the cutscene object
 * is sent StartLightning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Djiin : MonoBehaviour {
	
	private PackedSprite djiinPackedSprite;

	public GameObject hugeSword;
	public GameObject smokePoint;
	public int frameToDeleteHugeSword = 13;

	/// <summary>
	/// Entry i pairs an animation name with a frame; particlePosition[i] and particleSystems[i]
	/// belong to that same entry.
	/// </summary>
	public List<TrigerFrame> triggerFrameList;
	public List<GameObject> particleSystems;
	public List<bool> debugBools;
	public List<Vector3> particlePosition;

	public DjinnCutscene djinnCutsceneReference;

	[System.Serializable]//para debugar como uma array, inspector
	public class TrigerFrame
	{
		public string name;
		public int frame;
	}

	void Start () {
		// An id of −1 matches no index, so emission is turned off on every listed system.
		ActivateEmitter(-1);
		djiinPackedSprite = this.gameObject.GetComponent<PackedSprite>();
		// Stays hidden until a debug toggle or Spawn shows it.
		this.gameObject.GetComponent<MeshRenderer>().enabled = false;
	}

	void Update () {
		for (int i = 0; i < debugBools.Count; i++) 
		{
			if(debugBools[i])
			{
				this.gameObject.GetComponent<MeshRenderer>().enabled = true;
				djiinPackedSprite.DoAnim(triggerFrameList[i].name);
				// Reset so that each toggle starts the animation once instead of restarting it
				// every frame.
				debugBools[i] = false;
			}
		}
		
		MudaParticulas ();
	}

	void MudaParticulas()
	{
		if (djiinPackedSprite.IsAnimating ()) {
			// True on every frame while GetOut plays at or past that frame, so StartLightning is
			// sent repeatedly until the animation ends.
			if(djiinPackedSprite.GetCurAnim().name == "GetOut" && djiinPackedSprite.GetCurAnim().GetCurPosition() >= frameToDeleteHugeSword)
			{
				hugeSword.SetActive(false);
				this.djinnCutsceneReference.SendMessage("StartLightning");
			}

			for (int i = 0; i < triggerFrameList.Count; i++) 
			{
				if (djiinPackedSprite.GetCurAnim().name == triggerFrameList[i].name)
				{
					// Fires on each frame that the animation sits on that frame index, moving the
					// smoke point and switching emitters each time.
					if(djiinPackedSprite.GetCurAnim().GetCurPosition() == triggerFrameList[i].frame)
					{	
						smokePoint.transform.localPosition = particlePosition[i];
						ActivateEmitter(i);
					}
				}
			}
		}
	}
	
	void ActivateEmitter(int id)
	{		
		for(int i = 0; i< particleSystems.Count; i++)
		{
			if(i == id){
				foreach(ParticleSystem particles in particleSystems[i].GetComponentsInChildren<ParticleSystem>())
				{
					particles.enableEmission = true;
				}
			}
			else if(id < 0){
				foreach(ParticleSystem particles in particleSystems[i].GetComponentsInChildren<ParticleSystem>())
				{
					particles.enableEmission = false;
				}
			}
			else if(particleSystems[i].name != particleSystems[id].name){
				foreach(ParticleSystem particles in particleSystems[i].GetComponentsInChildren<ParticleSystem>())
				{
					particles.enableEmission = false;
				}
			}
		}
	}

	IEnumerator Idle(){
		while(true){
			// The integer Random.Range excludes its upper bound, so rnd is 1 to 5 and every branch
			// can be reached.
			int rnd = Random.Range(1,6);
			
			if(rnd == 1){
				djiinPackedSprite.DoAnim("Idle");
			}
			else if(rnd == 2){
				djiinPackedSprite.DoAnim("Whatever");
			}
			else if(rnd == 3){
				djiinPackedSprite.DoAnim("Tail");
			}
			else if(rnd == 4){
				djiinPackedSprite.DoAnim("Look");
			}
			else if(rnd == 5){
				djiinPackedSprite.DoAnim("Tongue");
			}
			
			yield return new WaitForSeconds(Random.Range(0f,2f));
		}
	}
	
	void Spawn(){
		StopCoroutine("Idle");		
		this.gameObject.GetComponent<MeshRenderer>().enabled = true;
		djiinPackedSprite.DoAnim("Spawn");
		MudaParticulas ();
	}
	
	void Proud(){
		StopCoroutine("Idle");
		djiinPackedSprite.DoAnim("Proud");
		MudaParticulas ();
	}
	
	void Wrath(){
		StopCoroutine("Idle");
		djiinPackedSprite.DoAnim("Wrath");
		MudaParticulas ();
	}
	
	void Doubt(){
		StopCoroutine("Idle");
		djiinPackedSprite.DoAnim("Doubt");
		MudaParticulas ();
	}

	void Tail(){
		StopCoroutine("Idle");
		djiinPackedSprite.DoAnim("Tail");
		MudaParticulas ();
	}

	void Look(){
		StopCoroutine("Idle");
		djiinPackedSprite.DoAnim("Look");
		MudaParticulas ();
	}

	void Tongue(){
		StopCoroutine("Idle");
		djiinPackedSprite.DoAnim("Tongue");
		MudaParticulas ();
	}

	void Whatever(){
		StopCoroutine("Idle");
		djiinPackedSprite.DoAnim("Whatever");
		MudaParticulas ();
	}

	void GetOut(){
		StopCoroutine("Idle");
		djiinPackedSprite.DoAnim("GetOut");
		
		// Records the cutscene level on GameManager2 of the object named OverLord, before
		// particles are checked.
		GameObject.Find("OverLord").GetComponent<GameManager2>().djiinCutsceneLevel = 3;
		MudaParticulas ();
	}	
}
