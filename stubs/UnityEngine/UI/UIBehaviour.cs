// Stand-in for Unity's UIBehaviour: the MonoBehaviour base of the uGUI components and the event system.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}
