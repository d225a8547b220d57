// Stand-in for the engine's small enums (UnityEngine): Space, WrapMode, TransparencySortMode, CursorMode.
namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum TransparencySortMode { Orthographic = 2 }
	public enum CursorMode { Auto = 0 }
}
