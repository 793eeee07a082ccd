/*
 * Relays M_Activate to this object and its children, passing "Children" for Spikes, and ignores
 * new activations for 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class ChildrenMensager : MonoBehaviour 
{
	public enum childrenType
	{
		Door,
		Switch,
		Arrows,
		Spikes,
		Jojoca
	};
	public childrenType type;
	private bool isBusy = false;

	void Start () 
	{
	}
	
	void M_Activate () 
	{
		if(!isBusy)
		{
			StartCoroutine("messageToChildren");
		}
	}
	
	IEnumerator messageToChildren()
	{
		// BroadcastMessage also reaches this object's own M_Activate, and this flag makes that
		// call do nothing.
		isBusy = true;
		
		if(type != childrenType.Spikes)
		{
			this.gameObject.BroadcastMessage("M_Activate");
		}
		else
		{	
			this.gameObject.BroadcastMessage("M_Activate", "Children");
		}
		
		yield return new WaitForSeconds(0.1f);
		isBusy = false;
	}
}
