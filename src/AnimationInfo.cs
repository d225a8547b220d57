// 动作名 (animation clip names)
public class AnimationInfo
{
	/// <summary>
	/// Looped idle clip unless fighting or listed in s_arrZhanLiID.
	/// </summary>
	public const string daiji = "daiji";
	public const string zhanli = "zhanli";
	public const string jingjie = "jingjie";
	public const string xingzou = "xingzou";
	/// <summary>
	/// Looped when Move runs; xingzou when it walks.
	/// </summary>
	public const string jixing = "jixing";
	public const string tiaoqi = "tiaoqi";
	public const string tiaozhong = "tiaozhong";
	public const string siwang = "siwang";
}
