using UnityEngine;

//假全屏: opens the game window at the desktop size as a borderless window
public class InputSetGameWindow : MonoBehaviour
{
	public void OpenStart(int width, int height)
	{
		Screen.SetResolution(width, height, false);
	}
}
