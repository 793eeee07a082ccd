/*
 * A lights-out puzzle on a 3×3 grid of pressure plates, indexed row by row from 0 to 8. Pressing a
 * plate toggles its own light and those of its orthogonal neighbours, then the grid is compared
 * with three target patterns. Each matched pattern sets its done flag and sends its messages. The
 * flags stay set, so the patterns can be reached at different times; once all three are set, the
 * final messages go out and further presses are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleClassicTest : MonoBehaviour 
{
	public List<PressurePlate> ppList;
	
	public List<bool> initStates;
	
	public List<bool> solution1;
	public List<bool> solution2;
	public List<bool> solution3;
	
	public List<GameObject> luzes;
	
	public List<GameObject> targetToSend;
	public List<string> messageToSend;
	
	public bool isDone1 = false;
	public bool isDone2 = false;
	public bool isDone3 = false;
	
	public List<GameObject> isDone1targetToSend;
	public List<string> isDone1messageToSend;
	
	public List<GameObject> isDone2targetToSend;
	public List<string> isDone2messageToSend;
	
	public List<GameObject> isDone3targetToSend;
	public List<string> isDone3messageToSend;
	
	public bool puzzleClosed = false;
	
	void Start () 
	{
		for(int i = 0; i < ppList.Count; i++)
		{
			// initStates and luzes need at least as many entries as ppList, and every solution
			// list needs at least as many as initStates.
			luzes[i].SetActive(initStates[i]);
		}
	}
	
	void Update () 
	{
	
	}
	
	void M_Activate(string name)
	{
		if(!puzzleClosed)
		{
			for(int i = 0; i < ppList.Count; i++)
			{
				// Every entry with the given name is activated, so duplicate names toggle the grid
				// more than once.
				if(ppList[i].name == name)
				{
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
			change(1);
			change(3);
			break;
		case 1:
			change(0);
			change(1);
			change(2);
			change(4);
			break;
		case 2:
			change(1);
			change(2);
			change(5);
			break;
		case 3:
			change(0);
			change(3);
			change(4);
			change(6);
			break;
		// The centre plate toggles itself and all four neighbours: 1, 3, 4, 5 and 7.
		case 4:
			change(1);
			change(3);
			change(4);
			change(5);
			change(7);
			break;
		case 5:
			change(2);
			change(4);
			change(5);
			change(8);
			break;
		case 6:
			change(3);
			change(6);
			change(7);
			break;
		case 7:
			change(4);
			change(6);
			change(7);
			change(8);
			break;
		case 8:
			change(5);
			change(7);
			change(8);
			break;
		}
		
		CheckSolution();
	}
	
	void change(int Id)
	{
		initStates[Id] = !initStates[Id];
		luzes[Id].SetActive(initStates[Id]);
	}
	
	void CheckSolution()
	{
		bool matchesSolution1 = true;
		bool matchesSolution2 = true;
		bool matchesSolution3 = true;
		
		for(int i = 0; i < initStates.Count; i++)
		{
			if(initStates[i] != solution1[i])
				matchesSolution1 = false;
			
			if(initStates[i] != solution2[i])
				matchesSolution2 = false;
			
			if(initStates[i] != solution3[i])
				matchesSolution3 = false;
		}
		
		// A pattern matched again later sends its messages again; each message list is paired by
		// index with its target list.
		if(matchesSolution1)
		{
			
			isDone1 = true;
			for(int i = 0; i < isDone1targetToSend.Count; i++)
			{
				isDone1targetToSend[i].SendMessage(isDone1messageToSend[i]);
			}
		}
		
		if(matchesSolution2)
		{
			isDone2 = true;
			for(int i = 0; i < isDone2targetToSend.Count; i++)
			{
				isDone2targetToSend[i].SendMessage(isDone2messageToSend[i]);
			}
		}
		
		if(matchesSolution3)
		{
			isDone3 = true;
			for(int i = 0; i < isDone3targetToSend.Count; i++)
			{
				isDone3targetToSend[i].SendMessage(isDone3messageToSend[i]);
			}
		}
		
		if(isDone1 && isDone2 && isDone3)
		{
			puzzleClosed = true;
			for(int i = 0; i < targetToSend.Count; i++)
			{
				targetToSend[i].SendMessage(messageToSend[i]);
			}
		}
	}
}
