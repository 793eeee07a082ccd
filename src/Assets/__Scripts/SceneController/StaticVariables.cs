using UnityEngine;

/// <summary>
/// Static fields belong to the type rather than to a scene object, so these values persist across
/// scene loads. They start as 0 and "".
/// </summary>
public class StaticVariables : MonoBehaviour
{
    // information for the scripts who control the doors in the overlord
    public static int destinationDoorID=0;
    public static string destinationRoom="";
}
