// Stand-in for Unity's UI Image: a uGUI image, with the sprite it shows as plain state.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		Sprite shown;

		public Sprite sprite { get { return shown; } set { shown = value; } }
	}
}
