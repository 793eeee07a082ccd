/*
 * A light puzzle of seven pressure plates. A plate message toggles the matching light, and
 * initStates holds which lights are lit. After each toggle the state is compared with four target
 * patterns. Each matched pattern sets its isDone flag and sends its own message list, and any
 * match also sends the shared list. Lighting more than three clears the board, and GambitOryx
 * plays a sound for each light.
 */
using UnityEngine;
using System.Collections.Generic;
public class PuzzleSom : MonoBehaviour
{
	public List<PressurePlate> ppList;
	public List<bool> initStates;
	public List<bool> solution1;
	public List<bool> solution2;
	public List<bool> solution3;
	public List<bool> solution4;
	public List<GameObject> luzes;

	public List<GameObject> targetToSend;
	public List<string> messageToSend;

	public bool isDone1 = false;
	public bool isDone2 = false;
	public bool isDone3 = false;
	public bool isDone4 = false;

	public List<GameObject> isDone1targetToSend;
	public List<string> isDone1messageToSend;

	public List<GameObject> isDone2targetToSend;
	public List<string> isDone2messageToSend;

	public List<GameObject> isDone3targetToSend;
	public List<string> isDone3messageToSend;

	public List<GameObject> isDone4targetToSend;
	public List<string> isDone4messageToSend;

	public bool puzzleClosed = false;

	public GambitOryx gambitOryxReference;

	private int stepCount=0;

	// Use this for initialization
	void Awake ()
	{
		// The loop is bounded by ppList, so initStates and luzes need at least as many entries as
		// there are plates.
		for(int i=0;i<ppList.Count;i++){
			luzes[i].SetActive(initStates[i]);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{



	}

	/// <summary>
	/// Every plate whose name matches is toggled, so duplicate names toggle more than one light.
	/// Nothing happens once puzzleClosed is set.
	/// </summary>
	void M_Activate(string name)
	{
		if(!puzzleClosed){
			for(int i=0;i<ppList.Count;i++){
				if(ppList[i].name==name){
					Activate(i);
				}
			}
		}

	}

	void Activate(int Id)
	{
		switch(Id)
		{
		case 0:
			change(0);
			break;

		case 1:
			change(1);
			break;
	
		case 2:
			change(2);
			break;
	
		case 3:
			change(3);
			break;
	
		case 4:
			change(4);
			break;

		case 5:
			change(5);
			break;
	
		case 6:
			change(6);
			break;
		}

		// Order matters here: a matching pattern's messages go out before CheckOverflow may clear
		// the board in the same call.
		CheckSolution();
		CheckOverflow();
	}

	/// <summary>
	/// stepCount is the net number of lights turned on since load or since the last overflow reset,
	/// not the number currently lit, and it goes negative when a light that started lit is switched
	/// off. A sound plays only while it is under 4: on an empty board the third light gives 3 and
	/// plays, and the fourth gives 4 and is silent.
	/// </summary>
	void change(int Id)
	{
		if(initStates[Id]){
			stepCount--;
		}else{
			stepCount++;
		}

		initStates[Id]=!initStates[Id];
		luzes[Id].SetActive(initStates[Id]);
		if(stepCount<4){
			gambitOryxReference.PlayOneShot(Id);
		}
		if(!initStates[Id]){
			gambitOryxReference.TurnOffSounds(Id);
		}
	}

	/// <summary>
	/// Each solution list is compared element by element with initStates and must be at least as
	/// long. Targets and messages are paired by index, so each message list needs one entry per
	/// target.
	/// </summary>
	public void CheckSolution()
	{
		bool localIsDone1=true;
		bool localIsDone2=true;
		bool localIsDone3=true;
		bool localIsDone4=true;
		for(int i=0;i<initStates.Count;i++){
			if(initStates[i]!=solution1[i]){
				localIsDone1=false;
			}
			if(initStates[i]!=solution2[i]){
				localIsDone2=false;
			}
			if(initStates[i]!=solution3[i]){
				localIsDone3=false;
			}
			if(initStates[i]!=solution4[i]){
				localIsDone4=false;
			}

		}
		if(localIsDone1){
			isDone1=true;
			for(int i=0;i<isDone1targetToSend.Count;i++){
				isDone1targetToSend[i].SendMessage(isDone1messageToSend[i]);
			}
		}else{
			isDone1=false;
		}
		if(localIsDone2){
			isDone2=true;
			for(int i=0;i<isDone2targetToSend.Count;i++){
				isDone2targetToSend[i].SendMessage(isDone2messageToSend[i]);
			}
		}else{
			isDone2=false;
		}
		if(localIsDone3){
			isDone3=true;
			for(int i=0;i<isDone3targetToSend.Count;i++){
				isDone3targetToSend[i].SendMessage(isDone3messageToSend[i]);
			}
		}else{
			isDone3=false;
		}
		if(localIsDone4){
			isDone4=true;
			for(int i=0;i<isDone4targetToSend.Count;i++){
				isDone4targetToSend[i].SendMessage(isDone4messageToSend[i]);
			}
		}else{
			isDone4=false;
		}

		if(isDone1||isDone2||isDone3||isDone4){
			for(int i=0;i<targetToSend.Count;i++){
				targetToSend[i].SendMessage(messageToSend[i]);
			}
		}


	}
	//Checks three light overflow
	//Implementation since a solution can consist of three lights
	//Ensures player can't "create" a three light solution by overflow
	void CheckOverflow(){
		int litCount=0;
		foreach(bool isLit in initStates){
			if(isLit)
				litCount++;
		}

		//If overflow
		if(litCount>3){
			initStates[0] = false;
			initStates[1] = false;
			initStates[2] = false;
			initStates[3] = false;
			initStates[4] = false;
			initStates[5] = false;
			initStates[6] = false;
			luzes[0].SetActive(false);
			luzes[1].SetActive(false);
			luzes[2].SetActive(false);
			luzes[3].SetActive(false);
			luzes[4].SetActive(false);
			luzes[5].SetActive(false);
			luzes[6].SetActive(false);
			stepCount=0;
			gambitOryxReference.TurnOffSounds();
		}

	}
}
