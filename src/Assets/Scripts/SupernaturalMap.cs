/*
 * On each level load, resets this renderer to defaultMaterial. It then applies the
 * materialToChange of any AlternateImage whose roomsToCheck contains the loaded level's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SupernaturalMap : MonoBehaviour {


    [System.Serializable]
    public class AlternateImage
    {
        public List<string> roomsToCheck;
        public Material materialToChange;
    }


	public List<AlternateImage> alternateImages;
	public Material defaultMaterial;

	void OnLevelWasLoaded () {
		renderer.material = defaultMaterial;
		// Every entry is checked without stopping, so when several match, the last matching one in
		// the list wins.
		foreach(AlternateImage images in alternateImages){
			foreach(string room in images.roomsToCheck){
				if(room == Application.loadedLevelName){
					renderer.material = images.materialToChange;
				}
			}
		}
	}
}
