/*
 * Applies the resolution written on this button's child label, keeping the current fullscreen
 * mode, then asks the parent to clear its populated list. For example, "1280x720" splits at 'x'
 * into 1280 and 720. A part that fails to parse logs an error and is used as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResolutionButton : MonoBehaviour {

    public void ChangeResolution()
    {
        string resString = transform.GetChild(0).GetComponent<Text>().text;
        string[] resolution = resString.Split('x');
        int x = 0;
        int y = 0;

        bool ok = int.TryParse(resolution[0], out x);

        if (!ok)
        {
            Debug.LogError("VISH ESSA STRING DE RESOLUÇAO TA SUJA MEU AMIGO");
        }

        ok = int.TryParse(resolution[1], out y);

        if (!ok)
        {
            Debug.LogError("VISH ESSA STRING DE RESOLUÇAO TA SUJA MEU AMIGO");
        }

        print("Setting resolution @ " + x + "x" + y);

        Screen.SetResolution(x, y, Screen.fullScreen);

        transform.parent.SendMessage("ClearPopulatedList");
    }
}
