/*
 * Creates one node per pipe at startup and offers wrap-around searches over those nodes. The
 * control script uses these searches to move its selection between occupied or empty box slots and
 * to find the slot a pipe belongs to.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlchemicBox : MonoBehaviour {


	public List<AlchemicPipe> pipeList; // Pipes que contiene la caja
	public AlchemicNode node; // Prefab de los nodos
	public List<AlchemicNode> nodeList; //Vector donde se guardan los nodos instanciados al inicio
	public int numberOfRows = 2; //Numero de filas de la caja


	/// <summary>
	/// Index i of nodeList matches pipeList[i] only if nodeList starts empty. Every node starts
	/// occupied, and the first pipe gets material 3, the box highlight used by AlchemicControl.
	/// </summary>
	void Awake () {
		//Instancia los nodos, guarda su prefab en un vector
		for(int i=0;i<pipeList.Count;i++){//Instanciar nodos e insertarlo dentro de la lista de nodos
			nodeList.Add(Instantiate(node,pipeList[i].transform.position,Quaternion.identity) as AlchemicNode);
			nodeList[i].isUsed = true;
			nodeList[i].alchemicPipe = pipeList[i];
		}
		nodeList[0].alchemicPipe.renderer.material = nodeList [0].alchemicPipe.materialList [3];
	}


	void Update () {

	}
	
	/// <summary>
	/// Out-of-range input is clamped without searching (for example, -1 gives 0). Otherwise the
	/// scan starts one past position, wraps at the end and tests the start slot last, so if only
	/// the start slot is used it returns the start. It returns -1 when no slot is used.
	/// </summary>
	public int FindNextNodeListValidPosition(int position)
	{

		bool wrappedAround = false;
		if (position < 0)
			return 0;
		else if(position >= nodeList.Count)
			return nodeList.Count -1;
		int startPosition = position;
		do{
			position++;
			if(position >= nodeList.Count)position = 0; 
			if(position == startPosition) wrappedAround = true; 
			if (nodeList[position].isUsed)
				return position;
			}while( !wrappedAround );
			return -1;
	}
	/// <summary>
	/// This is the same wrap-around scan run backward, but it does not clamp its input.
	/// </summary>
	public int FindPreviousNodeListValidPosition(int position)
	{
		
		bool wrappedAround = false;
		int startPosition = position;

		do{
			position--;
			
			if(position < 0 )position = nodeList.Count - 1;
			if(position == startPosition) wrappedAround = true;
			if (nodeList[position].isUsed)
				return position;
		}while(!wrappedAround);
		
		return -1;
	}
	/// <summary>
	/// Finds the next empty slot after position, wrapping at the end and testing position itself
	/// last; -1 if every slot is occupied.
	/// </summary>
	public int FindNextNodeListInvalidPosition(int position){
		bool wrappedAround = false;
		int startPosition = position;
		
		do{
			position++;
			if(position >= nodeList.Count)position = 0; 
			if(position == startPosition) wrappedAround = true; 
			if (!nodeList[position].isUsed)
				return position;
		}while( !wrappedAround );
		return -1;
	}
	/// <summary>
	/// Backward version of the empty-slot scan.
	/// </summary>
	public int FindPreviousNodeListInvalidPosition(int position)
	{
		
		bool wrappedAround = false;
		int startPosition = position;
		
		do{
			position--;
			
			if(position < 0 )position = nodeList.Count - 1;
			if(position == startPosition) wrappedAround = true;
			if (!nodeList[position].isUsed)
				return position;
		}while(!wrappedAround);
		
		return -1;
	}
	
	/// <summary>
	/// Matches by reference and gives the home slot of a pipe even while that slot is marked
	/// unused; -1 if no node links the pipe.
	/// </summary>
	public int SearchPipePosition(AlchemicPipe pipe)
	{
		for (int i= 0 ; i<nodeList.Count ; i++){
			if(pipe == nodeList[i].alchemicPipe)
				return i;
		}
		return -1;
	}


}
