using UnityEngine;
using System.Collections;

public class Door2 : MonoBehaviour 
{
	// porta da sala (tag "Door"): o OverLord guarda isOpen e isLocked de cada porta pelo myDoorID
	// e poe o Krat no InnerSpawnPoint (filho da porta) quando ele chega por ela
	public int myDoorID;

	// para onde a porta leva: a porta destinationDoorID da sala destinationRoom
	public string destinationRoom;
	public int destinationDoorID;

	public bool isOpen = true;
	public bool isLocked;

	// porta trancada que abre com a chave que o Krat traz
	public bool needsKey;
	public DoorKey.Type keyType;

	bool wasOpen;
	bool wasLocked;
	bool isBusy;

	GameManager2 overLord;

	void Awake()
	{
		overLord = GameObject.Find("OverLord").GetComponent<GameManager2>();
	}

	void Start()
	{
		wasOpen = isOpen;
		wasLocked = isLocked;
	}

	void Update()
	{
		// quem muda isOpen/isLocked (alavanca, changers, chave) tem a mudanca guardada no registro da sala
		if (isLocked != wasLocked)
		{
			wasLocked = isLocked;
			if (isLocked)
				overLord.SendMessage("M_LockDoor", myDoorID);
			else
				overLord.SendMessage("M_UnlockDoor", myDoorID);
		}
		if (isOpen != wasOpen)
		{
			wasOpen = isOpen;
			if (isOpen)
				overLord.SendMessage("M_OpenGate", myDoorID);
			else
				overLord.SendMessage("M_CloseGate", myDoorID);
		}
	}

	// SameRoomChanger / MessageDelayer ("openDoor")
	public void activateMessage(string msg)
	{
		isOpen = true;
	}

	// AlertGuard: abre a porta para o guarda sair
	void M_Activate()
	{
		isOpen = true;
	}

	// Alavanca: a porta fechada ou trancada abre, a aberta fecha
	void M_Commute()
	{
		if (isOpen && !isLocked)
		{
			isOpen = false;
		}
		else
		{
			isLocked = false;
			isOpen = true;
		}
	}

	// Alavanca desligada: a porta volta
	void M_Deactivate()
	{
		M_Commute();
	}

	void OnTriggerStay(Collider other)
	{
		// a chave que o Krat carrega chegou na porta que espera por ela
		if (other.tag == "KeyWithMe" && isLocked && needsKey && other.GetComponent<DoorKey>().type == keyType)
		{
			isLocked = false;
		}

		// Krat passa pela porta aberta: o fade do Fader termina com o OverLord carregando a sala de destino
		if (other.tag == "Player" && isOpen && !isLocked && !isBusy)
		{
			isBusy = true;
			overLord.destinationDoorID = destinationDoorID;
			overLord.destinationRoom = destinationRoom;
			GameObject.Find("Fader").SendMessage("DoTheFade", Color.black);
		}
	}
}
