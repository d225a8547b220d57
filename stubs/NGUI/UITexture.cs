// Stand-in for the NGUI toolkit's UITexture: a widget holding the texture it shows.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
