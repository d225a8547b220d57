// Stand-in for the engine's Texture (UnityEngine): an image asset, held by its size only.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}
}
