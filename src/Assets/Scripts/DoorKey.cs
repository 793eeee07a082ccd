using UnityEngine;
using System.Collections;

public class DoorKey : MonoBehaviour 
{
	//uma das sete chaves, uma de cada metal; o KEYMANAGER guarda onde cada uma esta
	public enum Type { Ag, Au, Cu, Fe, Hg, Pb, Sn }
	public Type type;
	
	//true enquanto Krat carrega a chave (ela vai com ele de sala em sala)
	public bool isFollowingKrat;
	
	Transform kratTransform;
	GameObject keyManagerReference;
	
	void Start () 
	{
		kratTransform = GameObject.FindGameObjectWithTag("Player").transform;
		keyManagerReference = GameObject.Find("KEYMANAGER");
	}
	
	void Update () 
	{
		if(isFollowingKrat)
		{
			transform.position = kratTransform.position;
		}
	}
	
	//KratAttackArea: Krat pegou a chave
	void StartFollowingMe(Transform krat)
	{
		kratTransform = krat;
		isFollowingKrat = true;
		
		//quem aparece e a chave do KratKeyCarrier, na mao do Krat
		SetVisible(false);
		krat.GetComponentInChildren<KratKeyCarrier>().SetKeyCarried(type.ToString());
		
		//filha do OverLord, a chave nao e destruida ao trocar de sala
		transform.parent = GameObject.Find("OverLord").transform;
		
		keyManagerReference.SendMessage("M_KratGotKey", type);
	}
	
	//KratAttackArea / KratSpriteManager: Krat largou a chave onde esta
	void StopFollowingMe()
	{
		isFollowingKrat = false;
		transform.position = kratTransform.position;
		
		//volta a ser da sala atual
		transform.parent = null;
		SetVisible(true);
		kratTransform.GetComponentInChildren<KratKeyCarrier>().SetKeyCarried("noKey");
		
		keyManagerReference.SendMessage("M_RegisterMeKrat", type);
	}
	
	//KratAttackArea avisa ao pegar a chave. Nada no jogo guarda quem viu a chave, nao ha lista a limpar
	void ResetSawList()
	{
	}
	
	//Guard: um guarda passou por cima da chave e a pegou
	void GuardGotKey(GameObject guard)
	{
		SetVisible(false);
		collider.enabled = false;
		
		keyManagerReference.SendMessage("M_GuardGotKey", guard);
	}
	
	//Guard: o guarda que tinha a chave morreu e ela cai onde ele estava
	void GuardDropKey(Vector3 position)
	{
		transform.position = position;
		SetVisible(true);
		collider.enabled = true;
		
		keyManagerReference.SendMessage("M_RegisterMeGuard", type);
	}
	
	void SetVisible(bool visible)
	{
		GetComponent<MeshRenderer>().enabled = visible;
		transform.GetChild(0).gameObject.renderer.enabled = visible;
	}
}
