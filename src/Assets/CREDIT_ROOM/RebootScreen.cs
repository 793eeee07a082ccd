/*
 * Waits two and a half seconds after the scene starts, then loads the MENU_SCREEN_REBUILD scene.
 */
using UnityEngine;
using System.Collections;

public class RebootScreen : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
        StartCoroutine(LoadScreen());
    }

    IEnumerator LoadScreen()
    {
        yield return new WaitForSeconds(2.5f);
        Application.LoadLevel("MENU_SCREEN_REBUILD");
    }

}
