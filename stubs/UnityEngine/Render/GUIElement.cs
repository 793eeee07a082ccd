// Stand-in for Unity's GUIElement: the base of the legacy screen-space GUIText and GUITexture.
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		internal GUIElement() { }
	}
}
