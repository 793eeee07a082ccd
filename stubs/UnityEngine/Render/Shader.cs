// Stand-in for Unity's Shader: only a named asset here (Material.shader.name is what the game reads).
namespace UnityEngine
{
	public sealed class Shader : Object
	{
		internal Shader() { }
	}
}
