// Stand-in for Unity's BaseInputModule (and PointerInputModule): empty bases of the EventSystem's input modules.
namespace UnityEngine.EventSystems
{
	public abstract class BaseInputModule : UIBehaviour
	{
	}

	public abstract class PointerInputModule : BaseInputModule
	{
	}
}
