/*
 * Configures a pipe piece once, at Start, from its chosen shape. The shape picks a material from
 * materialList and writes compass letters ("N", "S", "E", "W") into the direction of the exit and
 * of up to two entrances. It also flags some entrance slots as used. Nothing here reads those
 * values back, so the state lives in public serialized fields for the Inspector and other
 * components. Type is read only in Start, so changing it later leaves the material and directions
 * as they were.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AlchemicPipe : MonoBehaviour
{
    /// <summary>
    /// The chosen shape, which selects the branch taken in Start.
    /// </summary>
    public Type type;
    /// <summary>
    /// [Serializable] lets Unity show and save each port object in the Inspector as part of the
    /// pipe.
    /// </summary>
    [Serializable]
    public class EntrancesAndExits
    {
        public bool isUsed;
        public string direction;
    }
    /// <summary>
    /// Five on/off filter flags, A to E. Start never touches them, so they keep their Inspector
    /// values.
    /// </summary>
    public FilterType filterType;
    [Serializable]
    public class FilterType
    {
        public bool A, B, C, D, E;
    }
    /// <summary>
    /// Start indexes this list directly. Every shape with a branch uses element 2, except Filter2,
    /// which uses element 4. The list therefore needs at least three entries, and five on any
    /// Filter2 piece, or Start throws ArgumentOutOfRangeException.
    /// </summary>
    public List<Material> materialList;
    public EntrancesAndExits entrance;
    public EntrancesAndExits entranceOne;
    public EntrancesAndExits entranceTwo;
    public EntrancesAndExits exit;
    bool isPending = true;
    /// <summary>
    /// Shapes with no branch in Start, such as Filter2Miss, get no material or direction from it
    /// and keep whatever the Inspector holds.
    /// </summary>
    public enum Type
    {
        TriLeft, TriRight,TriUp, TriDown, ElbowTopLeft, ElbowTopRight, ElbowBottomLeft, ElbowBottomRight, StraightHorizontal, StraightVertical, Filter,Filter2, Filter2Miss,Filter3,Filter4
    }
    // Use this for initialization
    void Start()
    {
        // Each branch writes only some fields, and the rest keep their Inspector values. Three-way
        // shapes give entranceOne a direction and leave its isUsed alone, while elbows, straights,
        // Filter and Filter2 give it no direction and set isUsed instead. For example, TriLeft
        // ends with entrance N, entranceOne W, exit S and entranceTwo flagged used.
        if(type == AlchemicPipe.Type.TriLeft)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "S";
            entrance.direction = "N";
            entranceOne.direction = "W";
            // entranceTwo is flagged used in every branch, and no shape here gives it a direction.
            entranceTwo.isUsed = true;
            isPending = true;
        }
        else if (type == AlchemicPipe.Type.TriRight)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "S";
            entrance.direction = "N";
            entranceOne.direction = "E";
            entranceTwo.isUsed = true;
            isPending = true;
        }
        else if (type == AlchemicPipe.Type.TriUp)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "E";
            entrance.direction = "N";
            entranceOne.direction = "W";
            entranceTwo.isUsed = true;
            isPending = true;
        }
        else if (type == AlchemicPipe.Type.TriDown)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "S";
            entrance.direction = "W";
            entranceOne.direction = "E";
            entranceTwo.isUsed = true;
            isPending = true;
        }
        else if (type == AlchemicPipe.Type.ElbowBottomLeft)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "S";
            entrance.direction = "W";
            entranceTwo.isUsed = true;
            entranceOne.isUsed = true;
        }
        else if (type == AlchemicPipe.Type.ElbowBottomRight)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "S";
            entrance.direction = "E";
            entranceTwo.isUsed = true;
            entranceOne.isUsed = true;
        }
        else if (type == AlchemicPipe.Type.ElbowTopLeft)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "W";
            entrance.direction = "N";
            entranceTwo.isUsed = true;
            entranceOne.isUsed = true;
        }
        else if (type == AlchemicPipe.Type.ElbowTopRight)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "E";
            entrance.direction = "N";
            entranceTwo.isUsed = true;
            entranceOne.isUsed = true;
        }
        else if (type == AlchemicPipe.Type.StraightHorizontal)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "E";
            entrance.direction = "W";
            entranceTwo.isUsed = true;
            entranceOne.isUsed = true;
        }
        else if (type == AlchemicPipe.Type.StraightVertical)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "S";
            entrance.direction = "N";
            entranceTwo.isUsed = true;
            entranceOne.isUsed = true;
        }
        else if (type == AlchemicPipe.Type.Filter)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "S";
            entrance.direction = "N";
            entranceOne.isUsed = true;
            entranceTwo.isUsed = true;
        }
        else if (type == AlchemicPipe.Type.Filter2)
        {
            // Filter2 is the only shape drawn with materialList[4].
            gameObject.GetComponent<MeshRenderer>().material = materialList[4];
            exit.direction = "E";
            entrance.direction = "N";
            entranceOne.isUsed = true;
            entranceTwo.isUsed = true;
        }
        else if (type == AlchemicPipe.Type.Filter3)
        {
            // Filter3 and Filter4 both give entranceOne a direction and also flag it used.
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "S";
            entrance.direction = "W";
            entranceOne.direction = "E";
            entranceOne.isUsed = true;
            entranceTwo.isUsed = true;
        }
        else if (type == AlchemicPipe.Type.Filter4)
        {
            gameObject.GetComponent<MeshRenderer>().material = materialList[2];
            exit.direction = "S";
            entrance.direction = "N";
            entranceOne.direction = "W";
            entranceOne.isUsed = true;
            entranceTwo.isUsed = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
