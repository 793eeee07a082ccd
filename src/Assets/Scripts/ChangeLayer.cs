using UnityEngine;
using System.Collections.Generic;

public class ChangeLayer : MonoBehaviour {

	/// <summary>
	/// The layer changer list.
	/// </summary>
	public List<LayerChanger> layerChangeList;
	
	private void M_Activate()
	{
		foreach(LayerChanger layerChanger in layerChangeList)
		{
			// layerToChange is a layer index and must lie within 0–31, the range GameObject.layer
			// accepts.
			layerChanger.objectToChangeLayer.layer = layerChanger.layerToChange;
		}
	}

	/// <summary>
	/// Auxiliar class for the script.
	/// </summary>
	[System.Serializable]
	public class LayerChanger
	{
		/// <summary>
		/// The object to change layer.
		/// </summary>
		public GameObject objectToChangeLayer;

		/// <summary>
		/// The layer to change the object to.
		/// </summary>
		public int layerToChange;
	}
}
