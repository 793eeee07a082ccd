// Stand-in for Unity's LayerMask: a bit set of layers, and the layer names.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		// Bit n set means layer n is in the mask.
		public int value;

		// Names of the 32 layers: Unity's built-in ones (0-7), and the one user layer (8 and up) that src names, "PathBlocking";
		// a project names its own layers in its settings, which are not here.
		internal static string[] layerNames = NewLayerNames();

		static string[] NewLayerNames()
		{
			string[] names = new string[32];
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			names[8] = "PathBlocking";
			return names;
		}

		// The layer index with that name, or -1.
		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < layerNames.Length; i++)
				if (layerNames[i] != null && layerNames[i] == layerName)
					return i;
			return -1;
		}
	}
}
