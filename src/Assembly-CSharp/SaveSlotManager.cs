/*
 * Tracks three save slots stored as save0.data, save1.data and save2.data, resolved against the
 * working directory. Start sets hasSaves when any of them exists and, if so, picks the most
 * recently written slot as currentSaveSlot. Scene loads set isNewGame from the loaded scene's
 * name.
 */
using UnityEngine;
using System.IO;
using System;

using System.Collections.Generic;

public class SaveSlotManager : MonoBehaviour
{
    public int currentSaveSlot;
    public bool hasSaves;
    public bool isNewGame;

    public void Start ( )
    {
        Initialize();       
          
        if (hasSaves)
        {
            currentSaveSlot = EvaluateMostRecentSave();        
        }
    }

    public void Initialize ()
    {      
        if (File.Exists("save0.data") || File.Exists("save1.data") || File.Exists("save2.data"))
        {
            hasSaves = true;
        }

        else
        {
            hasSaves = false;
        }
    }

    /// <summary>
    /// Other scene names leave isNewGame unchanged.
    /// </summary>
    void OnLevelWasLoaded()
    {
        if (Application.loadedLevelName == "OPENING")
        {
            isNewGame = true;            
        }

        else if (Application.loadedLevelName == "MENU_SCREEN_REBUILD")
        {
            isNewGame = false;            
        }
    }

    public int EvaluateMostRecentSave ()
    {
        // A missing file keeps DateTime.MinValue, so it cannot win against a slot that exists.
        DateTime save0dateTime = DateTime.MinValue;
        DateTime save1dateTime = DateTime.MinValue;
        DateTime save2dateTime = DateTime.MinValue;

        List<DateTime> dateTimeList = new List<DateTime>();

        dateTimeList.Add(save0dateTime);
        dateTimeList.Add(save1dateTime);
        dateTimeList.Add(save2dateTime);

        if (File.Exists("save0.data"))
        {
            dateTimeList[0] = File.GetLastWriteTime("save0.data");
        }

        if (File.Exists("save1.data"))
        {
            dateTimeList[1] = File.GetLastWriteTime("save1.data");
        }

        if (File.Exists("save2.data"))
        {
            dateTimeList[2] = File.GetLastWriteTime("save2.data");
        }


        print(dateTimeList[0] + "      " + dateTimeList[1] + "      " + dateTimeList[2]);

        // Starting at MinValue with a strict greater-than test leaves maxDateTime equal to at
        // least one list entry.
        DateTime maxDateTime = DateTime.MinValue;

        foreach (DateTime element in dateTimeList)
        {
            if (DateTime.Compare(element, maxDateTime) > 0)
            {
                maxDateTime = element;
            }
        }

        print(dateTimeList[0] + "      " + dateTimeList[1] + "      " + dateTimeList[2] + "      " + maxDateTime);

        // Ties go to the lowest index: if save1 and save2 share a write time, 1 is returned. With
        // no files at all, every entry equals MinValue and 0 is returned.
        for (int x = 0; x < 3; x++)
        {
            if (DateTime.Compare(dateTimeList[x], maxDateTime) == 0)
            {
                return x;
            }
        }

        Debug.LogError("EVALUATED SAVE ERROR, CHECK YOUR SHIT");
        Debug.Break();

        return -1;
    }
}
