using UnityEngine;

/// <summary>
/// Keeps a ring of eight room copies around the current room. Entering one makes it the current
/// room and rebuilds the ring around it.
/// </summary>
public class SU_WOODS_Controller : MonoBehaviour
{
    //Esta clase se encarga de editar el mapa gigante (M4_WOODS) según el salón por el que entró Krat
    //     /------------------\
    //    /                    \
    //   0  1  2  3  4  5  6  7
    //        __________
    //     /------------------\
    //    /                    \
    //   8  9 10 11 12 13 14 15

    // Esta es la lista con todos los cuartos
    public GameObject[] roomReference;

    [System.Serializable]
    public class ReplicatedRoom
    {
        /// <summary>
        /// roomCenter is the world position this copy was placed at. GetPosition builds the ring
        /// around currentRoom.roomCenter.
        /// </summary>
        public GameObject room;
        public Vector3 roomCenter;

        // (Los tipos se refieren a los índices en roomReference, pues los que están ahí son los que se van a
        // replicar)

        public int type;

        // La posiciones con respecto al salón central. Las posiciones se explican en el comentario del inicio,
        // siendo 0 la posición para los cuartos a la izquierda del roomCenter del tipo central y 4 la posición justo
        // a la derecha del centro. Así sucesivamente.
        public int posId;

        public SU_WOODS_ChangeRoomsTrigger changeTrigger;

        /// <summary>
        /// The room object must have a SU_WOODS_ChangeRoomsTrigger among its children. Otherwise
        /// changeTrigger is null and the roomID assignment throws.
        /// </summary>
        public ReplicatedRoom(GameObject roomObject, int roomType,int roomPositionId, Vector3 position)
        {
            room = roomObject;
            type = roomType;
            roomCenter = position;
            changeTrigger = room.GetComponentInChildren<SU_WOODS_ChangeRoomsTrigger>();
            // The trigger gets the slot index 0–7, not the template index. That is the same
            // numbering adjacentRooms and ChangeCurrentRoom use.
            changeTrigger.roomID = roomPositionId;
        }
    }

    //Salón actual
    public ReplicatedRoom currentRoom;

    //Salones adyacentes
    public ReplicatedRoom[] adjacentRooms;

    // Dimensiones de cada cuarto
    public float roomWidth;
    /// <summary>
    /// roomWidth steps along x and roomHeight along z. Every room sits at y = 0.
    /// </summary>
    public float roomHeight;

    // Debug
    public bool debugCreateAdjacentRooms;
    public bool debugClearAdjacentRooms;
	public bool debugChangeCurrentRoom;
    public int debugCurrRoomId;

    // Use this for initialization
    void Start()
    {
        // Creamos el cuarto central
        currentRoom.room = Instantiate(roomReference[0], Vector3.zero, Quaternion.identity) as GameObject;
        currentRoom.type = 0;
        // Desactivamos los cuartos de referencia.
        roomReference[0].SetActive(false);
        roomReference[1].SetActive(false);
        roomReference[2].SetActive(false);
        roomReference[3].SetActive(false);
        roomReference[4].SetActive(false);
        roomReference[5].SetActive(false);
        roomReference[6].SetActive(false);
        roomReference[7].SetActive(false);
        roomReference[8].SetActive(false);
        roomReference[9].SetActive(false);
        roomReference[10].SetActive(false);
        roomReference[11].SetActive(false);
        roomReference[12].SetActive(false);
        roomReference[13].SetActive(false);
        roomReference[14].SetActive(false);
        roomReference[15].SetActive(false);

        // There is one slot per position id 0–7, and CreateRoom writes to the slot matching its
        // position.
        adjacentRooms = new ReplicatedRoom[8];
        CreateAdjacentRooms();
    }

    //----------------------------------------------------------------------
    void Update ()
    {
        // These are inspector toggles, and each one resets itself so its action runs once.
        if (debugCreateAdjacentRooms)
        {
            CreateAdjacentRooms();
            debugCreateAdjacentRooms = false;
        }
        if (debugClearAdjacentRooms)
        {
            ClearAdjacentRooms();
            debugClearAdjacentRooms = false;
        }
        if (debugChangeCurrentRoom)
        {
            debugChangeCurrentRoom = false;
            ChangeCurrentRoom(debugCurrRoomId);
        }
	}

    //----------------------------------------------------------------------
    // Creamos las habitaciones adyacentes. En el cuarto central las crea todas (dependiendo de que
    // posiciones aplican.
    private void CreateAdjacentRooms()
    {
        // Each type fills all eight slots. Most get template 0, and the other ids mark where the
        // path continues: type 0 puts template 8 at slot 1 (+z) and template 1 at slot 4 (+x). A
        // type outside 0–15 creates nothing and leaves every slot null.
        if (currentRoom.type == 0) //central
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(8, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(1, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 1) //central - 1
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(2, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 2) //central - 2
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(3, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 3) //central 1-1
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(4, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 4) //central 2-1
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(5, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 5) //central 3-1
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(6, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 6) //central 5-1
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(7, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 7) //central 6-1
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 8) //central 1-2
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(9, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 9) //central 1-3
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(10, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 10) //central 1-4
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(11, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 11) //central 1-4-1
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(12, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 12) //central 1-4-1-1
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(13, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 13) //central 1-4-1-1-1
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(14, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 14) //central 1-4-1-1-1-1
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(15, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
        if (currentRoom.type == 15) //central 1-4-1-1-1-1-1
        {
            CreateRoom(0, 0); //0 RoomReference index; 0 room position index
            CreateRoom(0, 1);
            CreateRoom(0, 2);
            CreateRoom(0, 3);
            CreateRoom(0, 4);
            CreateRoom(0, 5);
            CreateRoom(0, 6);
            CreateRoom(0, 7);
        }
    }

    //----------------------------------------------------------------------
    private void CreateRoom(int id, int positionId)
    {
        GameObject copy = Instantiate(roomReference[id], GetPosition(positionId), Quaternion.identity) as GameObject;
        // The templates were deactivated in Start and the clone takes their inactive state, so it
        // has to be switched on.
        copy.SetActive(true);
        // The copy keeps its own center so that the next ring is placed around it once it becomes
        // current. With roomWidth 10 and the current center at (0,0,0), slot 4 is at (10,0,0).
        // After moving into it, the new slot 4 is at (20,0,0).
        adjacentRooms[positionId] = new ReplicatedRoom(copy, id, positionId, GetPosition(positionId));
    }

    //----------------------------------------------------------------------
    /* Las posiciones se explican en el comentario del inicio,
     * siendo 0 la posición para los cuartos a la izquierda del roomCenter del tipo central y 4 la posición justo
     * a la derecha del centro. Así sucesivamente.*/
    private Vector3 GetPosition(int positionId)
    {
        // Slots 0–2 are the +z row from -x to +x, 3 and 4 flank the center, and 5–7 are the -z
        // row. Any other id gives (-50,-50,-50).
        switch (positionId)
        {
            case 0: return new Vector3(currentRoom.roomCenter.x - roomWidth, 0, currentRoom.roomCenter.z + roomHeight);
            case 1: return new Vector3(currentRoom.roomCenter.x, 0, currentRoom.roomCenter.z + roomHeight);
            case 2: return new Vector3(currentRoom.roomCenter.x + roomWidth, 0, currentRoom.roomCenter.z + roomHeight);
            case 3: return new Vector3(currentRoom.roomCenter.x - roomWidth, 0, currentRoom.roomCenter.z);
            case 4: return new Vector3(currentRoom.roomCenter.x + roomWidth, 0, currentRoom.roomCenter.z);
            case 5: return new Vector3(currentRoom.roomCenter.x - roomWidth, 0, currentRoom.roomCenter.z - roomHeight);
            case 6: return new Vector3(currentRoom.roomCenter.x, 0, currentRoom.roomCenter.z - roomHeight);
            case 7: return new Vector3(currentRoom.roomCenter.x + roomWidth, 0, currentRoom.roomCenter.z - roomHeight);
            default: return new Vector3(-50, -50, -50);
        }
    }

    //----------------------------------------------------------------------
    //Borramos estas habitaciones
    private void ClearAdjacentRooms()
    {
        foreach (ReplicatedRoom replicatedRoom in adjacentRooms)
        {
            // A slot stays null when the current type matched no branch.
            if (replicatedRoom != null)
            {
                Destroy(replicatedRoom.room);
            }
        }
        // Destroy takes effect at the end of the frame, so the old objects are still in the scene
        // until then.
        adjacentRooms = new ReplicatedRoom[8];
    }

    //----------------------------------------------------------------------
    // Se intercambia el cuarto actual con el adyacente de la posición indicada.
    private void ChangeCurrentRoom(int id)
    {
        // The previous current room lands in slot id, so the following ClearAdjacentRooms destroys
        // it with the rest. Only the entered room survives.
        ReplicatedRoom aux = currentRoom;
        this.currentRoom = adjacentRooms[id];
        adjacentRooms[id] = aux;
    }

    //Se llama cuando Krat entra en alguna de las habitaciones adyacentes
    void KratGotInto(int id)
    {
        ChangeCurrentRoom(id);
        ClearAdjacentRooms();
        CreateAdjacentRooms();
    }
}
