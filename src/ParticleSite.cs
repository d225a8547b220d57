// 特效挂点
public enum ParticleSite
{
	/// <summary>
	/// Zero, so Foot is what an unset ParticleSite field holds.
	/// </summary>
	Foot = 0,
	Body = 1,
}
