using UnityEngine;
using System.Collections;

public class PressurePlate : MonoBehaviour 
{
	// o puzzle desta placa (PuzzleSom, PuzzleClassicTest, PuzzleSequenceElements...): recebe M_Activate com o nome da placa
	public GameObject puzzle;
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Player")
		{
			// Plates are identified by GameObject name, so names must be unique within one puzzle.
			puzzle.SendMessage("M_Activate", name);
		}
	}
}
