// Stand-in for the engine's Renderer (UnityEngine): holds whether it draws and its material; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		// A renderer placed in a scene always carries a material.
		public Material sharedMaterial = new Material();
	}
}
