// 黑屏对话文字位置: centre text for a time, or bottom lines with voices
public enum TalkWordType
{
	center,
	bottom,
}
