// Stand-in for Unity's Graphic (and MaskableGraphic): the bases of the uGUI elements that show something.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
