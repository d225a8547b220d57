// Stand-in for the engine's KeyCode (UnityEngine): the engine's key numbers.
namespace UnityEngine
{
	public enum KeyCode
	{
		Backspace = 8, Space = 32, Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53,
		Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57, M = 109, Q = 113, F1 = 282, F2 = 283,
		F3 = 284, F4 = 285, F5 = 286, F6 = 287
	}
}
