// Stand-in for the NGUI toolkit's UIFont: the font asset a label refers to (no glyphs are drawn).
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
