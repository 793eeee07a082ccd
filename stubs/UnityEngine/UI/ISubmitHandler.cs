// Stand-in for Unity's ISubmitHandler: what a uGUI component does when it is submitted (Return, a pad button).
namespace UnityEngine.EventSystems
{
	public interface ISubmitHandler
	{
		void OnSubmit(BaseEventData eventData);
	}
}
