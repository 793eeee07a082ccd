/*
 * Labels a room with its Tipo and applies a list of changes when Execute is called. Each item gets
 * exactly one action: Destruir and Ligar deactivate or activate its object recursively, Fechar
 * sends M_Deactivate, and OpenFist and CloseFist send M_Fist with "open" or "close".
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Mudador : MonoBehaviour
{
	TextMesh textMesh;
	public Tipo tipoDaSala = Tipo.A;
	public enum Tipo{A,B,C,D,E,F}
	public List<item> itensParaMudar;
	
	[Serializable]
	public class item
	{
		public GameObject gameObject;
		public Action action = Action.Destruir;
	}
	
	public enum Action{Destruir, Fechar, OpenFist, CloseFist, Ligar}
	void Start ()
	{
		textMesh = GetComponent<TextMesh>();
	}

	
	void Update () {
	}
	
	void OnDrawGizmos()
	{
		// Gizmos also draw in edit mode, where Start has not run, so the TextMesh is fetched here
		// when it is missing.
		if(textMesh == null)
			textMesh = GetComponent<TextMesh>();
		textMesh.text = tipoDaSala.ToString();
	}
	
	void Execute()
	{
		foreach(item item in itensParaMudar)
		{
			if(item.action == Action.Destruir && item != null)
			{
				GameObjectHelper.SetActiveRecursively(item.gameObject, false);
				continue;
			}
			
			if(item.action == Action.Fechar && item != null)
			{
				item.gameObject.SendMessage("M_Deactivate");
				continue;
			}
			
			if(item.action == Action.OpenFist && item != null)
			{				
				item.gameObject.SendMessage("M_Fist", "open"); //abri!
				continue;
			}
			
			if(item.action == Action.CloseFist && item != null)
			{				
				item.gameObject.SendMessage("M_Fist", "close"); //Fechei!
				continue;
			}
			
			if(item.action == Action.Ligar && item != null)
			{
				GameObjectHelper.SetActiveRecursively(item.gameObject, true);
				continue;
			}
		}
	}
}
