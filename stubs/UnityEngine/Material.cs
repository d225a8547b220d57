// Stand-in for the engine's Material (UnityEngine): holds its main texture.
namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
	}
}
