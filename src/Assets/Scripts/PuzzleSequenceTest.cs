/*
 * Counts presses that match the button list in order and sends the messages once all match; a
 * wrong press resets the count to zero without counting as a new first press.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleSequenceTest : MonoBehaviour 
{
	public List<GameObject> button;
	public int count = 0;
	
	public List<GameObject> targetToSend;
	public List<string> messageToSend;
	
	public bool isDone = false;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	void M_Activate(string name)
	{
		if(!isDone)
		{
			if(button[count].name == name)
			{
				count++;
				if(count >= button.Count)
				{
					for(int i = 0; i < targetToSend.Count; i++)
					{
						targetToSend[i].SendMessage(messageToSend[i]);
					}
					isDone = true;
				}
			}
			else
			{
				count = 0;
			}
		}
	}
}
