using UnityEngine;
using System.IO;

public class SaveSlot : MonoBehaviour
{
    // numero do slot: o SaveManager grava o slot N em "save" + N + ".data"
    [SerializeField]
    private int saveSlotNumber;

    public void DeleteSaveData()
    {
        // File.Delete throws no error if the file is missing; the name is relative to the working
        // directory.
        File.Delete("save" + saveSlotNumber + ".data");
    }
}
