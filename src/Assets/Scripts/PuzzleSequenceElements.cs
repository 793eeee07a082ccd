/*
 * Plates must be pressed in list order. Every press lights and sounds the pressed plate and
 * advances the step whether right or wrong, and a single wrong press keeps puzzleCorrect false.
 * When the step reaches the plate count, Update finishes the puzzle if every press was right.
 * Otherwise it starts DeactivateAll once, which after a second clears every light and sound and
 * starts over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzleSequenceElements : MonoBehaviour 
{
	public List<PressurePlate> buttons;
	public List<Light> lights;
	public List<AudioSource> jukeboxes;
	
	public int currentPuzzleStep = 0;
	public bool puzzleCorrect = false;
	public List<GameObject> targetToSend;
	public List<string> messageToSend;
	
	public bool isDone = false;
	
	private bool checkingActivation = false;
	
	void Start () 
	{
		puzzleCorrect = true;
	}
	
	void Update () 
	{	
		if(currentPuzzleStep == buttons.Count && !isDone)
			CheckFinalPuzzle();
	}
	
	void M_Activate(string name)
	{
		if(!isDone && currentPuzzleStep < buttons.Count)
		{
			puzzleCorrect = CheckCorrectActivation(name, currentPuzzleStep);
			
			for(int i = 0; i < buttons.Count; i++)
			{
				if(buttons[i].name == name)
				{
					Activate(i);
				}
			}
			
			currentPuzzleStep++;
		}
	}
	
	bool CheckCorrectActivation(string name, int currentStep)
	{
		// Ands with the earlier result, so pressing B, A, C for the order A, B, C stays wrong even
		// though the third press matches.
		if(name == buttons[currentStep].name && puzzleCorrect)
			return true;
		
		return false;
	}
	
	void Activate(int i)
	{
		lights[i].enabled = true;
		jukeboxes[i].Play ();
	}
	
	IEnumerator DeactivateAll()
	{
		checkingActivation = true;
		
		yield return new WaitForSeconds(1);
		
		foreach(Light lgt in lights)
		{
			lgt.enabled = false;
		}
		
		foreach(AudioSource ads in jukeboxes)
		{
			ads.Stop ();
		}
		
		currentPuzzleStep = 0;
		puzzleCorrect = true;
		checkingActivation = false;
	}
	
	void CheckFinalPuzzle()
	{
		if(puzzleCorrect)
		{
			isDone = true;
			for(int i = 0; i < targetToSend.Count; i++)
			{
				targetToSend[i].SendMessage(messageToSend[i]);
			}
		}
		else if(!checkingActivation)
		{
			StartCoroutine( DeactivateAll() );
		}
	}
}
