// Stand-in for the NGUI toolkit's TypewriterEffect: declared by TalkWindow, never driven from src.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
}
