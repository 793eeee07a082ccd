// Stand-in for Unity's MeshRenderer: the Renderer of a mesh; all its state is the Renderer's.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
