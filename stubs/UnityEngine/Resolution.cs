// Stand-in for the engine's Resolution (UnityEngine): one display mode.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}
}
