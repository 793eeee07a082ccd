using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

public class MapInGame : MonoBehaviour
{
	//uma sala do mapa: o nome da fase e se Krat ja passou por ela
	[Serializable]
	public class MapRoom : ISerializable
	{
		public string name;
		public bool visited;
		//o desenho da sala no mapa (filho de roomsParent com o nome da sala), achado em UpdateRoomsReference
		[HideInInspector]
		public GameObject mapObject;

		public MapRoom(){}

		public MapRoom(SerializationInfo info, StreamingContext ctxt)
		{
			name = (string)info.GetValue("name", typeof(string));
			visited = (bool)info.GetValue("visited", typeof(bool));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("name", name);
			info.AddValue("visited", visited);
		}
	}

	//um warp do mapa: o nome dado pelo MapWarpActivator e se ja foi ativado
	[Serializable]
	public class WarpZone : ISerializable
	{
		public string name;
		public bool unlocked;
		//o desenho do warp no mapa (filho de warpsParent com o nome do warp), achado em UpdateRoomsReference
		[HideInInspector]
		public GameObject mapObject;

		public WarpZone(){}

		public WarpZone(SerializationInfo info, StreamingContext ctxt)
		{
			name = (string)info.GetValue("name", typeof(string));
			unlocked = (bool)info.GetValue("unlocked", typeof(bool));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("name", name);
			info.AddValue("unlocked", unlocked);
		}
	}

	public List<MapRoom> mapRoomList;
	public List<WarpZone> warpZonesList;

	public Transform roomsParent;
	public Transform warpsParent;
	public GameObject arrow;

	public bool inPuzzleDial;
	bool isLocked;

	MenuInGame menuInGameReference;
	PauseManager pauseManagerReference;
	KeyManager keyManagerReference;
	GameManager2 overlordReference;

	void Start ()
	{
		menuInGameReference = GameObject.Find("MenuInGame").GetComponent<MenuInGame>();
		pauseManagerReference = GameObject.Find("PAUSEMANAGER").GetComponent<PauseManager>();
		keyManagerReference = GameObject.Find("KEYMANAGER").GetComponent<KeyManager>();
		overlordReference = GameObject.Find("OverLord").GetComponent<GameManager2>();

		UpdateRoomsReference();
	}

	void Update ()
	{
		if (cInput.GetKeyDown("Map")) 
		{
			if (IsOpen()) 
			{
				CloseMap();
			} 
			else if (!isLocked && !inPuzzleDial && !menuInGameReference.isActive) 
			{
				//abre o menu de pausa direto na pagina do mapa
				menuInGameReference.currentFilming = "map";
				pauseManagerReference.pause = true;
				UpdateMap();
				ActivateArrow();
			}
		}
	}

	void OnLevelWasLoaded ()
	{
		MapRoom currentRoom = GetRoom(Application.loadedLevelName);
		if (currentRoom != null) 
		{
			currentRoom.visited = true;
		}
	}

	//depois de um Load as listas sao outras: liga de novo cada sala e cada warp ao seu desenho
	public void UpdateRoomsReference ()
	{
		foreach (MapRoom room in mapRoomList) 
		{
			room.mapObject = roomsParent.FindChild(room.name).gameObject;
		}
		foreach (WarpZone warp in warpZonesList) 
		{
			warp.mapObject = warpsParent.FindChild(warp.name).gameObject;
		}
	}

	void UpdateMap ()
	{
		foreach (MapRoom room in mapRoomList) 
		{
			room.mapObject.renderer.enabled = room.visited;

			DynamicMapIcon icon = room.mapObject.GetComponentInChildren<DynamicMapIcon>();
			icon.SendMessage("ClearDynamicIcons");
			if (room.visited) 
			{
				foreach (KeyManager.KeyInMyVision key in keyManagerReference.keyList) 
				{
					if (key.roomName == room.name)
						icon.AddKeyToShow(key);
				}
				foreach (GameManager2.MiniObjectHolderInOverlord item in overlordReference.MOHList) 
				{
					if (item.MOHroomName == room.name)
						icon.AddItemToShow(item);
				}
				icon.ShowDynamicIcons();
			}
		}
		foreach (WarpZone warp in warpZonesList) 
		{
			warp.mapObject.renderer.enabled = warp.unlocked;
		}
	}

	//a seta fica sobre a sala onde Krat esta
	void ActivateArrow ()
	{
		MapRoom currentRoom = GetRoom(Application.loadedLevelName);
		if (currentRoom != null) 
		{
			Vector3 roomPosition = currentRoom.mapObject.transform.position;
			arrow.transform.position = new Vector3(roomPosition.x, arrow.transform.position.y, roomPosition.z);
			arrow.SetActive(true);
		} 
		else 
		{
			arrow.SetActive(false);
		}
	}

	void M_ActiveWarp (string warpName)
	{
		foreach (WarpZone warp in warpZonesList) 
		{
			if (warp.name == warpName)
				warp.unlocked = true;
		}
	}

	void CloseMap ()
	{
		if (IsOpen()) 
		{
			pauseManagerReference.canPause = false;
			pauseManagerReference.SendMessage("Unblock");
			pauseManagerReference.unpause = true;
		}
	}

	void LockMap ()
	{
		isLocked = true;
	}

	void UnlockMap ()
	{
		isLocked = false;
	}

	bool IsOpen ()
	{
		return menuInGameReference.isActive && (menuInGameReference.currentFilming == "map" || menuInGameReference.currentFilming == "goToMap");
	}

	MapRoom GetRoom (string roomName)
	{
		foreach (MapRoom room in mapRoomList) 
		{
			if (room.name == roomName)
				return room;
		}
		return null;
	}
}
