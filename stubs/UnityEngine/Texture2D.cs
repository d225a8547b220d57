// Stand-in for the engine's Texture2D (UnityEngine): an image of a given size.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
