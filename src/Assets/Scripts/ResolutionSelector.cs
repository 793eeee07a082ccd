/*
 * Steps the screen through the resolutions Unity reports, one list entry per step of the offset,
 * while the child label shows the current window size every frame. Start locates the current
 * resolution in that list. ChangeResolution adds the offset and ignores results outside the list;
 * for example, +1 at the last index does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResolutionSelector : MonoBehaviour
{
    private Resolution[] resolutions;

    private int currentResolutionIndex;
	
    private Resolution currentResolution;

    private void Start ()
    {
        currentResolution = Screen.currentResolution;

        resolutions = new Resolution[Screen.resolutions.Length];
        resolutions = Screen.resolutions;

        // The loop does not break, so when sizes repeat, the last entry matching width and height
        // wins.
        for(int i=0;i<resolutions.Length;i++)
        {
            if(resolutions[i].width == currentResolution.width && resolutions[i].height == currentResolution.height)
            {
                currentResolutionIndex = i;
            }
        }

    }

    private void Update ()
    {
        transform.GetChild(0).GetComponent<Text>().text = Screen.width + "x" + Screen.height;
    }
    

    public void ChangeResolution(int index)
    {
        int newResolutionIndex = currentResolutionIndex + index;

        print(newResolutionIndex);

        if (newResolutionIndex < resolutions.Length && newResolutionIndex >= 0)
        {
            Screen.SetResolution(resolutions[newResolutionIndex].width, resolutions[newResolutionIndex].height, Screen.fullScreen);
            currentResolutionIndex = newResolutionIndex;
        }
    }
}
