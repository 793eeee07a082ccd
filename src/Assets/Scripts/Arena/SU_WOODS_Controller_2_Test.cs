/*
 * Builds a maze from sixteen rooms and tracks the player through it as a state machine. Start lays
 * the rooms out on the XZ plane, each placed relative to an earlier one, and records each room's
 * MarbleDjinn child as the centre of its bounds. It also surrounds the layout with nineteen filler
 * copies. Each frame, Update advances currRoom when the player leaves a room through its one
 * correct side and calls reset on any other side. Negative states shift the player a whole room at
 * a time until they stand inside a target room's bounds.
 */
using UnityEngine;

public class SU_WOODS_Controller_2_Test : MonoBehaviour 
{
    public GameObject roomFakeReference;
    
    public GameObject[] normalRoomList;
    private GameObject[] roomFakeList;

    /// <summary>
    /// Index i holds room i's bounds centre, which every exit test reads.
    /// </summary>
    private Vector3[] marbleDjinnPositions;
    /// <summary>
    /// One room step along x. Start uses it to space the rooms, and the exit tests use half of it
    /// as the margin either side of a MarbleDjinn.
    /// </summary>
    public float marbleDjinnWidth;
    public float marbleDjinnHeight;

    /// <summary>
    /// Values 0 to 15 name the room being tracked. The values -1, -8, -10, -12, -13, -14 and -15
    /// are transit states that pull the player into room 0 or into the room of the same absolute
    /// number. Any other value matches no branch, so Update does nothing.
    /// </summary>
    public int currRoom;

    private GameObject kratReference;

    void Start()
    {
        // Update and every exit helper read this transform, so a Player-tagged object must exist
        // when Start runs.
        kratReference = GameObject.FindGameObjectWithTag("Player");

        // Order matters because each placement reads a room set earlier. E.g. with step W and H,
        // room 1 = (W,0,0), room 2 = (W,0,H), room 3 = (2W,0,H) and room 8 = (3W,0,H).
        normalRoomList[0].transform.position = new Vector3(0, 0, 0);
        normalRoomList[1].transform.position = rightOf(0);
        normalRoomList[2].transform.position = topOf(1);
        normalRoomList[3].transform.position = rightOf(2);
        normalRoomList[4].transform.position = topOf(3);
        normalRoomList[5].transform.position = leftOf(4);
        normalRoomList[6].transform.position = leftOf(5);
        normalRoomList[7].transform.position = downOf(6);

        normalRoomList[8].transform.position = rightOf(3);
        normalRoomList[9].transform.position = rightOf(4);
        normalRoomList[10].transform.position = downOf(8);
        normalRoomList[11].transform.position = downOf(10);
        normalRoomList[12].transform.position = leftOf(11);
        normalRoomList[13].transform.position = rightOf(11);
        normalRoomList[14].transform.position = leftOf(12);
        normalRoomList[15].transform.position = rightOf(13);

        // The centres are read after every room is moved, so they follow the new layout. Each room
        // needs a direct child named MarbleDjinn.
        marbleDjinnPositions = new Vector3[16];
        for (int i = 0; i < 16; i++)
        {
            marbleDjinnPositions[i] = normalRoomList[i].transform.FindChild("MarbleDjinn").transform.position;
        }

        // Filler copies sit beside chain rooms at the same one-room offsets.
        roomFakeList = new GameObject[19];
        roomFakeList[0] = GameObject.Instantiate(roomFakeReference, leftOf(6), Quaternion.identity) as GameObject;
        roomFakeList[1] = GameObject.Instantiate(roomFakeReference, leftOf(7), Quaternion.identity) as GameObject;
        roomFakeList[2] = GameObject.Instantiate(roomFakeReference, leftOf(0), Quaternion.identity) as GameObject;
        roomFakeList[3] = GameObject.Instantiate(roomFakeReference, topOf(9), Quaternion.identity) as GameObject;
        roomFakeList[4] = GameObject.Instantiate(roomFakeReference, topOf(4), Quaternion.identity) as GameObject;
        roomFakeList[5] = GameObject.Instantiate(roomFakeReference, topOf(5), Quaternion.identity) as GameObject;
        roomFakeList[6] = GameObject.Instantiate(roomFakeReference, topOf(6), Quaternion.identity) as GameObject;
        roomFakeList[7] = GameObject.Instantiate(roomFakeReference, rightOf(8), Quaternion.identity) as GameObject;
        roomFakeList[8] = GameObject.Instantiate(roomFakeReference, rightOf(9), Quaternion.identity) as GameObject;
        roomFakeList[9] = GameObject.Instantiate(roomFakeReference, rightOf(10), Quaternion.identity) as GameObject;
        roomFakeList[10] = GameObject.Instantiate(roomFakeReference, topOf(15), Quaternion.identity) as GameObject;
        roomFakeList[11] = GameObject.Instantiate(roomFakeReference, rightOf(15), Quaternion.identity) as GameObject;
        roomFakeList[12] = GameObject.Instantiate(roomFakeReference, downOf(15), Quaternion.identity) as GameObject;
        roomFakeList[13] = GameObject.Instantiate(roomFakeReference, downOf(13), Quaternion.identity) as GameObject;
        roomFakeList[14] = GameObject.Instantiate(roomFakeReference, downOf(12), Quaternion.identity) as GameObject;
        roomFakeList[15] = GameObject.Instantiate(roomFakeReference, downOf(11), Quaternion.identity) as GameObject;
        roomFakeList[16] = GameObject.Instantiate(roomFakeReference, downOf(14), Quaternion.identity) as GameObject;
        roomFakeList[17] = GameObject.Instantiate(roomFakeReference, downOf(0), Quaternion.identity) as GameObject;
        roomFakeList[18] = GameObject.Instantiate(roomFakeReference, downOf(3), Quaternion.identity) as GameObject;

        // The reference is hidden only after cloning, so the copies keep its active state.
        roomFakeReference.SetActive(false);
    }
    void Update()
    {
        // Only the -15 block heads the else-if chain below. States -8 to -14 are plain ifs, so
        // when one of them settles into a positive room, that room's checks run in the same frame.
        if (currRoom == -8)
        {
            // Each frame moves the player one room toward room 8's bounds on one axis, with top
            // checked first. E.g. with room 8's djinn at x = 3W and the player near x = 0,
            // exitLeft holds while x < 2.5W, so SetToRight adds W on three frames.
            if (exitTop())
                SetToBotton();
            else if (exitLeft())
                SetToRight();
            else if (exitRight())
                SetToLeft();
            else if (exitBotton())
                SetToTop();
            // The exits are re-tested after the shift. The state settles once the player is within
            // half a width and half a height of the djinn.
            if (!exitBotton() && !exitLeft() && !exitRight() && !exitTop())
                currRoom = 8;
        }
        if (currRoom == -10)
        {
            if (exitTop())
                SetToBotton();
            else if (exitLeft())
                SetToRight();
            else if (exitRight())
                SetToLeft();
            else if (exitBotton())
                SetToTop();
            if (!exitBotton() && !exitLeft() && !exitRight() && !exitTop())
                currRoom = 10;
        }
        if (currRoom == -12)
        {
            if (exitTop())
                SetToBotton();
            else if (exitLeft())
                SetToRight();
            else if (exitRight())
                SetToLeft();
            else if (exitBotton())
                SetToTop();
            if (!exitBotton() && !exitLeft() && !exitRight() && !exitTop())
                currRoom = 12;
        }
        if (currRoom == -13)
        {
            if (exitTop())
                SetToBotton();
            else if (exitLeft())
                SetToRight();
            else if (exitRight())
                SetToLeft();
            else if (exitBotton())
                SetToTop();
            if (!exitBotton() && !exitLeft() && !exitRight() && !exitTop())
                currRoom = 13;
        }
        if (currRoom == -14)
        {
            if (exitTop())
                SetToBotton();
            else if (exitLeft())
                SetToRight();
            else if (exitRight())
                SetToLeft();
            else if (exitBotton())
                SetToTop();
            if (!exitBotton() && !exitLeft() && !exitRight() && !exitTop())
                currRoom = 14;
        }
        // This block heads the chain, so while currRoom is -15, and on the frame it settles to 15,
        // the branches below are skipped.
        if (currRoom == -15)
        {
            if (exitTop())
                SetToBotton();
            else if (exitLeft())
                SetToRight();
            else if (exitRight())
                SetToLeft();
            else if (exitBotton())
                SetToTop();
            if (!exitBotton() && !exitLeft() && !exitRight() && !exitTop())
                currRoom = 15;
        }
        else if (currRoom == -1)
        {
            // Reset sends the player here, to be pulled back into room 0's bounds by the same
            // one-room shifts.
            if (exitTop())
                SetToBotton();
            else if (exitLeft())
                SetToRight();
            else if (exitRight())
                SetToLeft();
            else if (exitBotton())
                SetToTop();
            if (!exitBotton() && !exitLeft() && !exitRight() && !exitTop())
                currRoom = 0;
        }
        else if (currRoom == 0)
        {
            // Room 0 never resets. Top starts the second chain through -8, right starts the first,
            // and left or bottom shift the player one room back.
            if (exitTop())
                currRoom = -8;
            else if (exitLeft())
                SetToRight();
            else if (exitRight())
                currRoom = 1;
            else if (exitBotton())
                SetToTop();
        }
        else if (currRoom == 1)
        {
            // From room 1 on, one side advances and the other three reset. The first chain runs 1
            // top, 2 right, 3 top, 4 left, 5 left, 6 bottom, ending in room 7.
            if (exitTop())
                currRoom = 2;
            else if (exitLeft())
                reset();
            else if (exitRight())
                reset();
            else if (exitBotton())
                reset();
        }
        else if (currRoom == 2)
        {
            if (exitTop())
                reset();
            else if (exitLeft())
                reset();
            else if (exitRight())
                currRoom = 3;
            else if (exitBotton())
                reset();
        }
        else if (currRoom == 3)
        {
            if (exitTop())
                currRoom = 4;
            else if (exitLeft())
                reset();
            else if (exitRight())
                reset();
            else if (exitBotton())
                reset();
        }
        else if (currRoom == 4)
        {
            if (exitTop())
                reset();
            else if (exitLeft())
                currRoom = 5;
            else if (exitRight())
                reset();
            else if (exitBotton())
                reset();
        }
        else if (currRoom == 5)
        {
            if (exitTop())
                reset();
            else if (exitLeft())
                currRoom = 6;
            else if (exitRight())
                reset();
            else if (exitBotton())
                reset();
        }
        else if (currRoom == 6)
        {
            if (exitTop())
                reset();
            else if (exitLeft())
                reset();
            else if (exitRight())
                reset();
            else if (exitBotton())
                currRoom = 7;
        }
        else if (currRoom == 7)
        {
            // Room 7 ends the first chain, so every side resets.
            if (exitTop())
                reset();
            else if (exitLeft())
                reset();
            else if (exitRight())
                reset();
            else if (exitBotton())
                reset();
        }
        else if (currRoom == 8)
        {
            // The second chain runs 8 top, 9 bottom to -10, 10 bottom, 11 left to -12, 12 right to
            // -13, 13 left to -14 and 14 right to -15. Each negative hop shifts the player into
            // the next room's bounds before that room's checks begin.
            if (exitTop())
                currRoom = 9;
            else if (exitLeft())
                reset();
            else if (exitRight())
                reset();
            else if (exitBotton())
                reset();
        }
        else if (currRoom == 9)
        {
            if (exitTop())
                reset();
            else if (exitLeft())
                reset();
            else if (exitRight())
                reset();
            else if (exitBotton())
                currRoom = -10;
        }
        else if (currRoom == 10)
        {
            if (exitTop())
                reset();
            else if (exitLeft())
                reset();
            else if (exitRight())
                reset();
            else if (exitBotton())
                currRoom = 11;
        }
        else if (currRoom == 11)
        {
            if (exitTop())
                reset();
            else if (exitLeft())
                currRoom = -12;
            else if (exitRight())
                reset();
            else if (exitBotton())
                reset();
        }
        else if (currRoom == 12)
        {
            if (exitTop())
                reset();
            else if (exitLeft())
                reset();
            else if (exitRight())
                currRoom = -13;
            else if (exitBotton())
                reset();
        }
        else if (currRoom == 13)
        {
            if (exitTop())
                reset();
            else if (exitLeft())
                currRoom = -14;
            else if (exitRight())
                reset();
            else if (exitBotton())
                reset();
        }
        else if (currRoom == 14)
        {
            if (exitTop())
                reset();
            else if (exitLeft())
                reset();
            else if (exitRight())
                currRoom = -15;
            else if (exitBotton())
                reset();
        }
        else if (currRoom == 15)
        {
            // Room 15 ends the second chain, so every side resets.
            if (exitTop())
                reset();
            else if (exitLeft())
                reset();
            else if (exitRight())
                reset();
            else if (exitBotton())
                reset();
        }
    }
    /// <summary>
    /// The pull toward room 0 starts in the next frame's Update, not here.
    /// </summary>
    private void reset()
    {
        
        currRoom = -1;
    }
    //----------------------------------------------------------------------
    private bool exitRight()
    {
        int id;
        // Maps currRoom to a djinn index. A room number maps to itself, -1 maps to room 0 and
        // other negatives map to their absolute value, so -12 tests room 12's bounds.
        if (currRoom < 0)
        {
            if (currRoom == -1)
                id = 0;
            else
                id = Mathf.Abs(currRoom);
        }
        else
            id = currRoom;

        // The comparison is strict, so the edge itself counts as inside. E.g. djinn x = 10 with
        // width 20 exits only when x > 20.
        if (kratReference.transform.position.x > marbleDjinnPositions[id].x + marbleDjinnWidth / 2)
            return true;
        return false;
    }
    //---------------------------------------------------------------------- 
    private bool exitLeft()
    {
        int id;
        if (currRoom < 0)
        {
            if (currRoom == -1)
                id = 0;
            else
                id = Mathf.Abs(currRoom);
        }
        else
            id = currRoom;

        // With djinn x = 10 and width 20, this exits when x < 0.
        if (kratReference.transform.position.x < marbleDjinnPositions[id].x - marbleDjinnWidth / 2)
            return true;
        return false;
    }
    //---------------------------------------------------------------------- 
    private bool exitTop()
    {
        int id;
        if (currRoom < 0)
        {
            if (currRoom == -1)
                id = 0;
            else
                id = Mathf.Abs(currRoom);
        }
        else
            id = currRoom;

        // Top and bottom use z rather than y, because the rooms lie on the XZ plane.
        if (kratReference.transform.position.z > marbleDjinnPositions[id].z + marbleDjinnHeight / 2)
            return true;
        return false;
    }
    //----------------------------------------------------------------------
    private bool exitBotton()
    {
        int id;
        if (currRoom < 0)
        {
            if (currRoom == -1)
                id = 0;
            else
                id = Mathf.Abs(currRoom);
        }
        else
            id = currRoom;

        if (kratReference.transform.position.z < marbleDjinnPositions[id].z - marbleDjinnHeight / 2)
            return true;
        return false;
    }
    /// <summary>
    /// Offsets from room id's current transform, so that room must already be placed.
    /// </summary>
    private Vector3 rightOf(int id)
    {
        return normalRoomList[id].transform.position + new Vector3(this.marbleDjinnWidth, 0, 0);
    }
    private Vector3 leftOf(int id)
    {
        return normalRoomList[id].transform.position + new Vector3(-this.marbleDjinnWidth, 0, 0);
    }
    private Vector3 topOf(int id)
    {
        return normalRoomList[id].transform.position + new Vector3(0, 0, this.marbleDjinnHeight);
    }
    private Vector3 downOf(int id)
    {
        return normalRoomList[id].transform.position + new Vector3(0, 0, -this.marbleDjinnHeight);
    }
    /// <summary>
    /// Moves only the player, by one room step and keeping y. Update uses these to carry the player
    /// toward a room's bounds.
    /// </summary>
    private void SetToLeft()
    {
        kratReference.transform.position = new Vector3(kratReference.transform.position.x - marbleDjinnWidth, kratReference.transform.position.y, kratReference.transform.position.z);
    }
    private void SetToRight()
    {
        kratReference.transform.position = new Vector3(kratReference.transform.position.x + marbleDjinnWidth, kratReference.transform.position.y, kratReference.transform.position.z);
    }
    private void SetToTop()
    {
        kratReference.transform.position = new Vector3(kratReference.transform.position.x, kratReference.transform.position.y, kratReference.transform.position.z + marbleDjinnHeight);
    }
    private void SetToBotton()
    {
        kratReference.transform.position = new Vector3(kratReference.transform.position.x, kratReference.transform.position.y, kratReference.transform.position.z - marbleDjinnHeight);
    }
}
