using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows key and item icons in turn on the map, one per second.
/// </summary>
public class DynamicMapIcon : MonoBehaviour {

	
	//que sprite aparece sobre os inimigos e dificuldade
	
	/// <summary>
	/// Os icones de chaves.
	/// </summary>
	[SerializeField]
	private List<Sprite> keyIcons;
	
	/// <summary>
	/// Os icones de itens colecionaveis.
	/// </summary>
	[SerializeField]
	private List<Sprite> itemIcons;
	
	/// <summary>
	/// A lista de sprites individuais que serao exibidos.
	/// </summary>
	private List<Sprite> spritesToShow;
	
	/// <summary>
	/// Referencia ao MapInGame.
	/// </summary>
	private MapInGame mapInGameRef;
	
	/// <summary>
	/// A referencia ao proprio sprite renderer.
	/// </summary>
	private SpriteRenderer mySprite;
	
	// Use this for initialization-----------------------------------------------------------------
	void Start () 
	{
		mapInGameRef = GameObject.Find("MapInGame").GetComponent<MapInGame>();
		mySprite = GetComponent<SpriteRenderer>();
		
		// Created here, so Add calls before Start hit a null list.
		spritesToShow = new List<Sprite>();
	}
	
	/// <summary>
	/// Adiciona uma chave para ser exibida no mapa.
	/// </summary>
	public void AddKeyToShow(KeyManager.KeyInMyVision keyToAdd)
	{
		// The keyIcons order must match these cases. Types not listed add nothing.
		switch(keyToAdd.type)
		{
		case DoorKey.Type.Ag:
			spritesToShow.Add(keyIcons[0]);
			break;
		case DoorKey.Type.Au:
			spritesToShow.Add(keyIcons[1]);
			break;
		case DoorKey.Type.Cu:
			spritesToShow.Add(keyIcons[2]);
			break;
		case DoorKey.Type.Fe:
			spritesToShow.Add(keyIcons[3]);
			break;
		case DoorKey.Type.Hg:
			spritesToShow.Add(keyIcons[4]);
			break;
		case DoorKey.Type.Pb:
			spritesToShow.Add(keyIcons[5]);
			break;
		case DoorKey.Type.Sn:
			spritesToShow.Add(keyIcons[6]);
			break;
		}
	}
	
	/// <summary>
	/// Adiciona um item para ser exibido no mapa.
	/// </summary>
	/// <param name='itemToAdd'>
	/// O item a ser adicionado.
	/// </param>
	public void AddItemToShow(GameManager2.MiniObjectHolderInOverlord itemToAdd)
	{
		// Indexes follow this case order, not the enum order; Alchemic1 uses 6. itemIcons needs at
		// least 12 entries.
		switch(itemToAdd.miniObject)
		{
		case MiniObjectHolder.MiniObject.Alchemic3:
			spritesToShow.Add(itemIcons[0]);
			break;
		case MiniObjectHolder.MiniObject.AquaRegis:
			spritesToShow.Add(itemIcons[1]);
			break;
		case MiniObjectHolder.MiniObject.Bismuth:
			spritesToShow.Add(itemIcons[2]);
			break;
		case MiniObjectHolder.MiniObject.Filter:
			spritesToShow.Add(itemIcons[3]);
			break;
		case MiniObjectHolder.MiniObject.Hematite:
			spritesToShow.Add(itemIcons[4]);
			break;
		case MiniObjectHolder.MiniObject.Alchemic2:
			spritesToShow.Add(itemIcons[5]);
			break;
		case MiniObjectHolder.MiniObject.Alchemic1:
			spritesToShow.Add(itemIcons[6]);
			break;
		case MiniObjectHolder.MiniObject.Ruby:
			spritesToShow.Add(itemIcons[7]);
			break;
		case MiniObjectHolder.MiniObject.Artefact:
			spritesToShow.Add(itemIcons[8]);
			break;
		case MiniObjectHolder.MiniObject.WineVial:
			spritesToShow.Add(itemIcons[9]);
			break;
		case MiniObjectHolder.MiniObject.MilkVial:
			spritesToShow.Add(itemIcons[10]);
			break;
		case MiniObjectHolder.MiniObject.WaterVial:
			spritesToShow.Add(itemIcons[11]);
			break;
		}
	}
	
	/// <summary>
	/// Mostra os icones dinamicamente no mapa.
	/// </summary>
	public void ShowDynamicIcons()
	{
		// Calling again while flicking starts a second loop, and both set the sprite.
		if(spritesToShow.Count > 0)
			StartCoroutine(FlickSprites());
	}
	
	/// <summary>
	/// Mostra uma sprite apenas.
	/// </summary>
	private void ShowSingleSprite()
	{
		// Throws when the list is empty.
		mySprite.sprite = spritesToShow[ 0 ];
	}
	
	/// <summary>
	/// Intercala a sprite que eh exibida sobre os inimigos de acordo com a lista de sprites.
	/// </summary>
	private IEnumerator FlickSprites()
	{
		while(true){
			// Count is read again on every pass, so icons added while flicking join the cycle.
			for(int i = 0; i < spritesToShow.Count; i++)
			{
				mySprite.sprite = spritesToShow[i];
				yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds( 1f ));
			}
			// Makes each pass yield, so an empty list does not spin without yielding.
			yield return null;
		}
	}
	
	/// <summary>
	/// Limpa todos os icones dinamicos.
	/// </summary>
	private void ClearDynamicIcons()
	{
		// Stops the flicker before clearing, so it never indexes an emptied list.
		StopAllCoroutines();
		mySprite.sprite = null;
		if(spritesToShow.Count > 0)
		{
			spritesToShow.Clear();
		}
		spritesToShow.TrimExcess();
	}
}
