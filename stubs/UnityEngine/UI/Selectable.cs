// Stand-in for Unity's Selectable: a uGUI element that can be selected, whether it is interactable, and its navigation.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		bool isInteractable = true;
		Navigation nav = new Navigation { mode = Navigation.Mode.Automatic };

		public bool interactable { get { return isInteractable; } set { isInteractable = value; } }
		public Navigation navigation { get { return nav; } set { nav = value; } }

		// What Unity's IsInteractable and IsActive together mean: a press or a submit reaches it.
		internal bool Usable { get { return isInteractable && enabled && !destroyed && gameObject.activeInHierarchy; } }
	}
}
