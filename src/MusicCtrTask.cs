// 音乐节点类型: BgControl plays a background track
public enum MusicCtrTask
{
	None,
	BgControl,
}
